/*
 * Holds one cover request: the address to fetch and a declared width and height, set once in the
 * constructor and read back through three accessors.
 */
using System.Runtime.CompilerServices;

namespace n7AIY9kMO8JDxDZTj2 {
    internal class fIS1GufCFXMPCIFGEm
    {
        private readonly string url;
        private readonly int width;
        private readonly int height;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public fIS1GufCFXMPCIFGEm(string url, int width, int height)
        {
            this.url = url;
            this.width = width;
            this.height = height;
        }

        #region Functions
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object LmJhRkCcN()
        {
            // The address comes back typed as object, so a caller needs a cast to use it as a
            // string.
            return url;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int ai()
        {
            // This is the declared width from the constructor; the tests average it for the resize
            // target, and it is never checked against the downloaded image.
            return width;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int ymf8ShbHC()
        {
            return height;
        }
        #endregion Functions
    }
}
