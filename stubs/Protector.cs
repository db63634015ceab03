// Stand-in for the code protector's runtime, which the protecting tool puts into its protected
// build: the start-up call and the helper it injects into CoverDownloader. It does nothing here.
using System.Runtime.CompilerServices;

namespace hCSrttVENfZSSgHxop {
    internal static class oeD5tHJaakh3t1Bd1L
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void gZQYG3pzMneAG()
        {
        }
    }
}

namespace CoverGrabber {
    internal partial class CoverDownloader
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void GoBZlVi0c0QvqfUTCCd(object instance)
        {
        }
    }
}
