using NORVOLOR.Intel.IPP.Native;

namespace NORVOLOR.Intel.IPP
{
    /// <summary>
    /// Wrappers over IPP colour conversions. Any IPP status that VerifyIppStatus rejects ends the
    /// call without a return value.
    /// </summary>
    public static class ColorConversion
    {
        /// <summary>
        /// IppUtils.Init runs once, before any conversion is used.
        /// </summary>
        static ColorConversion()
        {
            IppUtils.Init();
        }

        /// <summary>
        /// Converts from 32-bit floating-point BGR color model image to the 32-bit floating-point CIE Lab color model eimage.
        /// </summary>
        /// <param name="pSrc">Pointer to the source buffer start</param>
        /// <param name="srcStep">Step in bytes through the source image buffer</param>
        /// <param name="pDst">Pointer to the destination buffer start</param>
        /// <param name="dstStep">Step in bytes through the destination image buffer</param>
        /// <param name="roiSize">Size of the source and destination ROI in pixels</param>
        public unsafe static void BGRToLab_C3R(float* pSrc, int srcStep, float* pDst, int dstStep, IppiSize roiSize)
        {
            // Steps are in bytes, not pixels. A 3-channel float row of width w needs a step of at
            // least 12 * w.
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippiBGRToLab_32f_C3R(pSrc, srcStep, pDst, dstStep, roiSize));
        }

        /// <summary>
        /// Converts from the 4-channel 16-bit pixel HLS to 4-channel 16-bit pixel RGB.
        /// </summary>
        /// <param name="pSrc">Pointer to the source buffer</param>
        /// <param name="srcStep">Step in bytes through the source image buffer</param>
        /// <param name="pDst">Pointer to the destination buffer</param>
        /// <param name="dstStep">Step in bytes through the destination image buffer</param>
        /// <param name="roiSize">Size of the source and destination ROI in pixels.</param>
        public unsafe static void HLSToRGB_AC4R(ushort* pSrc, int srcStep, ushort* pDst, int dstStep, IppiSize roiSize)
        {
            // In the AC4 formats the fourth channel is skipped. For 16-bit data a row of width w
            // takes at least 8 * w bytes.
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippiHLSToRGB_16u_AC4R(pSrc, srcStep, pDst, dstStep, roiSize));
        }

        /// <summary>
        /// Converts from the 4-channel 8-bit pixel HLS to 4-channel 8-bit pixel RGB.
        /// </summary>
        /// <param name="pSrc">Pointer to the source buffer.</param>
        /// <param name="srcStep">Step in bytes through the source image buffer</param>
        /// <param name="pDst">Pointer to the destination buffer.</param>
        /// <param name="dstStep">Step in bytes through the destination image buffer.</param>
        /// <param name="roiSize">Size of the source and destination ROI in pixels.</param>
        public unsafe static void HLSToRGB_AC4R(byte* pSrc, int srcStep, byte* pDst, int dstStep, IppiSize roiSize)
        {
            // In the AC4 formats the fourth channel is skipped. For 8-bit data a row of width w
            // takes at least 4 * w bytes.
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippiHLSToRGB_8u_AC4R(pSrc, srcStep, pDst, dstStep, roiSize));
        }
        /// <summary>
        /// Converts from 4-channel 16-bit pixel HSV to 4-channel 16-bit pixel RGB.
        /// </summary>
        /// <param name="pSrc">Pointer to the source buffer.</param>
        /// <param name="srcStep">Step in bytes through the source image buffer.</param>
        /// <param name="pDst">Pointer to the destination buffer.</param>
        /// <param name="dstStep">Step in bytes through the destination image buffer.</param>
        /// <param name="roiSize">Size of the source and destination ROI in pixels.</param>
        public unsafe static void HSVToRGB_AC4R(ushort* pSrc, int srcStep, ushort* pDst, int dstStep, IppiSize roiSize)
        {

            // The fourth channel is skipped, so the destination alpha values are not written by
            // this conversion.
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippiHSVToRGB_16u_AC4R(pSrc, srcStep, pDst, dstStep, roiSize));
        }

        /// <summary>
        /// Converts from the 32-bit floating-point CIE LAB color model to the 32-bit floating-point BGR color model image.
        /// </summary>
        /// <param name="pSrc">Pointer to the source buffer start.</param>
        /// <param name="srcStep">Step in bytes through the source image buffer.</param>
        /// <param name="pDst">Pointer to the destination buffer start.</param>
        /// <param name="dstStep">Step in bytes through the destination image buffer.</param>
        /// <param name="roiSize">Size of the source and destination ROI in pixels.</param>
        public unsafe static void LabToBGR_C3R(float* pSrc, int srcStep, float* pDst, int dstStep, IppiSize roiSize)
        {
            // This is the inverse of BGRToLab_C3R and uses the same interleaved 3-channel float
            // layout.
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippiLabToBGR_32f_C3R(pSrc, srcStep, pDst, dstStep, roiSize));
        }

        /// <summary>
        /// Converts from 4-channel 16-bit pixel LUV to 4-channel 16-bit pixel RGB.
        /// </summary>
        /// <param name="pSrc">Pointer to the source buffer</param>
        /// <param name="srcStep">Step in bytes through the source image buffer</param>
        /// <param name="pDst">Pointer to the destination buffer</param>
        /// <param name="dstStep">Step in bytes through the destination image buffer</param>
        /// <param name="roiSize">Size of the source and destination ROI in pixels</param>
        public unsafe static void LUVToRGB_AC4R(ushort* pSrc, int srcStep, ushort* pDst, int dstStep, IppiSize roiSize)
        {
            // The fourth channel is skipped, and both buffers use the same 16-bit 4-channel
            // layout.
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippiLUVToRGB_16u_AC4R(pSrc, srcStep, pDst, dstStep, roiSize));
        }

        /// <summary>
        /// Converts from 4-channel 16-bit pixel RGB to 4-channel 16-bit pixel HLS. 
        /// The fourth channel is the alpha channel.
        /// </summary>
        /// <param name="pSrc">Pointer to the source buffer.</param>
        /// <param name="srcStep">Step in bytes through the source image buffer.</param>
        /// <param name="pDst">Pointer to the destination buffer.</param>
        /// <param name="dstStep">Step in bytes through the destination image buffer.</param>
        /// <param name="roiSize">Size of the source and destination ROI in pixels.</param>
        public unsafe static void RGBToHLS_AC4R(ushort* pSrc, int srcStep, ushort* pDst, int dstStep, IppiSize roiSize)
        {
            // The fourth channel is skipped, so the alpha channel of the destination is left as it
            // was.
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippiRGBToHLS_16u_AC4R(pSrc, srcStep, pDst, dstStep, roiSize));
        }

        /// <summary>
        /// Converts from 4-channel 8-bit pixel RGB to 4-channel 8-bit pixel HLS. 
        /// The fourth channel is the alpha channel.
        /// </summary>
        /// <param name="pSrc">Pointer to the source buffer.</param>
        /// <param name="srcStep">Step in bytes through the source image buffer.</param>
        /// <param name="pDst">Pointer to the destination buffer.</param>
        /// <param name="dstStep">Step in bytes through the destination image buffer.</param>
        /// <param name="roiSize">Size of the source and destination ROI in pixels.</param>
        public unsafe static void RGBToHLS_AC4R(byte* pSrc, int srcStep, byte* pDst, int dstStep, IppiSize roiSize)
        {
            // This is the 8-bit version, so a row of width w takes at least 4 * w bytes.
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippiRGBToHLS_8u_AC4R(pSrc, srcStep, pDst, dstStep, roiSize));
        }

        /// <summary>
        /// Converts from 4-channel 16-bit pixel RGB to 4-channel 16-bit pixel HSV.The fourth channel is the alpha channel.      
        /// </summary>
        /// <param name="pSrc">Pointer to the source buffer.</param>
        /// <param name="srcStep">Step in bytes through the source image buffer</param>
        /// <param name="pDst">Pointer to the destination buffer.</param>
        /// <param name="dstStep">Step in bytes through the destination image buffer.</param>
        /// <param name="roiSize">Size of the source and destination ROI in pixels.</param>
        public unsafe static void RGBToHSV_AC4R(ushort* pSrc, int srcStep, ushort* pDst, int dstStep, IppiSize roiSize)
        {
            // The fourth channel is skipped, and both buffers hold 16-bit values.
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippiRGBToHSV_16u_AC4R(pSrc, srcStep, pDst, dstStep, roiSize));
        }

        /// <summary>
        /// Converts from 4-channel 16-bit pixel RGB to 4-channel 16-bit pixel LUV.
        /// The fourth channel is the alpha channel.
        /// </summary>
        /// <param name="pSrc">Pointer to the source buffer.</param>
        /// <param name="srcStep">Step in bytes through the source image buffer.</param>
        /// <param name="pDst">Pointer to the destination buffer.</param>
        /// <param name="dstStep">Step in bytes through the destination image buffer.</param>
        /// <param name="roiSize">Size of the source and destination ROI in pixels.</param>
        public unsafe static void RGBToLUV_AC4R(ushort* pSrc, int srcStep, ushort* pDst, int dstStep, IppiSize roiSize)
        {
            // The fourth channel is skipped, and both buffers hold 16-bit values.
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippiRGBToLUV_16u_AC4R(pSrc, srcStep, pDst, dstStep, roiSize));
        }

        /// <summary>
        /// Converts from the 4-channel 16-bit pixel RGB to 4-channel 16-bit pixel XYZ.
        /// </summary>
        /// <param name="pSrc">Pointer to the source buffer.</param>
        /// <param name="srcStep">Step in bytes through the source image buffer.</param>
        /// <param name="pDst">Pointer to the destination buffer.</param>
        /// <param name="dstStep">Step in bytes through the destination image buffer.</param>
        /// <param name="roiSize">Size of the source and destination ROI in pixels.</param>
        public unsafe static void RGBToXYZ_AC4R(ushort* pSrc, int srcStep, ushort* pDst, int dstStep, IppiSize roiSize)
        {
            // The fourth channel is skipped, and both buffers hold 16-bit values.
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippiRGBToXYZ_16u_AC4R(pSrc, srcStep, pDst, dstStep, roiSize));
        }

        /// <summary>
        /// Converts from 4-channel 16-bit pixel RGB to 4-channel YCC.
        /// </summary>
        /// <param name="pSrc">Pointer to the source buffer.</param>
        /// <param name="srcStep">Step in bytes through the source image buffer.</param>
        /// <param name="pDst">Pointer to the destination buffer.</param>
        /// <param name="dstStep">Step in bytes through the destination image buffer.</param>
        /// <param name="roiSize">Size of the source and destination ROI in pixels.</param>
        public unsafe static void RGBToYCC_AC4R(ushort* pSrc, int srcStep, ushort* pDst, int dstStep, IppiSize roiSize)
        {
            // The fourth channel is skipped, and both buffers hold 16-bit values.
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippiRGBToYCC_16u_AC4R(pSrc, srcStep, pDst, dstStep, roiSize));
        }

        /// <summary>
        /// Converts from 4-channel 16-bit pixel XYZ to 4-channel 16-bit pixel RGB
        /// </summary>
        /// <param name="pSrc">Pointer to the source buffer.</param>
        /// <param name="srcStep">Step in bytes through the source image buffer.</param>
        /// <param name="pDst">Pointer to the destination buffer.</param>
        /// <param name="dstStep">Step in bytes through the destination image buffer.</param>
        /// <param name="roiSize">Size of the source and destination ROI in pixels.</param>
        public unsafe static void XYZToRGB_AC4R(ushort* pSrc, int srcStep, ushort* pDst, int dstStep, IppiSize roiSize)
        {
            // This is the inverse of RGBToXYZ_AC4R.
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippiXYZToRGB_16u_AC4R(pSrc, srcStep, pDst, dstStep, roiSize));
        }

        /// <summary>
        /// Converts from 4-channel 16-bit pixel YCC to 4-channel 16-bit pixel RGB.
        /// </summary>
        /// <param name="pSrc">Pointer to the source buffer.</param>
        /// <param name="srcStep">Step in bytes through the source image buffer.</param>
        /// <param name="pDst">Pointer to the destination buffer.</param>
        /// <param name="dstStep">Step in bytes through the destination image buffer.</param>
        /// <param name="roiSize">Size of the source and destination ROI in pixels.</param>
        public unsafe static void YCCToRGB_AC4R(ushort* pSrc, int srcStep, ushort* pDst, int dstStep, IppiSize roiSize)
        {
            // This is the inverse of RGBToYCC_AC4R.
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippiYCCToRGB_16u_AC4R(pSrc, srcStep, pDst, dstStep, roiSize));
        }
    }

}
