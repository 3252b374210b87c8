using NORVOLOR.Intel.IPP.Native;

namespace NORVOLOR.Intel.IPP
{
    /// <summary>
    /// Core class for compression.
    /// </summary>
    public static class Compression
    {
        /// <summary>
        /// IppUtils.Init runs once, before either codec method is used.
        /// </summary>
        static Compression()
        {
            IppUtils.Init();
        }

        /// <summary>
        /// Compresses a stream with the LZO algorithm.
        /// </summary>
        /// <param name="pSrc">Pointer to the source byte stream.</param>
        /// <param name="srcLength">The length of pSrc.</param>
        /// <param name="pDst">Pointer to a previously allocated destination buffer.</param>
        /// <param name="dstLength">The length of pDst.</param>
        public unsafe static int LzoCompress(byte* pSrc, int srcLength, byte* pDst, int dstLength)
        {
            // The size of the encoder state depends on the method and on the source length, so it
            // is queried on every call.
            uint stateSize;
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsEncodeLZOGetSize(
                IppLZOMethod.LZO1XMT,
                (uint)srcLength,
                &stateSize));

            // The state belongs to this call alone and is freed in finally, even when a status
            // check throws.
            UnsafeNativeMethods.IppLZOState_8u* pState = (UnsafeNativeMethods.IppLZOState_8u*)UnsafeNativeMethods.ippsMalloc_8u((int)stateSize);

            try
            {
                IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsEncodeLZOInit_8u(
                    IppLZOMethod.LZO1XMT,
                    (uint)srcLength,
                    pState));

                // On entry, length gives the destination capacity. On exit, it holds the number of
                // bytes written, and that count is returned.
                uint length = (uint)dstLength;

                IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsEncodeLZO_8u(
                    pSrc,
                    (uint)srcLength,
                    pDst,
                    &length,
                    pState));

                return (int)length;
            }
            finally
            {
                UnsafeNativeMethods.ippsFree(pState);
            }
        }

        /// <summary>
        /// Returns the number of decompressed bytes. dstLength must be at least the original
        /// uncompressed size.
        /// </summary>
        public unsafe static int LzoDecompress(byte* pSrc, int srcLength, byte* pDst, int dstLength)
        {
            uint length = (uint)dstLength;

            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsDecodeLZO_8u(
                pSrc,
                (uint)srcLength,
                pDst,
                &length));

            return (int)length;
        }
    }
}
