/*
 * Tests CoverDownloader against a local HTTP server that is started once for the class. The static
 * constructor picks a free loopback port, registers it with an HttpListener and runs a background
 * loop that answers every request. Each test builds cover requests aimed at that server and checks
 * single and batch downloads, the skipping of failures, the rounded average size and resizing.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using n7AIY9kMO8JDxDZTj2;
using Xunit;

namespace CoverGrabber.Tests {
    public class CoverDownloaderTests
    {
        private static readonly HttpListener Listener = new HttpListener();
        private static readonly string Root;
        private readonly CoverDownloader downloader = new CoverDownloader();

        static CoverDownloaderTests()
        {
            // Port 0 lets the operating system choose a free port, which is read back and then
            // released so the HttpListener can claim it.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Root = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            Listener.Prefixes.Add(Root);
            Listener.Start();
            // A background thread keeps the endless serving loop from holding the test process
            // open.
            new Thread(Serve) { IsBackground = true }.Start();
        }

        // Serves a 40x24 PNG at /cover.png, a body that is not an image at /text and a 404 elsewhere.
        private static void Serve()
        {
            while (true)
            {
                // GetContext blocks until a request arrives, so requests are handled one at a time
                // on this thread.
                HttpListenerContext context = Listener.GetContext();
                byte[] body = new byte[0];
                string path = context.Request.Url.AbsolutePath;
                if (path == "/cover.png")
                {
                    using (Bitmap image = new Bitmap(40, 24))
                    using (MemoryStream stream = new MemoryStream())
                    {
                        image.Save(stream, ImageFormat.Png);
                        body = stream.ToArray();
                    }
                }
                else if (path == "/text")
                    body = Encoding.ASCII.GetBytes("not an image");
                else
                    context.Response.StatusCode = 404;
                // For the 404 case the body stays empty, and Close still sends the status and ends
                // the response.
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        private fIS1GufCFXMPCIFGEm Cover(string path)
        {
            // The declared 40x24 matches the served PNG; the download tests check the decoded
            // image's own size.
            return new fIS1GufCFXMPCIFGEm(Root + path, 40, 24);
        }

        [Fact]
        public void DownloadCoverReturnsTheServedImage()
        {
            Assert.Equal(new Size(40, 24), downloader.DownloadCover(Cover("cover.png")).Size);
        }

        [Fact]
        public void DownloadCoverGivesNullForNullOrFailedRequestAndThrowsOnNonImage()
        {
            Assert.Null(downloader.DownloadCover(null));
            Assert.Null(downloader.DownloadCover(Cover("missing.png")));
            // Mono's GDI+ throws when the bitmap is first used, .NET Framework's in its constructor.
            Assert.Throws<ArgumentException>(() => downloader.DownloadCover(Cover("text")).Size);
        }

        [Fact]
        public void DownloadCoversSkipsCoversThatFail()
        {
            // The failed first request is dropped rather than left as a null slot, so exactly one
            // bitmap remains.
            Bitmap[] bitmaps = downloader.DownloadCovers(new[] { Cover("missing.png"), Cover("cover.png") });
            Assert.Equal(new Size(40, 24), Assert.Single(bitmaps).Size);
        }

        [Fact]
        public void DownloadCoversGivesNullForNullOrWhenNothingLoads()
        {
            Assert.Null(downloader.DownloadCovers(null));
            // A null entry fails like a missing image, and with nothing loaded the whole result is
            // null.
            Assert.Null(downloader.DownloadCovers(new[] { Cover("missing.png"), null }));
        }

        [Fact]
        public void AverageSizeIsRoundedDownToMultipleOfEight()
        {
            fIS1GufCFXMPCIFGEm[] covers =
            {
                new fIS1GufCFXMPCIFGEm("a", 300, 100),
                new fIS1GufCFXMPCIFGEm("b", 310, 110),
                new fIS1GufCFXMPCIFGEm("c", 317, 119)
            };
            // The widths average 309 and the heights about 109.67; rounding down to a multiple of
            // eight gives 304 and 104.
            Assert.Equal(304, downloader.GetAverageWidth(covers));
            Assert.Equal(104, downloader.GetAverageHeight(covers));
        }

        [Fact]
        public void ResizeStretchesEachBitmapAndLeavesSourcesAsTheyAre()
        {
            Bitmap[] sources = { new Bitmap(40, 24), new Bitmap(10, 30) };
            // The second source is taller than it is wide, so every bitmap is stretched to the
            // exact target size without keeping its aspect ratio.
            Assert.Equal(new Size(16, 8), downloader.ResizeBitmap(sources[0], 16, 8).Size);
            Bitmap[] resized = downloader.ResizeBitmaps(sources, 16, 8);
            Assert.Equal(2, resized.Length);
            Assert.All(resized, bitmap => Assert.Equal(new Size(16, 8), bitmap.Size));
            // The sources keep their sizes, so resizing returns new bitmaps instead of changing
            // its inputs.
            Assert.Equal(new Size(40, 24), sources[0].Size);
            Assert.Equal(new Size(10, 30), sources[1].Size);
            Assert.Null(downloader.ResizeBitmaps(null, 16, 8));
        }
    }
}
