/*
 * Downloads cover images over HTTP into bitmaps and scales them to one shared size. DownloadCovers
 * calls DownloadCover once per entry and keeps only the images that loaded. GetAverageWidth and
 * GetAverageHeight average values that each cover reports and round the result down to a multiple
 * of 8. ResizeBitmaps then redraws every bitmap at that width and height.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using n7AIY9kMO8JDxDZTj2;

namespace CoverGrabber {
    internal partial class CoverDownloader
    {
        /// <summary>
        /// Averages are truncated to a multiple of this, so an average width of 301 becomes 37
        /// steps, or 296.
        /// </summary>
        private const int WidthAlignment = 8;
        private const int HeightAlignment = 8;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CoverDownloader()
        {
            // InitializeRuntime runs first, before the instance is passed to GoBZlVi0c0QvqfUTCCd.
            InitializeRuntime();
            GoBZlVi0c0QvqfUTCCd(this);
        }

        #region Functions
        /// <summary>
        /// Yields null for a null cover or when the request throws WebException. Other exceptions
        /// reach the caller, such as a malformed URL from WebRequest.Create or unreadable image
        /// data from the Bitmap constructor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Bitmap DownloadCover(fIS1GufCFXMPCIFGEm cover)
        {
            if (cover == null)
                return null;

            string url = (string)cover.LmJhRkCcN();
            Bitmap bitmap = null;
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    using (Stream stream = response.GetResponseStream())
                    {
                        // GDI+ reads the stream for the bitmap's whole life, so it gets a copy that stays open.
                        MemoryStream memory = new MemoryStream();
                        stream.CopyTo(memory);
                        // CopyTo leaves the position at the end, so it must be rewound or Bitmap
                        // would find no data to read.
                        memory.Position = 0;
                        bitmap = new Bitmap(memory);
                    }
                }
            }
            catch (WebException)
            {
            }
            return bitmap;
        }

        /// <summary>
        /// Failed downloads are dropped, so the result can be shorter than covers and its indexes
        /// need not match. The result is null rather than an empty array when nothing loads.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Bitmap[] DownloadCovers(fIS1GufCFXMPCIFGEm[] covers)
        {
            if (covers == null)
                return null;

            List<Bitmap> bitmaps = new List<Bitmap>();
            Bitmap[] result = null;
            for (int i = 0; i < covers.Length; i++)
            {
                Bitmap bitmap = DownloadCover(covers[i]);
                if (bitmap != null)
                    bitmaps.Add(bitmap);
            }
            if (bitmaps.Count > 0)
            {
                result = new Bitmap[bitmaps.Count];
                bitmaps.CopyTo(result);
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetAverageWidth(fIS1GufCFXMPCIFGEm[] covers)
        {
            // Reported values of 300 and 317 average 308.5, which is 38.56 steps of 8 and yields
            // 304.
            float average = 0f;
            for (int i = 0; i < covers.Length; i++)
                average += covers[i].ai();
            average /= covers.Length;
            int steps = (int)(average / WidthAlignment);
            return steps * WidthAlignment;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetAverageHeight(fIS1GufCFXMPCIFGEm[] covers)
        {
            float average = 0f;
            for (int i = 0; i < covers.Length; i++)
                average += covers[i].ymf8ShbHC();
            average /= covers.Length;
            int steps = (int)(average / HeightAlignment);
            return steps * HeightAlignment;
        }

        /// <summary>
        /// Stretches the source to exactly width by height without keeping its aspect ratio. The
        /// source is left undisposed, and the caller owns the new bitmap.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Bitmap ResizeBitmap(Bitmap source, int width, int height)
        {
            Bitmap result = new Bitmap(width, height);
            using (Graphics graphics = Graphics.FromImage(result))
            {
                graphics.DrawImage(source, 0, 0, width, height);
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Bitmap[] ResizeBitmaps(Bitmap[] sources, int width, int height)
        {
            if (sources == null)
                return null;

            // Keeps the order and length of sources.
            Bitmap[] result = new Bitmap[sources.Length];
            for (int i = 0; i < sources.Length; i++)
                result[i] = ResizeBitmap(sources[i], width, height);
            return result;
        }
        #endregion Functions

        #region Special Methods
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitializeRuntime()
        {
            hCSrttVENfZSSgHxop.oeD5tHJaakh3t1Bd1L.gZQYG3pzMneAG();
        }
        #endregion Special Methods
    }
}
