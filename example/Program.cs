/*
 * Reads address, width and height triples from the command line and downloads each cover. It
 * stretches the covers that loaded to the average declared size and saves them as numbered PNG
 * files in the working directory. The arrays pass from download to resize to save in that order.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;
using n7AIY9kMO8JDxDZTj2;

namespace CoverGrabber.Example {
    internal static class Program
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void Main(string[] args)
        {
            // Arguments come in triples, so one or two trailing extra arguments are dropped by the
            // integer division; a non-numeric size makes int.Parse throw.
            fIS1GufCFXMPCIFGEm[] covers = new fIS1GufCFXMPCIFGEm[args.Length / 3];
            for (int i = 0; i < covers.Length; i++)
                covers[i] = new fIS1GufCFXMPCIFGEm(args[3 * i], int.Parse(args[3 * i + 1]), int.Parse(args[3 * i + 2]));

            CoverDownloader downloader = new CoverDownloader();
            Bitmap[] bitmaps = downloader.DownloadCovers(covers);
            if (bitmaps == null)
            {
                Console.WriteLine("No cover was downloaded.");
                return;
            }
            // The target size comes from the declared sizes in the arguments, not from the images
            // that were actually downloaded.
            int width = downloader.GetAverageWidth(covers);
            int height = downloader.GetAverageHeight(covers);
            Bitmap[] resized = downloader.ResizeBitmaps(bitmaps, width, height);
            for (int i = 0; i < resized.Length; i++)
            {
                // Numbers follow the loaded bitmaps, which skip failed downloads, so after one
                // failure cover2.png can come from the third triple.
                string name = "cover" + (i + 1) + ".png";
                resized[i].Save(name, ImageFormat.Png);
                Console.WriteLine(name + " " + resized[i].Width + "x" + resized[i].Height);
            }
        }
    }
}
