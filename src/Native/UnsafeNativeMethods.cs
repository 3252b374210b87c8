/*
 * Declares the native entry points of an Intel IPP build so managed code can call its core, color
 * conversion, image (ippi), signal (ipps) and LZO routines through raw pointers. Callers pin or
 * allocate every buffer themselves and pass row steps in bytes, not elements. Many operations
 * follow a fixed sequence: query sizes, allocate the spec and scratch memory, initialize the spec,
 * then run the operation with the same sizes, and the spec must outlive each run. Most calls
 * return an IppStatus that the caller has to check, because failures surface only through that
 * value. Memory obtained from ippMalloc or an ippsMalloc variant goes back through the matching
 * free function.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace NORVOLOR.Intel.IPP.Native
{
    [SuppressUnmanagedCodeSecurity]
    internal static partial class UnsafeNativeMethods {
        /// <summary>
        /// Every DllImport below resolves against this one library name, so moving or renaming the
        /// native binary only means changing this constant. No CallingConvention is given, so the
        /// platform default is used, and the exports must be built to match it on 32-bit Windows.
        /// </summary>
        private const string LibName = "NORVOLOR.Native.IPP.dll";

        #region ippcc.h

        /// <summary>
        /// Reads three interleaved floats per pixel in B, G, R order and writes three Lab floats
        /// per pixel. Steps are byte counts, so a 640-pixel row needs a step of at least 640*3*4 =
        /// 7680 bytes on both sides.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiBGRToLab_32f_C3R(float* pSrc, int srcStep, float* pDst, int dstStep, IppiSize roiSize);
        /// <summary>
        /// AC4 means four ushorts per pixel, of which only the first three are converted and the
        /// destination alpha is left as it was. A 100-pixel row therefore needs a step of at least
        /// 100*4*2 = 800 bytes.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiHLSToRGB_16u_AC4R(ushort* pSrc, int srcStep, ushort* pDst, int dstStep, IppiSize roiSize);
        /// <summary>
        /// Same AC4 layout with bytes, so a 100-pixel row needs a step of at least 400 bytes and
        /// the destination's fourth byte per pixel is untouched.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiHLSToRGB_8u_AC4R(byte* pSrc, int srcStep, byte* pDst, int dstStep, IppiSize roiSize);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiHSVToRGB_16u_AC4R(ushort* pSrc, int srcStep, ushort* pDst, int dstStep, IppiSize roiSize);
        /// <summary>
        /// Inverse of the BGR to Lab call above with the same three-float layout, so a Lab buffer
        /// produced there can be converted back with identical steps and ROI.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiLabToBGR_32f_C3R(float* pSrc, int srcStep, float* pDst, int dstStep, IppiSize roiSize);
        /// <summary>
        /// Converts four-ushort pixels from LUV back to RGB, with the fourth channel of the
        /// destination left untouched as in the other AC4 conversions.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiLUVToRGB_16u_AC4R(ushort* pSrc, int srcStep, ushort* pDst, int dstStep, IppiSize roiSize);
        /// <summary>
        /// Forward counterpart of the HLS to RGB 16u call, using the same AC4 layout, which allows
        /// a round trip on one buffer pair.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiRGBToHLS_16u_AC4R(ushort* pSrc, int srcStep, ushort* pDst, int dstStep, IppiSize roiSize);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiRGBToHLS_8u_AC4R(byte* pSrc, int srcStep, byte* pDst, int dstStep, IppiSize roiSize);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiRGBToHSV_16u_AC4R(ushort* pSrc, int srcStep, ushort* pDst, int dstStep, IppiSize roiSize);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiRGBToLUV_16u_AC4R(ushort* pSrc, int srcStep, ushort* pDst, int dstStep, IppiSize roiSize);
        /// <summary>
        /// RGB to XYZ on AC4 ushort data; its inverse is XYZToRGB further down with the same
        /// layout.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiRGBToXYZ_16u_AC4R(ushort* pSrc, int srcStep, ushort* pDst, int dstStep, IppiSize roiSize);
        /// <summary>
        /// RGB to YCC on AC4 ushort data, paired with YCCToRGB below for the reverse direction.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiRGBToYCC_16u_AC4R(ushort* pSrc, int srcStep, ushort* pDst, int dstStep, IppiSize roiSize);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiXYZToRGB_16u_AC4R(ushort* pSrc, int srcStep, ushort* pDst, int dstStep, IppiSize roiSize);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiYCCToRGB_16u_AC4R(ushort* pSrc, int srcStep, ushort* pDst, int dstStep, IppiSize roiSize);
        /// <summary>
        /// Releases only blocks obtained from ippMalloc; blocks from the ippsMalloc_* family are
        /// released through ippsFree instead.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe void ippFree(void* ptr);
        /// <summary>
        /// Writes the detected feature bits to *pFeaturesMask. pCpuidInfoRegs must point to room
        /// for four UInt32 values, because the library fills one entry per CPUID register.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippGetCpuFeatures(ulong* pFeaturesMask, UInt32* pCpuidInfoRegs);
        /// <summary>
        /// Returns a pointer to a null-terminated ASCII message for the code, which can be turned
        /// into a managed string with new string(sbyte*). The text belongs to the library, so it is
        /// neither copied into nor freed through the IPP allocators.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe sbyte* ippGetStatusString(IppStatus StsCode);
        /// <summary>
        /// Selects the processor-specific implementations for the running CPU. Code paths called
        /// before this use the library's default dispatch.
        /// </summary>
        [DllImport(LibName)]
        internal static extern IppStatus ippInit();
        /// <summary>
        /// Allocates length bytes of aligned memory and returns null when the request cannot be
        /// met. The Int32 parameter caps a single block below 2 GB.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe void* ippMalloc(Int32 length);
        /// <summary>
        /// Forces dispatch to the code path described by the given feature mask instead of the
        /// detected one. The CpuFeatures enum's bits are passed straight through as the native
        /// mask.
        /// </summary>
        [DllImport(LibName)]
        internal static extern IppStatus ippSetCpuFeatures(CpuFeatures featuresMask);
        #endregion



        #region ippch.h
        /// <summary>
        /// Writes the thread count that the library's internal threading currently uses into
        /// *pNumThreads.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippGetNumThreads(Int32* pNumThreads);
        /// <summary>
        /// Sets how many threads the library may use internally. This setting applies to the
        /// library as a whole, not to a single call.
        /// </summary>
        [DllImport(LibName)]
        internal static extern IppStatus ippSetNumThreads(Int32 numThreads);
        #endregion

        #region ippi.h
        /// <summary>
        /// Computes a running average in place: each destination float becomes dst*(1-alpha) +
        /// src*alpha. For example, with alpha 0.25, dst 100 and src 200, the result is 125. The
        /// source stays ushort and the accumulator is float, so the two steps differ per pixel (2
        /// bytes versus 4).
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiAddWeighted_16u32f_C1IR(ushort* pSrc, int srcStep, float* pSrcDst, int srcDstStep, IppiSize roiSize, float alpha);
        #endregion

        #region ippiMorphology.h
        /// <summary>
        /// Requires a spec and buffer prepared by the GetSize and Init calls below for the same
        /// roiSize and mask. borderValue only matters when borderType selects a constant border.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiDilateBorder_8u_C1R(byte* pSrc, Int32 srcStep, byte* pDst, Int32 dstStep, IppiSize roiSize, IppiBorderType borderType, byte borderValue, IppiMorphState* pSpec, byte* pBuffer);
        /// <summary>
        /// Erosion counterpart of the dilate call above; it uses the same spec and buffer, so one
        /// initialization can serve both operations.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiErodeBorder_8u_C1R(byte* pSrc, Int32 srcStep, byte* pDst, Int32 dstStep, IppiSize roiSize, IppiBorderType borderType, byte borderValue, IppiMorphState* pSpec, byte* pBuffer);
        /// <summary>
        /// First step of the morphology sequence. It writes the spec and scratch sizes in bytes,
        /// which the caller allocates before calling the Init below.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiMorphologyBorderGetSize_8u_C1R(IppiSize roiSize, IppiSize maskSize, Int32* pSpecSize, Int32* pBufferSize);
        /// <summary>
        /// Fills the spec from maskSize.width*maskSize.height mask bytes, where nonzero elements
        /// take part in the operation. pBuffer is scratch during initialization as well.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiMorphologyBorderInit_8u_C1R(IppiSize roiSize, byte* pMask, IppiSize maskSize, IppiMorphState* pSpec, byte* pBuffer);

        #endregion

        #region ippiStatistics.h
        /// <summary>
        /// Writes the mean and standard deviation of the ROI as doubles, for any of the three pixel
        /// types that follow.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiMean_StdDev_16u_C1R(ushort* pSrc, Int32 srcStep, IppiSize roiSize, double* pMean, double* pStdDev);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiMean_StdDev_32f_C1R(float* pSrc, Int32 srcStep, IppiSize roiSize, double* pMean, double* pStdDev);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiMean_StdDev_8u_C1R(byte* pSrc, Int32 srcStep, IppiSize roiSize, double* pMean, double* pStdDev);
        /// <summary>
        /// Writes the smallest and largest values and their x,y coordinates relative to the ROI
        /// origin. A pointer to an IppiPoint is needed for each position.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiMinMaxIndx_32f_C1R(float* pSrc, Int32 step, IppiSize roiSize, float* pMinVal, float* pMaxVal, IppiPoint* pMinIndex, IppiPoint* pMaxIndex);

        #endregion

        #region ippiSupport.h
        /// <summary>
        /// Writes, for every pixel, the Euclidean distance to the nearest zero pixel as a float.
        /// pBuffer must be at least the size reported by the query below for the same roiSize.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiTrueDistanceTransform_8u32f_C1R(byte* pSrc, Int32 srcStep, float* pDst, Int32 dstStep, IppiSize roiSize, byte* pBuffer);
        /// <summary>
        /// Reports the scratch size in bytes for the true distance transform. This must be called
        /// for the exact ROI that will be processed.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiTrueDistanceTransformGetBufferSize_8u32f_C1R(IppiSize roiSize, Int32* pBufferSize);
        #endregion

        #region ippjLZO.h
        /// <summary>
        /// *pDstLen is the destination capacity on entry and the decoded length on return. A
        /// destination that is too small is reported through the status rather than by writing past
        /// pDst.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsDecodeLZO_8u(byte* pSrc, UInt32 srcLen, byte* pDst, UInt32* pDstLen);
        #endregion

        #region ipplLZO.h
        /// <summary>
        /// Compresses srcLen bytes using a state prepared by the two calls below. *pDstLen carries
        /// the capacity in and the compressed length out.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsEncodeLZO_8u(byte* pSrc, UInt32 srcLen, byte* pDst, UInt32* pDstLen, IppLZOState_8u* pLZOState);
        /// <summary>
        /// Reports how many bytes the encoder state needs for the chosen method and the largest
        /// input length that will be passed to the encoder.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsEncodeLZOGetSize(IppLZOMethod method, UInt32 maxInputLen, UInt32* pSize);
        /// <summary>
        /// Prepares the caller-allocated state, sized by the query above. maxInputLen here must
        /// cover every srcLen later passed to ippsEncodeLZO_8u.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsEncodeLZOInit_8u(IppLZOMethod method, UInt32 maxInputLen, IppLZOState_8u* pLZOState);

        #endregion

        #region ippi.h
        /// <summary>
        /// Adds pSrc into pSrcDst over the three color channels, leaves alpha alone, then scales by
        /// 2^-scaleFactor with saturation. For example, with scaleFactor 1, 300+500 gives 400; with
        /// scaleFactor 0, 60000+10000 saturates to 65535.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiAdd_16u_AC4IRSfs(ushort* pSrc, int srcStep, ushort* pSrcDst, int srcDstStep, IppiSize roiSize, int scaleFactor);
        /// <summary>
        /// Single-channel form of the scaled saturating add above.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiAdd_16u_C1IRSfs(ushort* pSrc, int srcStep, ushort* pSrcDst, int srcDstStep, IppiSize roiSize, int scaleFactor);
        /// <summary>
        /// Four-channel form that also adds the fourth channel, unlike the AC4 version.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiAdd_16u_C4IRSfs(ushort* pSrc, int srcStep, ushort* pSrcDst, int srcDstStep, IppiSize roiSize, int scaleFactor);
        /// <summary>
        /// Adds one constant to every pixel, with the same 2^-scaleFactor scaling and saturation at
        /// 65535.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiAddC_16u_C1IRSfs(ushort value, ushort* pSrcDst, int srcDstStep, IppiSize roiSize, int scaleFactor);
        /// <summary>
        /// Adds a float constant to every pixel in place, with no scaling or saturation.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiAddC_32f_C1IR(float value, float* pSrcDst, int srcDstStep, IppiSize roiSize);
        /// <summary>
        /// Adds Gaussian noise of the given mean and standard deviation in place. *pSeed is read
        /// and updated, so passing the same variable again continues the random sequence instead of
        /// repeating it.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiAddRandGauss_16u_C1IR(ushort* pSrcDst, int srcDstStep, IppiSize roiSize, ushort mean, ushort stdev, UInt32* pSeed);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiAddRandGauss_32f_C1IR(float* pSrcDst, int srcDstStep, IppiSize roiSize, float mean, float stdev, UInt32* pSeed);
        /// <summary>
        /// algType combines the algorithm, output shape and normalization choices. The same value
        /// and sizes must be reused in ippiCrossCorrNorm_32f_C1R, because the buffer size depends
        /// on them.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiCrossCorrNormGetBufferSize(IppiSize srcRoiSize, IppiSize tplRoiSize, int algType, int* pBufferSize);
        /// <summary>
        /// Correlates the template with the source into pDst. The destination size is set by the
        /// output-shape bits of algType, so the caller sizes pDst and dstStep to match that shape.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiCrossCorrNorm_32f_C1R(float* pSrc, int srcStep, IppiSize srcRoiSize, float* pTpl, int tplStep, IppiSize tplRoiSize, float* pDst, int dstStep, int algType, byte* pBuffer);
        /// <summary>
        /// Widens signed 16-bit pixels to float exactly; no rounding is involved.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiConvert_16s32f_C1R(short* pSrc, int srcStep, float* pDst, int dstStep, IppiSize roiSize);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiConvert_16u32f_C1R(ushort* pSrc, int srcStep, float* pDst, int dstStep, IppiSize roiSize);
        /// <summary>
        /// Narrows with saturation, so 300 becomes 255 and values up to 255 are copied unchanged.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiConvert_16u8u_C1R(ushort* pSrc, int srcStep, byte* pDst, int dstStep, IppiSize roiSize);
        /// <summary>
        /// Four-channel version of the saturating narrow, applied to all four channels including
        /// the fourth.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiConvert_16u8u_C4R(ushort* pSrc, int srcStep, byte* pDst, int dstStep, IppiSize roiSize);
        /// <summary>
        /// Rounds each float according to roundMode and saturates it to the short range, so 40000.7
        /// becomes 32767.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiConvert_32f16s_C1R(float* pSrc, int srcStep, short* pDst, int dstStep, IppiSize roiSize, IppRoundMode roundMode);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiConvert_32f16u_C1R(float* pSrc, int srcStep, ushort* pDst, int dstStep, IppiSize roiSize, IppRoundMode roundMode);
        /// <summary>
        /// Rounds and saturates to 0..255, so -3.2 becomes 0 and 254.6 with nearest rounding
        /// becomes 255.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiConvert_32f8u_C1R(float* pSrc, int srcStep, byte* pDst, int dstStep, IppiSize roiSize, IppRoundMode roundMode);
        /// <summary>
        /// Widens bytes to ushorts without rescaling, so 200 stays 200 rather than being stretched
        /// to the 16-bit range.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiConvert_8u16u_C1R(byte* pSrc, int srcStep, ushort* pDst, int dstStep, IppiSize roiSize);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiConvert_8u16u_C4R(byte* pSrc, int srcStep, ushort* pDst, int dstStep, IppiSize roiSize);
        /// <summary>
        /// The M variants copy only pixels whose mask byte is nonzero; all other destination pixels
        /// keep their old values. The mask has its own step.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiCopy_16s_C1MR(short* pSrc, int srcStep, short* pDst, int dstStep, IppiSize roiSize, byte* pMask, int maskStep);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiCopy_16s_C1R(short* pSrc, int srcStep, short* pDst, int dstStep, IppiSize roiSize);
        /// <summary>
        /// Copies the first three of four channels and leaves the destination's fourth channel as
        /// it was.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiCopy_16u_AC4R(ushort* pSrc, int srcStep, ushort* pDst, int dstStep, IppiSize roiSize);
        /// <summary>
        /// Drops the fourth channel, so the source step covers 4 ushorts per pixel and the
        /// destination step covers 3.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiCopy_16u_AC4C3R(ushort* pSrc, int srcStep, ushort* pDst, int dstStep, IppiSize roiSize);
        /// <summary>
        /// Expands three-channel pixels into the first three slots of a four-channel destination.
        /// The existing fourth slot is left untouched, not cleared.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiCopy_16u_C3AC4R(ushort* pSrc, int srcStep, ushort* pDst, int dstStep, IppiSize roiSize);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiCopy_16u_C1MR(ushort* pSrc, int srcStep, ushort* pDst, int dstStep, IppiSize roiSize, byte* pMask, int maskStep);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiCopy_16u_C1R(ushort* pSrc, int srcStep, ushort* pDst, int dstStep, IppiSize roiSize);
        /// <summary>
        /// Copies one chosen channel between four-channel images. The channel is picked by
        /// offsetting pSrc and pDst to that channel's first element.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiCopy_16u_C4CR(ushort* pSrc, int srcStep, ushort* pDst, int dstStep, IppiSize roiSize);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiCopy_32f_C1MR(float* pSrc, int srcStep, float* pDst, int dstStep, IppiSize roiSize, byte* pMask, int maskStep);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiCopy_32f_C1R(float* pSrc, int srcStep, float* pDst, int dstStep, IppiSize roiSize);
        /// <summary>
        /// Copies one channel between three-channel float images. The channel is selected by
        /// offsetting the pointers, as in the C4CR form.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiCopy_32f_C3CR(float* pSrc, int srcStep, float* pDst, int dstStep, IppiSize roiSize);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiCopy_32s_C1MR(int* pSrc, int srcStep, int* pDst, int dstStep, IppiSize roiSize, byte* pMask, int maskStep);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiCopy_8u_AC4R(byte* pSrc, int srcStep, byte* pDst, int dstStep, IppiSize roiSize);
        /// <summary>
        /// Writes single-channel bytes into one slot of a four-channel destination. pDst is offset
        /// to the target slot, and the other three slots are not written.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiCopy_8u_C1C4R(byte* pSrc, int srcStep, byte* pDst, int dstStep, IppiSize roiSize);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiCopy_8u_C1MR(byte* pSrc, int srcStep, byte* pDst, int dstStep, IppiSize roiSize, byte* pMask, int maskStep);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiCopy_8u_C1R(byte* pSrc, int srcStep, byte* pDst, int dstStep, IppiSize roiSize);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiCopy_8u_C4CR(byte* pSrc, int srcStep, byte* pDst, int dstStep, IppiSize roiSize);
        /// <summary>
        /// Plain four-channel copy, so both steps must be at least width*4 bytes.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiCopy_8u_C4R(byte* pSrc, int srcStep, byte* pDst, int dstStep, IppiSize roiSize);
        /// <summary>
        /// Copies the source into the destination and fills the border by repeating the edge
        /// pixels. For example, a 100x80 source with top 2 and left 3 in a 106x84 destination gets
        /// 3 columns on each side and 2 rows on top and bottom.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiCopyReplicateBorder_16s_C1R(short* pSrc, int srcStep, IppiSize srcRoiSize, short* pDst, int dstStep, IppiSize dstRoiSize, int topBorderHeight, int leftBorderWidth);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiCopyReplicateBorder_16u_C1R(ushort* pSrc, int srcStep, IppiSize srcRoiSize, ushort* pDst, int dstStep, IppiSize dstRoiSize, int topBorderHeight, int leftBorderWidth);
        /// <summary>
        /// In-place form: pSrc points at the image inside a larger buffer, and the border pixels
        /// are written around it within dstRoiSize. The outer buffer must already have room for
        /// them.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiCopyReplicateBorder_32f_C1IR(float* pSrc, int srcDstStep, IppiSize srcRoiSize, IppiSize dstRoiSize, int topBorderHeight, int leftBorderWidth);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiCopyReplicateBorder_32f_C1R(float* pSrc, int srcStep, IppiSize srcRoiSize, float* pDst, int dstStep, IppiSize dstRoiSize, int topBorderHeight, int leftBorderWidth);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiCopyReplicateBorder_8u_C1R(byte* pSrc, int srcStep, IppiSize srcRoiSize, byte* pDst, int dstStep, IppiSize dstRoiSize, int topBorderHeight, int leftBorderWidth);
        /// <summary>
        /// Reports the spec, init and work buffer sizes for a 2D complex DFT of roiSize. flag and
        /// hint must be passed unchanged to the Init call.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiDFTGetSize_C_32fc(IppiSize roiSize, int flag, IppHintAlgorithm hint, int* pSizeSpec, int* pSizeInit, int* pSizeBuf);
        /// <summary>
        /// Builds the spec in caller memory. pMemInit is scratch of the init size from the query,
        /// needed only for this call.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiDFTInit_C_32fc(IppiSize roiSize, int flag, IppHintAlgorithm hint, IppiDFTSpec_C_32fc* pDFTSpec, int* pMemInit);
        /// <summary>
        /// orderX and orderY are powers of two, so orderX 9 and orderY 8 describe a 512x256
        /// transform. Sizes that are not powers of two go through the DFT calls instead.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiFFTGetSize_C_32fc(int orderX, int orderY, int flag, IppHintAlgorithm hint, int* pSizeSpec, int* pSizeInit, int* pSizeBuf);
        /// <summary>
        /// Builds the FFT spec from the same orders, flag and hint as the size query, with pMemInit
        /// as temporary init memory.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiFFTInit_C_32fc(int orderX, int orderY, int flag, IppHintAlgorithm hint, IppiFFTSpec_C_32fc* pDFTSpec, int* pMemInit);
        /// <summary>
        /// nLevels holds one level count per channel, and each channel gets nLevels-1 bins. For
        /// example, 257 levels produce 256 bins. The reported spec and buffer sizes are in bytes.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiHistogramGetBufferSize(IppDataType dataType, IppiSize roiSize, Int32[] nLevels, int numChannels, int uniform, int* pSpecSize, int* pBufferSize);
        /// <summary>
        /// Takes per-channel arrays of explicit, ascending level boundaries. The array of pointers
        /// is pinned for the call, but the float data it points to must be pinned by the caller.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiHistogramInit(IppDataType dataType, float*[] pLevels, Int32[] nLevels, int numChannels, IppiHistogramSpec* pSpec);
        /// <summary>
        /// Places evenly spaced levels between lowerLevel and upperLevel for each channel. For
        /// example, 0 to 256 with 257 levels gives bins of width 1, so each byte value has its own
        /// bin.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiHistogramUniformInit(IppDataType dataType, float[] lowerLevel, float[] upperLevel, Int32[] nLevels, int numChannels, IppiHistogramSpec* pSpec);
        /// <summary>
        /// Writes the level boundaries stored in the spec back into the caller's per-channel
        /// arrays, which must hold nLevels floats each.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiHistogramGetLevels(IppiHistogramSpec* pSpec, float*[] pLevels);
        /// <summary>
        /// Fills pHist with nLevels-1 counts using a spec and buffer prepared for this same ROI and
        /// data type.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiHistogram_8u_C1R(byte* pSrc, int srcStep, IppiSize roiSize, uint* pHist, IppiHistogramSpec* pSpec, byte* pBuffer);
        /// <summary>
        /// Takes one histogram pointer per channel, so the managed array carries four pointers to
        /// separately sized count arrays.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiHistogram_8u_C4R(byte* pSrc, int srcStep, IppiSize roiSize, uint*[]  pHist, IppiHistogramSpec* pSpec, byte* pBuffer);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiHistogram_16s_C1R(short* pSrc, int srcStep, IppiSize roiSize, uint* pHist, IppiHistogramSpec* pSpec, byte* pBuffer);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiHistogram_16u_C1R(ushort* pSrc, int srcStep, IppiSize roiSize, uint* pHist, IppiHistogramSpec* pSpec, byte* pBuffer);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiHistogram_32f_C1R(float* pSrc, int srcStep, IppiSize roiSize, uint* pHist, IppiHistogramSpec* pSpec, byte* pBuffer);
        /// <summary>
        /// First resize step: reports the spec size and the init buffer size for this source and
        /// destination size pair. interpolation and antialiasing must match the Init that follows.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiResizeGetSize_8u(IppiSize srcSize, IppiSize dstSize, int interpolation, UInt32 antialiasing, int* pSpecSize, int* pInitBufSize);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiResizeGetSize_16s(IppiSize srcSize, IppiSize dstSize, int interpolation, UInt32 antialiasing, int* pSpecSize, int* pInitBufSize);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiResizeGetSize_16u(IppiSize srcSize, IppiSize dstSize, int interpolation, UInt32 antialiasing, int* pSpecSize, int* pInitBufSize);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiResizeGetSize_32f(IppiSize srcSize, IppiSize dstSize, int interpolation, UInt32 antialiasing, int* pSpecSize, int* pInitBufSize);
        /// <summary>
        /// Reports the work buffer size for an initialized spec, a destination tile size and a
        /// channel count. This is queried after Init, so the spec must already be built.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiResizeGetBufferSize_8u(IppiResizeSpec_32f* pSpec, IppiSize dstSize, UInt32 numChannels, int* pBufSize);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiResizeGetBufferSize_16s(IppiResizeSpec_32f* pSpec, IppiSize dstSize, UInt32 numChannels, int* pBufSize);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiResizeGetBufferSize_16u(IppiResizeSpec_32f* pSpec, IppiSize dstSize, UInt32 numChannels, int* pBufSize);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiResizeGetBufferSize_32f(IppiResizeSpec_32f* pSpec, IppiSize dstSize, UInt32 numChannels, int* pBufSize);
        /// <summary>
        /// Changes the accuracy/speed hint on a spec that has already been initialized, so it is
        /// called after the matching Init.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiResizeSetMode(IppHintAlgorithm hint, IppiResizeSpec_32f* pSpec);
        /// <summary>
        /// Prepares a linear-interpolation spec for this exact size pair. Linear init takes no init
        /// buffer, unlike the cubic and Lanczos kinds.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiResizeLinearInit_8u(IppiSize srcSize, IppiSize dstSize, IppiResizeSpec_32f* pSpec);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiResizeLinearInit_16s(IppiSize srcSize, IppiSize dstSize, IppiResizeSpec_32f* pSpec);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiResizeLinearInit_16u(IppiSize srcSize, IppiSize dstSize, IppiResizeSpec_32f* pSpec);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiResizeLinearInit_32f(IppiSize srcSize, IppiSize dstSize, IppiResizeSpec_32f* pSpec);
        /// <summary>
        /// dstOffset and dstSize describe the tile being written, which lets a large destination be
        /// resized in pieces with one spec. pBorderValue is read only for constant borders.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiResizeLinear_8u_C1R(byte* pSrc, int srcStep, byte* pDst, int dstStep, IppiPoint dstOffset, IppiSize dstSize, IppiBorderType border, byte* pBorderValue, IppiResizeSpec_32f* pSpec, byte* pBuffer);
        /// <summary>
        /// Four-channel byte form; pBorderValue then points to one value per channel.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiResizeLinear_8u_C4R(byte* pSrc, int srcStep, byte* pDst, int dstStep, IppiPoint dstOffset, IppiSize dstSize, IppiBorderType border, byte* pBorderValue, IppiResizeSpec_32f* pSpec, byte* pBuffer);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiResizeLinear_16s_C1R(short* pSrc, int srcStep, short* pDst, int dstStep, IppiPoint dstOffset, IppiSize dstSize, IppiBorderType border, short* pBorderValue, IppiResizeSpec_32f* pSpec, byte* pBuffer);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiResizeLinear_16u_C1R(ushort* pSrc, int srcStep, ushort* pDst, int dstStep, IppiPoint dstOffset, IppiSize dstSize, IppiBorderType border, ushort* pBorderValue, IppiResizeSpec_32f* pSpec, byte* pBuffer);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiResizeLinear_16u_C4R(ushort* pSrc, int srcStep, ushort* pDst, int dstStep, IppiPoint dstOffset, IppiSize dstSize, IppiBorderType border, ushort* pBorderValue, IppiResizeSpec_32f* pSpec, byte* pBuffer);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiResizeLinear_32f_C1R(float* pSrc, int srcStep, float* pDst, int dstStep, IppiPoint dstOffset, IppiSize dstSize, IppiBorderType border, float* pBorderValue, IppiResizeSpec_32f* pSpec, byte* pBuffer);
        /// <summary>
        /// Nearest-neighbour specs need no border handling, which is why the nearest resize calls
        /// below take no border type or value.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiResizeNearestInit_8u(IppiSize srcSize, IppiSize dstSize, IppiResizeSpec_32f* pSpec);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiResizeNearestInit_16s(IppiSize srcSize, IppiSize dstSize, IppiResizeSpec_32f* pSpec);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiResizeNearestInit_16u(IppiSize srcSize, IppiSize dstSize, IppiResizeSpec_32f* pSpec);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiResizeNearestInit_32f(IppiSize srcSize, IppiSize dstSize, IppiResizeSpec_32f* pSpec);
        /// <summary>
        /// Copies the nearest source pixel for each destination pixel of the tile, using a spec
        /// built by the matching NearestInit.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiResizeNearest_8u_C1R(byte* pSrc, int srcStep, byte* pDst, int dstStep, IppiPoint dstOffset, IppiSize dstSize, IppiResizeSpec_32f* pSpec, byte* pBuffer);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiResizeNearest_8u_C4R(byte* pSrc, int srcStep, byte* pDst, int dstStep, IppiPoint dstOffset, IppiSize dstSize, IppiResizeSpec_32f* pSpec, byte* pBuffer);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiResizeNearest_16s_C1R(short* pSrc, int srcStep, short* pDst, int dstStep, IppiPoint dstOffset, IppiSize dstSize, IppiResizeSpec_32f* pSpec, byte* pBuffer);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiResizeNearest_16u_C1R(ushort* pSrc, int srcStep, ushort* pDst, int dstStep, IppiPoint dstOffset, IppiSize dstSize, IppiResizeSpec_32f* pSpec, byte* pBuffer);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiResizeNearest_16u_C4R(ushort* pSrc, int srcStep, ushort* pDst, int dstStep, IppiPoint dstOffset, IppiSize dstSize, IppiResizeSpec_32f* pSpec, byte* pBuffer);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiResizeNearest_32f_C1R(float* pSrc, int srcStep, float* pDst, int dstStep, IppiPoint dstOffset, IppiSize dstSize, IppiResizeSpec_32f* pSpec, byte* pBuffer);
        /// <summary>
        /// Super-sampling averages source pixels that fall into each destination pixel. It is used
        /// for shrinking images.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiResizeSuperInit_8u(IppiSize srcSize, IppiSize dstSize, IppiResizeSpec_32f* pSpec);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiResizeSuperInit_16s(IppiSize srcSize, IppiSize dstSize, IppiResizeSpec_32f* pSpec);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiResizeSuperInit_16u(IppiSize srcSize, IppiSize dstSize, IppiResizeSpec_32f* pSpec);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiResizeSuperInit_32f(IppiSize srcSize, IppiSize dstSize, IppiResizeSpec_32f* pSpec);
        /// <summary>
        /// Runs the super-sampling resize for one tile, with a spec from the matching SuperInit and
        /// a buffer sized by ResizeGetBufferSize_8u.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiResizeSuper_8u_C1R(byte* pSrc, int srcStep, byte* pDst, int dstStep, IppiPoint dstOffset, IppiSize dstSize, IppiResizeSpec_32f* pSpec, byte* pBuffer);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiResizeSuper_8u_C4R(byte* pSrc, int srcStep, byte* pDst, int dstStep, IppiPoint dstOffset, IppiSize dstSize, IppiResizeSpec_32f* pSpec, byte* pBuffer);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiResizeSuper_16s_C1R(short* pSrc, int srcStep, short* pDst, int dstStep, IppiPoint dstOffset, IppiSize dstSize, IppiResizeSpec_32f* pSpec, byte* pBuffer);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiResizeSuper_16u_C1R(ushort* pSrc, int srcStep, ushort* pDst, int dstStep, IppiPoint dstOffset, IppiSize dstSize, IppiResizeSpec_32f* pSpec, byte* pBuffer);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiResizeSuper_16u_C4R(ushort* pSrc, int srcStep, ushort* pDst, int dstStep, IppiPoint dstOffset, IppiSize dstSize, IppiResizeSpec_32f* pSpec, byte* pBuffer);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiResizeSuper_32f_C1R(float* pSrc, int srcStep, float* pDst, int dstStep, IppiPoint dstOffset, IppiSize dstSize, IppiResizeSpec_32f* pSpec, byte* pBuffer);
        /// <summary>
        /// Shifts every pixel left by value bits in place, and bits shifted past bit 15 are lost.
        /// For example, value 4 turns 0x0FFF into 0xFFF0.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiLShiftC_16u_C1IR(UInt32 value, ushort* pSrcDst, int srcDstStep, IppiSize roiSize);
        /// <summary>
        /// In-place bitwise AND, so pSrcDst ends up holding pSrc &amp; pSrcDst.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiAnd_8u_C1IR(byte* pSrc, int srcStep, byte* pSrcDst, int srcDstStep, IppiSize roiSize);
        /// <summary>
        /// Writes pSrc1 &amp; pSrc2 to a separate destination, leaving both sources unchanged.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiAnd_8u_C1R(byte* pSrc1, int src1Step, byte* pSrc2, int src2Step, byte* pDst, int dstStep, IppiSize roiSize);
        /// <summary>
        /// Writes 255 where the comparison with value holds and 0 where it does not. This produces
        /// a byte mask that fits the masked M copy and set calls.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiCompareC_16s_C1R(short* pSrc, int srcStep, short value, byte* pDst, int dstStep, IppiSize roiSize, IppCmpOp ippCmpOp);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiCompareC_32f_C1R(float* pSrc, int srcStep, float value, byte* pDst, int dstStep, IppiSize roiSize, IppCmpOp ippCmpOp);
        /// <summary>
        /// Counts pixels with lowerBound &lt;= p &lt;= upperBound, both ends inclusive, and writes
        /// the total to *counts.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiCountInRange_8u_C1R(byte* pSrc, int srcStep, IppiSize roiSize, int* counts, byte lowerBound, byte upperBound);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiCountInRange_32f_C1R(float* pSrc, int srcStep, IppiSize roiSize, int* counts, float lowerBound, float upperBound);
        /// <summary>
        /// Chamfer distance from each pixel to the nearest zero pixel over a 3x3 neighbourhood.
        /// pMetrics supplies two step costs, one for horizontal or vertical moves and one for
        /// diagonal moves.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiDistanceTransform_3x3_8u32f_C1R(byte* pSrc, int srcStep, float* pDst, int dstStep, IppiSize roiSize, float* pMetrics);
        /// <summary>
        /// Divides in place as pSrcDst = pSrcDst / pSrc. Division by zero is reported as a warning
        /// status, and the affected results are infinities or NaN.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiDiv_32f_C1IR(float* pSrc, int srcStep, float* pSrcDst, int srcDstStep, IppiSize roiSize);
        /// <summary>
        /// Runs the forward 2D complex DFT in place using a spec initialized for the same roiSize.
        /// pBuffer must be at least the work size from the query.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiDFTFwd_CToC_32fc_C1IR(Ipp32fc* pSrcDst, int srcDstStep, IppiDFTSpec_C_32fc* pDFTSpec, byte* pBuffer);
        /// <summary>
        /// Inverse DFT in place. Whether the result is divided by the element count depends on the
        /// flag used when the spec was built.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiDFTInv_CToC_32fc_C1IR(Ipp32fc* pSrcDst, int srcDstStep, IppiDFTSpec_C_32fc* pDFTSpec, byte* pBuffer);
        /// <summary>
        /// In-place forward FFT; the image dimensions must equal 2^orderX by 2^orderY from
        /// initialization.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiFFTFwd_CToC_32fc_C1IR(Ipp32fc* pSrcDst, int srcDstStep, IppiFFTSpec_C_32fc* pFFTSpec, byte* pBuffer);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiFFTInv_CToC_32fc_C1IR(Ipp32fc* pSrcDst, int srcDstStep, IppiFFTSpec_C_32fc* pFFTSpec, byte* pBuffer);
        /// <summary>
        /// Out-of-place inverse FFT, leaving pSrc unchanged; the steps for pSrc and pDst may
        /// differ.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiFFTInv_CToC_32fc_C1R(Ipp32fc* pSrc, int srcStep, Ipp32fc* pDst, int dstStep, IppiFFTSpec_C_32fc* pFFTSpec, byte* pBuffer);
        /// <summary>
        /// First filter step: reports spec and buffer sizes for the kernel, destination ROI, pixel
        /// and kernel types, and channel count. Those values must match the Init and filter calls.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiFilterBorderGetSize(IppiSize kernelSize, IppiSize dstRoiSize, IppDataType dataType, IppDataType kernelType, int numChannels, int* pSpecSize, int* pBufferSize);
        /// <summary>
        /// Integer kernels are divided by divisor after accumulation, then rounded with roundMode.
        /// For example, kernel {1,2,1} with divisor 4 averages with weights 1/4, 1/2, 1/4.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiFilterBorderInit_16s(short* pKernel, IppiSize kernelSize, int divisor, IppDataType dataType, int numChannels, IppRoundMode roundMode, IppiFilterBorderSpec* pSpec);
        /// <summary>
        /// Float kernels need no divisor; the spec stores the kernel for later filter calls.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiFilterBorderInit_32f(float* pKernel, IppiSize kernelSize, IppDataType dataType, int numChannels, IppRoundMode roundMode, IppiFilterBorderSpec* pSpec);
        /// <summary>
        /// Applies the initialized filter to dstRoiSize. borderValue points to the constant used
        /// when the border type asks for one.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiFilterBorder_16s_C1R(short* pSrc, int srcStep, short* pDst, int dstStep, IppiSize dstRoiSize, IppiBorderType border, short* borderValue, IppiFilterBorderSpec* pSpec, byte* pBuffer);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiFilterBorder_32f_C1R(float* pSrc, int srcStep, float* pDst, int dstStep, IppiSize dstRoiSize, IppiBorderType border, float* borderValue, IppiFilterBorderSpec* pSpec, byte* pBuffer);
        /// <summary>
        /// Builds the Gaussian spec for roiSize, an odd kernelSize and sigma. pBuffer is scratch
        /// for the build, with the size from the query below.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiFilterGaussianInit(IppiSize roiSize, int kernelSize, float sigma, IppiBorderType borderType, IppDataType dataType, int numChannels, IppFilterGaussianSpec* pSpec, byte* pBuffer);
        /// <summary>
        /// Reports spec and buffer sizes for the Gaussian filter. The same roiSize, kernel size,
        /// type and channel count must be used in Init and in the filter call.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiFilterGaussianGetBufferSize(IppiSize roiSize, int kernelSize, IppDataType dataType, int numChannels, int* pSpecSize, int* pBufferSize);
        /// <summary>
        /// Blurs with a spec from ippiFilterGaussianInit. borderValue applies only when borderType
        /// requests a constant border.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiFilterGaussian_8u_C1R(byte* pSrc, int srcStep, byte* pDst, int dstStep, IppiSize roiSize, IppiBorderType borderType, byte borderValue, IppFilterGaussianSpec* pSpec, byte* pBuffer);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiFilterGaussian_32f_C1R(float* pSrc, int srcStep, float* pDst, int dstStep, IppiSize roiSize, IppiBorderType borderType, float borderValue, IppFilterGaussianSpec* pSpec, byte* pBuffer);
        /// <summary>
        /// Box low-pass over the mask size. pBuffer must be at least the size from the matching
        /// FilterLowpassGetBufferSize query.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiFilterLowpassBorder_32f_C1R(float* pSrc, int srcStep, float* pDst, int dstStep, IppiSize roiSize, IppiMaskSize mask, IppiBorderType borderType, float borderValue, byte* pBuffer);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiFilterLowpassBorder_8u_C1R(byte* pSrc, int srcStep, byte* pDst, int dstStep, IppiSize roiSize, IppiMaskSize mask, IppiBorderType borderType, byte borderValue, byte* pBuffer);
        /// <summary>
        /// Reports the scratch size for float low-pass filtering for this ROI and mask.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiFilterLowpassGetBufferSize_32f_C1R(IppiSize roiSize, IppiMaskSize mask, int* pBufferSize);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiFilterLowpassGetBufferSize_8u_C1R(IppiSize roiSize, IppiMaskSize mask, int* pBufferSize);
        /// <summary>
        /// Reports median filter scratch size for the ROI, mask, data type and channel count; the
        /// filter calls below reuse those values.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiFilterMedianBorderGetBufferSize(IppiSize roiSize, IppiSize mask, IppDataType dataType, int numChannels, int* pBufferSize);
        /// <summary>
        /// Replaces each pixel with the median of its maskSize neighbourhood, with borders supplied
        /// according to borderType and borderValue.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiFilterMedianBorder_8u_C1R(byte* pSrc, int srcStep, byte* pDst, int dstStep, IppiSize roiSize, IppiSize maskSize, IppiBorderType borderType, byte borderValue, byte* pBuffer);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiFilterMedianBorder_16s_C1R(short* pSrc, int srcStep, short* pDst, int dstStep, IppiSize roiSize, IppiSize maskSize, IppiBorderType borderType, short borderValue, byte* pBuffer);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiFilterMedianBorder_32f_C1R(float* pSrc, int srcStep, float* pDst, int dstStep, IppiSize roiSize, IppiSize maskSize, IppiBorderType borderType, float borderValue, byte* pBuffer);
        /// <summary>
        /// Reports the LUT spec size. nLevels points to one level count per channel, and the same
        /// counts go to the matching Init.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiLUT_GetSize(IppiInterpolationTypes interpolation, IppDataType dataType, uint channels, IppiSize roiSize, int* nLevels, int* pSpecSize);
        /// <summary>
        /// pValues and pLevels are arrays of per-channel pointers, each to nLevels ints, and the
        /// levels are ascending. The interpolation type controls how values between levels are
        /// produced.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiLUT_Init_8u(IppiInterpolationTypes interpolation, uint numChannels, IppiSize roiSize, Int32** pValues, Int32** pLevels, Int32* nLevels, IppiLUT_Spec* pSpec);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiLUT_Init_16s(IppiInterpolationTypes interpolation, uint numChannels, IppiSize roiSize, Int32** pValues, Int32** pLevels, Int32* nLevels, IppiLUT_Spec* pSpec);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiLUT_Init_16u(IppiInterpolationTypes interpolation, uint numChannels, IppiSize roiSize, Int32** pValues, Int32** pLevels, Int32* nLevels, IppiLUT_Spec* pSpec);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiLUT_Init_32f(IppiInterpolationTypes interpolation, uint numChannels, IppiSize roiSize, float** pValues, float** pLevels, Int32* nLevels, IppiLUT_Spec* pSpec);
        /// <summary>
        /// Applies the table in place using a spec built by ippiLUT_Init_8u for the same ROI.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiLUT_8u_C1IR(byte* pSrcDst, int srcDstStep, IppiSize roiSize, IppiLUT_Spec* pSpec);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiLUT_16s_C1IR(short* pSrcDst, int srcDstStep, IppiSize roiSize, IppiLUT_Spec* pSpec);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiLUT_16u_C1IR(ushort* pSrcDst, int srcDstStep, IppiSize roiSize, IppiLUT_Spec* pSpec);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiLUT_32f_C1IR(float* pSrcDst, int srcDstStep, IppiSize roiSize, IppiLUT_Spec* pSpec);
        /// <summary>
        /// Uses the low nBitSize bits of each pixel as an index into pTable. For example, nBitSize
        /// 12 needs a table of 2^12 = 4096 entries.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiLUTPalette_16u_C1R(ushort* pSrc, int srcStep, ushort* pDst, int dstStep, IppiSize roiSize, ushort* pTable, int nBitSize);
        /// <summary>
        /// Same palette lookup, but it writes 32-bit outputs, so the destination step is at least
        /// width*4 bytes.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiLUTPalette_16u32u_C1R(ushort* pSrc, int srcStep, uint* pDst, int dstStep, IppiSize roiSize, uint* pTable, int nBitSize);
        /// <summary>
        /// pTable holds one table pointer per color channel. The fourth channel of the destination
        /// is not written, as with the other AC4 calls.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiLUTPalette_8u_AC4R(byte* pSrc, int srcStep, byte* pDst, int dstStep, IppiSize roiSize, byte** pTable, int nBitSize);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiLUTPalette_8u32u_C1R(byte* pSrc, int srcStep, uint* pDst, int dstStep, IppiSize roiSize, uint* pTable, int nBitSize);
        /// <summary>
        /// Writes the largest value and its column and row within the ROI.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiMaxIndx_32f_C1R(float* pSrc, int srcStep, IppiSize roiSize, float* pMax, int* pIndexX, int* pIndexY);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiMean_16u_C1R(ushort* pSrc, int srcStep, IppiSize roiSize, double* pMean);
        /// <summary>
        /// The 16s mean takes an accuracy/speed hint, which the 16u form does not.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiMean_16s_C1R(short* pSrc, int srcStep, IppiSize roiSize, double* pMean, IppHintAlgorithm hint);
        /// <summary>
        /// Writes the smallest and largest pixel values of the ROI through the two pointers.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiMinMax_16s_C1R(short* pSrc, int srcStep, IppiSize roiSize, short* pMin, short* pMax);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiMinMax_16u_C1R(ushort* pSrc, int srcStep, IppiSize roiSize, ushort* pMin, ushort* pMax);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiMinMax_32f_C1R(float* pSrc, int srcStep, IppiSize roiSize, float* pMin, float* pMax);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiMinMax_8u_C1R(byte* pSrc, int srcStep, IppiSize roiSize, byte* pMin, byte* pMax);
        /// <summary>
        /// Flips in place about the chosen axis, so ROI width and height stay the same.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiMirror_32f_C1IR(float* pSrcDst, int srcDstStep, IppiSize roiSize, IppiAxis flip);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiMirror_32f_C1R(float* pSrc, int srcStep, float* pDst, int dstStep, IppiSize roiSize, IppiAxis flip);
        /// <summary>
        /// Reports spec and scratch sizes for the advanced morphology used by the opening below.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiMorphAdvGetSize_8u_C1R(IppiSize roisize, IppiSize maskSize, Int32* pSpecSize, Int32* pBufferSize);
        /// <summary>
        /// Builds the advanced morphology spec from the mask, with pBuffer as scratch during the
        /// build.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiMorphAdvInit_8u_C1R(IppiSize roisize, byte* pMask, IppiSize maskSize, IppiMorphAdvState* pSpec, byte* pBuffer);
        /// <summary>
        /// Opening: erosion followed by dilation with the same mask. It removes bright features
        /// smaller than the mask.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiMorphOpenBorder_8u_C1R(byte* pSrc, int srcStep, byte* pDst, int dstStep, IppiSize roiSize, IppiBorderType borderType, byte borderValue, IppiMorphAdvState* pSpec, byte* pBuffer);
        /// <summary>
        /// Multiplies all four channels in place, scales by 2^-scaleFactor and saturates. For
        /// example, 300*300 with scaleFactor 8 gives 351.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiMul_16u_C4IRSfs(ushort* pSrc, int srcStep, ushort* pSrcDst, int srcDstStep, IppiSize roiSize, int scaleFactor);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiMul_32f_C1IR(float* pSrc, int srcStep, float* pSrcDst, int srcDstStep, IppiSize roiSize);
        /// <summary>
        /// value points to three constants, one per color channel. Alpha is not multiplied.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiMulC_16u_AC4IRSfs(ushort* value, ushort* pSrcDst, int srcDstStep, IppiSize roiSize, int scaleFactor);
        /// <summary>
        /// Multiplies every float pixel in place by a single constant.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiMulC_32f_C1IR(float value, float* pSrcDst, int srcDstStep, IppiSize roiSize);
        /// <summary>
        /// For each destination pixel, pxMap and pyMap give the float source coordinates to sample.
        /// The maps have their own byte steps, and only the srcRoi part of the source is read.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiRemap_32f_C1R(float* pSrc, IppiSize srcSize, int srcStep, IppiRect srcRoi, float* pxMap, int xMapStep, float* pyMap, int yMapStep, float* pDst, int dstStep, IppiSize dstRoiSize, int interpolation);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiRemap_16s_C1R(short* pSrc, IppiSize srcSize, int srcStep, IppiRect srcRoi, float* pxMap, int xMapStep, float* pyMap, int yMapStep, short* pDst, int dstStep, IppiSize dstRoiSize, int interpolation);
        /// <summary>
        /// Maps the full 16-bit range linearly onto 0..255, rather than saturating like
        /// ippiConvert_16u8u_C1R.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiScale_16u8u_C1R(ushort* pSrc, int srcStep, byte* pDst, int dstStep, IppiSize roiSize, IppHintAlgorithm hint);
        /// <summary>
        /// Linearly maps the full 32-bit signed range onto 0..255.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiScale_32s8u_C1R(Int32* pSrc, int srcStep, byte* pDst, int dstStep, IppiSize roiSize, IppHintAlgorithm hint);
        /// <summary>
        /// Computes src*mVal + aVal with saturation into the short range. For example, mVal 0.5 and
        /// aVal 10 turn 100 into 60.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiScaleC_32f16s_C1R(float* pSrc, int srcStep, double mVal, double aVal, short* pDst, int dstStep, IppiSize roiSize, IppHintAlgorithm hint);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiScaleC_16s32f_C1R(short* pSrc, int srcStep, double mVal, double aVal, float* pDst, int dstStep, IppiSize roiSize, IppHintAlgorithm hint);
        /// <summary>
        /// Same multiply-add into bytes; with mVal 255 and aVal 0, a float of 0.5 becomes 127 or
        /// 128 depending on rounding.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiScaleC_32f8u_C1R(float* pSrc, int srcStep, double mVal, double aVal, byte* pDst, int dstStep, IppiSize roiSize, IppHintAlgorithm hint);
        /// <summary>
        /// Writes value only where the mask byte is nonzero, leaving the other pixels unchanged.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiSet_32f_C1MR(float value, float* pDst, int dstStep, IppiSize roiSize, byte* pMask, int maskStep);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiSet_8u_C1R(byte value, byte* pDst, int dstStep, IppiSize roiSize);
        /// <summary>
        /// Subtracts as pSrcDst = pSrcDst - pSrc, then scales and saturates to the short range.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiSub_16s_C1IRSfs(short* pSrc, int srcStep, short* pSrcDst, int srcDstStep, IppiSize roiSize, int scaleFactor);
        /// <summary>
        /// Unsigned subtraction saturates at 0, so 50 - 100 stays 0 instead of wrapping.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiSub_16u_C1IRSfs(ushort* pSrc, int srcStep, ushort* pSrcDst, int srcDstStep, IppiSize roiSize, int scaleFactor);
        /// <summary>
        /// The result is pSrc2 - pSrc1, not pSrc1 - pSrc2.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiSub_32f_C1R(float* pSrc1, int src1Step, float* pSrc2, int src2Step, float* pDst, int dstStep, IppiSize roiSize);
        /// <summary>
        /// Subtracts a constant in place with 2^-scaleFactor scaling and saturation at the short
        /// limits.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiSubC_16s_C1IRSfs(short value, short* pSrcDst, int srcDstStep, IppiSize roiSize, int scaleFactor);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiSubC_16u_C1IRSfs(ushort value, ushort* pSrcDst, int srcDstStep, IppiSize roiSize, int scaleFactor);
        /// <summary>
        /// Writes the sum of all ROI pixels as a double, which does not overflow for ordinary image
        /// sizes.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiSum_16s_C1R(short* pSrc, int srcStep, IppiSize roiSize, double* pSum);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiSum_16u_C1R(ushort* pSrc, int srcStep, IppiSize roiSize, double* pSum);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiSum_8u_C1R(byte* pSrc, int srcStep, IppiSize roiSize, double* pSum);
        /// <summary>
        /// Each output pixel is the sum of the maskSize window around it. Borders are filled
        /// according to borderType, and pBuffer comes from the query below.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiSumWindow_32f_C1R(float* pSrc, int srcStep, float* pDst, int dstStep, IppiSize roiSize, IppiSize maskSize, IppiBorderType borderType, float* borderValue, byte* pBuffer);
        /// <summary>
        /// Reports the scratch size for window sums with this ROI, mask, data type and channel
        /// count.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiSumWindowGetBufferSize(IppiSize roiSize, IppiSize maskSize, IppDataType dataType, Int32 numChannel, Int32* pBufferSize);
        /// <summary>
        /// dstOrder[i] names the source channel copied to destination channel i. For example,
        /// {2,1,0} turns BGR into RGB, and the fourth channel is not written.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiSwapChannels_8u_AC4R(byte* pSrc, int srcStep, byte* pDst, int dstStep, IppiSize roiSize, int* dstOrder);
        /// <summary>
        /// Expands three-channel pixels to four using dstOrder. val supplies the value for the
        /// channel that has no source.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiSwapChannels_8u_C3C4R(byte* pSrc, int srcStep, byte* pDst, int dstStep, IppiSize roiSize, int* dstOrder, byte val);
        /// <summary>
        /// Reorders the four channels in place according to dstOrder.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiSwapChannels_8u_C4IR(byte* pSrcDst, int srcDstStep, IppiSize roiSize, int* dstOrder);
        /// <summary>
        /// Replaces pixels that meet ippCmpOp against threshold with threshold itself. For example,
        /// with a less-than op and threshold 100, 40 becomes 100.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiThreshold_16u_C1IR(ushort* pSrcDst, int srcDstStep, IppiSize roiSize, ushort threshold, IppCmpOp ippCmpOp);
        /// <summary>
        /// Clamps from above: values greater than threshold become threshold, and all others are
        /// copied unchanged.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiThreshold_GT_32f_C1R(float* pSrc, int srcStep, float* pDst, int dstStep, IppiSize roiSize, float threshold);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiThreshold_GT_32f_C1IR(float* pSrcDst, int srcDstStep, IppiSize roiSize, float threshold);
        /// <summary>
        /// Values greater than threshold are replaced with value rather than with the threshold.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiThreshold_GTVal_16s_C1R(short* pSrc, int srcStep, short* pDst, int dstStep, IppiSize roiSize, short threshold, short value);
        /// <summary>
        /// In place, values below threshold are replaced with replaceValue.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiThreshold_LTVal_32f_C1IR(float* pSrcDst, int srcDstStep, IppiSize roiSize, float threshold, float replaceValue);
        /// <summary>
        /// Values below thresholdLT become valueLT and values above thresholdGT become valueGT. For
        /// example, with 10 to 0 and 200 to 255, 5 becomes 0, 100 stays 100 and 250 becomes 255.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiThreshold_LTValGTVal_16s_C1R(short* pSrc, int srcStep, short* pDst, int dstStep, IppiSize roiSize, short thresholdLT, short valueLT, short thresholdGT, short valueGT);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiThreshold_LTValGTVal_16u_C1R(ushort* pSrc, int srcStep, ushort* pDst, int dstStep, IppiSize roiSize, ushort thresholdLT, ushort valueLT, ushort thresholdGT, ushort valueGT);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiThreshold_LTValGTVal_32f_C1IR(float* pSrcDst, int srcDstStep, IppiSize roiSize, float thresholdLT, float valueLT, float thresholdGT, float valueGT);
        /// <summary>
        /// In-place bitwise XOR: pSrcDst becomes pSrc ^ pSrcDst.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippiXor_8u_C1IR(byte* pSrc, int srcStep, byte* pSrcDst, int srcDstStep, IppiSize roiSize);
        #endregion

        #region ipps.h
        /// <summary>
        /// Takes real and imaginary parts as separate double arrays, unlike the Ipp64fc form below,
        /// which interleaves them.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsDFTFwd_CToC_64f(double* pSrcRe, double* pSrcIm, double* pDstRe, double* pDstIm, IppsDFTSpec_C_64f* pDFTSpec, byte* pBuffer);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsDFTFwd_CToC_64fc(Ipp64fc* pSrc, Ipp64fc* pDst, IppsDFTSpec_C_64fc* pDFTSpec, byte* pBuffer);
        /// <summary>
        /// Reports spec, init and work sizes for a 1D complex DFT of any length. flag and hint must
        /// match the Init call.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsDFTGetSize_C_64f(int length, int flag, IppHintAlgorithm hint, int* pSizeSpec, int* pSizeInit, int* pSizeBuf);
        /// <summary>
        /// Builds the DFT spec in caller memory, using pMemInit as temporary scratch for this call.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsDFTInit_C_64f(int length, int flag, IppHintAlgorithm hint, IppsDFTSpec_C_64f* pDFTSpec, int* pMemInit);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsFFTFwd_CToC_64f(double* pSrcRe, double* pSrcIm, double* pDstRe, double* pDstIm, IppsFFTSpec_C_64f* pFFTSpec, byte* pBuffer);
        /// <summary>
        /// order gives the length as a power of two, so order 10 means 1024 points. The three sizes
        /// are for the spec, its init buffer and the work buffer.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsFFTGetSize_C_64f(int order, int flag, IppHintAlgorithm hint, int* pSpecSize, int* pSpecBufferSize, int* pBufferSize);
        /// <summary>
        /// Lays out the spec inside the pSpec memory and writes its address to *ppFFTSpec. That
        /// memory must stay allocated for as long as the spec pointer is used.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsFFTInit_C_64f(IppsFFTSpec_C_64f** ppFFTSpec, int order, int flag, IppHintAlgorithm hint, int* pSpec, int* pSpecBuffer);
        /// <summary>
        /// Releases blocks from any ippsMalloc_* call; ippMalloc blocks go to ippFree instead.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe void ippsFree(void* ptr);
        /// <summary>
        /// len counts elements of the named type, not bytes; the call returns null on failure.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe byte* ippsMalloc_8u(int len);
        [DllImport(LibName)]
        internal static extern unsafe ushort* ippsMalloc_16u(int len);
        /// <summary>
        /// For example, len 256 here allocates 256 floats, which is 1024 bytes.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe float* ippsMalloc_32f(int len);
        [DllImport(LibName)]
        internal static extern unsafe double* ippsMalloc_64f(int len);
        [DllImport(LibName)]
        internal static extern unsafe Int64* ippsMalloc_64s(int len);
        /// <summary>
        /// The result has src1Length + src2Length - 1 elements. For example, lengths 100 and 5
        /// produce 104 doubles.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsConvolve_64f(double* pSrc1, int src1Length, double* pSrc2, int src2Length, double* pDst, IppAlgType algType, byte* pBuffer);
        /// <summary>
        /// Reports scratch bytes for the convolution with these lengths, data type and algorithm
        /// type.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsConvolveGetBufferSize(int src1Length, int src2Length, IppDataType dataType, IppAlgType algType, int* pBufferSize);
        /// <summary>
        /// Writes the sum of pSrc1[i]*pSrc2[i] over length elements to *pResult.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsDotProd_64f(double* pSrc1, double* pSrc2, int length, double* pResult);
        /// <summary>
        /// Computes (src - vSub) / vDiv per element. For example, vSub 10 and vDiv 2 turn 14 into
        /// 2.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsNormalize_32f(float* pSrc, float* pDst, int len, float vSub, float vDiv);
        /// <summary>
        /// Sorts the floats ascending in place and writes the original index of each sorted element
        /// to pDstIdx.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsSortIndexAscend_32f_I(float* pSrcDst, int* pDstIdx, int len);
        /// <summary>
        /// In place, values below thresholdLower become valueLower and values above thresholdHigher
        /// become valueHigher.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsThreshold_LTValGTVal_32f_I(float* pSrcDst, int dataLength, float thresholdLower, float valueLower, float thresholdHigher, float valueHigher);
        /// <summary>
        /// Values above threshold are replaced with replaceValue; values equal to threshold are
        /// kept.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsThreshold_GTVal_32f(float* pSrc, float* pDst, int dataLength, float threshold, float replaceValue);
        /// <summary>
        /// Clamps in place from above, so values greater than threshold become threshold.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsThreshold_GT_32f_I(float* pSrc, int dataLength, float threshold);
        /// <summary>
        /// Clamps from below: values less than threshold become threshold.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsThreshold_LT_64f(double* pSrc, double* pDst, int dataLength, double threshold);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsThreshold_LT_64f_I(double* pSrcDst, int dataLength, double threshold);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsAdd_32f_I(float* pSrc, float* pSrcDst, int dataLength);
        /// <summary>
        /// Writes pSrc + val to pDst, leaving pSrc unchanged.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsAddC_32f(float* pSrc, float val, float* pDst, int dataLength);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsAddC_32f_I(float val, float* pSrcDst, int dataLength);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsConvert_32s32f(Int32* pSrc, float* pDst, int dataLength);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsConvert_16u32f(ushort* pSrc, float* pDst, int dataLength);
        /// <summary>
        /// Scales each value by 2^-scaleFactor, rounds with rndMode and saturates to 0..65535. For
        /// example, scaleFactor -2 turns 3.3 into 13.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsConvert_32f16u_Sfs(float* pSrc, ushort* pDst, int dataLength, IppRoundMode rndMode, int scaleFactor);
        /// <summary>
        /// Same scaled rounding into 0..255, so 300.0 with scaleFactor 0 saturates to 255.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsConvert_32f8u_Sfs(float* pSrc, byte* pDst, int dataLength, IppRoundMode rndMode, int scaleFactor);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsConvert_32s64f(Int32* pSrc, double* pDst, int dataLength);
        /// <summary>
        /// This conversion takes its length as UInt32, unlike the int lengths of the neighbouring
        /// calls.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsConvert_64s64f(Int64* pSrc, double* pDst, UInt32 dataLength);
        /// <summary>
        /// The Copy family assumes the source and destination do not overlap; overlapping ranges go
        /// through the Move family below.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsCopy_8u(byte* pSrc, byte* pDst, int dataLength);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsCopy_16s(short* pSrc, short* pDst, int dataLength);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsCopy_32s(Int32* pSrc, Int32* pDst, int dataLength);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsCopy_64s(Int64* pSrc, Int64* pDst, int dataLength);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsCopy_32f(float* pSrc, float* pDst, int dataLength);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsCopy_64f(double* pSrc, double* pDst, int dataLength);
        /// <summary>
        /// Divides in place as pSrcDst = pSrcDst / pSrc, with division by zero reported through the
        /// status.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsDiv_32f_I(float* pSrc, float* pSrcDst, int dataLength);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsDiv_64f_I(double* pSrc, double* pSrcDst, int dataLength);
        /// <summary>
        /// Divides every element in place by val.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsDivC_32f_I(float val, float* pSrcDst, int dataLength);
        /// <summary>
        /// Writes the mean of the floats, with hint choosing between speed and accuracy.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsMean_32f(float* pSrc, int dataLength, float* pMeanValue, IppHintAlgorithm hint);
        /// <summary>
        /// Writes the smallest absolute value in the vector, not the signed minimum.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsMinAbs_64f(double* pSrc, int dataLength, double* minAbsValue);
        /// <summary>
        /// Move handles overlapping source and destination ranges, so it can shift data within one
        /// buffer.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsMove_8u(byte* pSrc, byte* pDst, int dataLength);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsMove_16s(short* pSrc, short* pDst, int dataLength);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsMove_32s(Int32* pSrc, Int32* pDst, int dataLength);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsMove_64s(Int64* pSrc, Int64* pDst, int dataLength);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsMove_32f(float* pSrc, float* pDst, int dataLength);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsMove_64f(double* pSrc, double* pDst, int dataLength);
        /// <summary>
        /// Writes the element-wise product of the two sources to pDst.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsMul_32f(float* pSrc1, float* pSrc2, float* pDst, int dataLength);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsMul_32f_I(float* pSrc, float* pSrcDst, int dataLength);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsMulC_32f_I(float value, float* pSrcDst, int dataLength);
        /// <summary>
        /// Raises each element to exponent with about 24 correct bits, the most accurate
        /// single-precision form.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsPowx_32f_A24(float* pSrc, float exponent, float* pDst, int dataLength);
        /// <summary>
        /// Lower-accuracy variant with about 11 correct bits, which is faster than the A24 form.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsPowx_32f_A11(float* pSrc, float exponent, float* pDst, int dataLength);
        /// <summary>
        /// Overwrites each NaN in place with replaceValue, leaving all other values unchanged.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsReplaceNAN_32f_I(float* pSrcDst, int dataLength, float replaceValue);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsSet_8u(byte val, byte* pDst, int dataLength);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsSet_16s(short val, short* pDst, int dataLength);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsSet_32s(Int32 val, Int32* pDst, int dataLength);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsSet_64s(Int64 val, Int64* pDst, int dataLength);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsSet_32f(float val, float* pDst, int dataLength);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsSet_64f(double val, double* pDst, int dataLength);
        /// <summary>
        /// Squares each float in place.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsSqr_32f_I(float* pSrcDst, int dataLength);
        /// <summary>
        /// Writes the square of each pSrc element to the second pointer, which is an output despite
        /// its name.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsSqr_64f(double* pSrc, double* pSrcDst, int dataLength);
        /// <summary>
        /// Square roots in place. Negative inputs produce NaN and a warning status.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsSqrt_32f_I(float* pSrcDst, int dataLength);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsSubC_32f(float* pSrc, float val, float* pDst, int dataLength);
        /// <summary>
        /// Subtracts val from every element in place.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsSubC_32f_I(float val, float* pSrcDst, int dataLength);
        /// <summary>
        /// Writes the total of dataLength floats to *pSum.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsSum_32f(float* pSrc, int dataLength, float* pSum);
        /// <summary>
        /// The integer total is scaled by 2^-scaleFactor and saturated to the Int32 range. For
        /// example, a total of 10 with scaleFactor 1 gives 5.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsSum_32s_Sfs(Int32* pSrc, int dataLength, Int32* pSum, int scaleFactor);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsSum_64f(double* pSrc, int dataLength, double* pSum);
        /// <summary>
        /// Keeps the largest values seen so far in pDst and dstIndex. srcIndex is the position of
        /// this chunk's first element, so indices stay global when a long vector is processed in
        /// pieces.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsTopK_32f(float* pSrc, long srcIndex, long dataStride, long dataLength, float* pDst, long* dstIndex, long dstLength, IppTopKMode hint, byte* pBuffer);
        /// <summary>
        /// Reports the scratch size for a TopK pass with these source and destination lengths, data
        /// type and mode.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsTopKGetBufferSize(long srcLen, long dstLen, IppDataType dataType, IppTopKMode hint, long* bufSize);
        /// <summary>
        /// Prepares the destination value and index arrays before the first ippsTopK call, so that
        /// the chunked calls start from an empty result.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsTopKInit_32f(float* pDstValue, long* pDstIndex, long dstLen);
        /// <summary>
        /// Sets length bytes to zero.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsZero_8u(byte* pDst, int length);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsZero_16s(short* pDst, int length);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsZero_32f(float* pDst, int length);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsZero_32s(Int32* pDst, int length);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsZero_64f(double* pDst, int length);
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsZero_64s(Int64* pDst, int length);
        /// <summary>
        /// Computes the error function element by element, with 24-bit accuracy for floats.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsErf_32f_A24(float* a, float* r, int n);
        /// <summary>
        /// Double-precision error function with full 53-bit accuracy.
        /// </summary>
        [DllImport(LibName)]
        internal static extern unsafe IppStatus ippsErf_64f_A53(double* a, double* r, int n);
        #endregion
    }
}
