using NORVOLOR.Intel.IPP.Native;

namespace NORVOLOR.Intel.IPP
{
    /// <summary>
    /// Core class for computer vision.
    /// </summary>
    public static class ComputerVision
    {

        /// <summary>
        /// IppUtils.Init runs once, before any method here is used.
        /// </summary>
        static ComputerVision()
        {
            IppUtils.Init();
        }

        /// <summary>
        /// Computes mean value and standard deviation of mask pixels in an 8-bit image
        /// </summary>
        /// <param name="pSrc">Pointer to the source buffer.</param>
        /// <param name="srcStep">Step in bytes through the source image buffer.</param>
        /// <param name="roiSize">Size of the source ROI.</param>
        /// <param name="pMean">Pointer to a computed mean value.</param>
        /// <param name="pStdDev">Pointer to a computed standard deviation value.</param>
        public unsafe static void Mean_StdDev_C1R(byte* pSrc, int srcStep, IppiSize roiSize, double* pMean, double* pStdDev)
        {
            // Covers every pixel in the ROI; no mask argument is passed. The results are written
            // through the two pointers as doubles.
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippiMean_StdDev_8u_C1R(pSrc, srcStep, roiSize, pMean, pStdDev));
        }
        /// <summary>
        /// Computes mean value and standard deviation of mask pixels in a 16-bit image
        /// </summary>
        /// <param name="pSrc">Pointer to the source buffer.</param>
        /// <param name="srcStep">Step in bytes through the source image buffer.</param>
        /// <param name="roiSize">Size of the source ROI.</param>
        /// <param name="pMean">Pointer to a computed mean value.</param>
        /// <param name="pStdDev">Pointer to a computed standard deviation value.</param>
        public unsafe static void Mean_StdDev_C1R(ushort* pSrc, int srcStep, IppiSize roiSize, double* pMean, double* pStdDev)
        {
            // Works on one channel of 16-bit pixels. srcStep is in bytes, so a row of width w
            // needs a step of at least 2 * w.
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippiMean_StdDev_16u_C1R(pSrc, srcStep, roiSize, pMean, pStdDev));
        }
        /// <summary>
        /// Computes mean value and standard deviation of mask pixels in a 32-bit float image
        /// </summary>
        /// <param name="pSrc">Pointer to the source buffer</param>
        /// <param name="srcStep">Step in bytes through the source image buffer.</param>
        /// <param name="roiSize">Size of the source ROI in pixels.</param>
        /// <param name="pMean">Pointer to a computed mean value.</param>
        /// <param name="pStdDev">Pointer to a computed standard deviation value.</param>
        public unsafe static void Mean_StdDev_C1R(float* pSrc, int srcStep, IppiSize roiSize, double* pMean, double* pStdDev)
        {
            // Works on one channel of float pixels. srcStep is in bytes, so a row of width w needs
            // a step of at least 4 * w.
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippiMean_StdDev_32f_C1R(pSrc, srcStep, roiSize, pMean, pStdDev));
        }




        /// <summary>
        /// Calculates the true Euclidean distance between each background pixel and the nearest nonzero pixel. (8-bit version)
        /// </summary>
        /// <param name="pSrc">Pointer to the source buffer of the foreground.</param>
        /// <param name="srcStep">Step in bytes through the source image buffer;</param>
        /// <param name="pDest">Pointer to the destination buffer.</param>
        /// <param name="dstStep">Step in bytes through the destination image buffer.</param>
        /// <param name="roiSize">Size of the source and destination ROI in pixels.</param>
        /// <param name="pBuffer">Pointer to the work buffer.</param>
        public unsafe static void TrueDistanceTransform_C1R(byte* pSrc, int srcStep, float* pDest, int dstStep, IppiSize roiSize, byte* pBuffer)
        {
            // pBuffer must be at least the size reported by
            // TrueDistanceTransformGetBufferSize_8u32f_C1R for the same roiSize.
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippiTrueDistanceTransform_8u32f_C1R(pSrc, srcStep, pDest, dstStep, roiSize, pBuffer));
        }

        /// <summary>
        /// Gets the size (in bytes) of the work buffer for the true distance transform.
        /// </summary>
        /// <param name="roiSize">Size of the image</param>
        /// <param name="pBufferSize">Pointer to the output variables of buffer size.</param>
        public unsafe static void TrueDistanceTransformGetBufferSize_8u32f_C1R(IppiSize roiSize, int* pBufferSize)
        {
            // Call this before allocating the buffer that TrueDistanceTransform_C1R needs.
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippiTrueDistanceTransformGetBufferSize_8u32f_C1R(roiSize, pBufferSize));
        }
    }
}
