/*
 * Exposes native Intel IPP image functions as typed static overloads that take raw pointers, byte
 * steps and an IppiSize region of interest (ROI). Each overload calls one or more
 * UnsafeNativeMethods entries and passes every returned IppStatus to IppUtils.VerifyIppStatus, in
 * the order the calls run. Filters that need scratch memory first ask IPP for the sizes, allocate
 * with ippsMalloc_8u, initialize a spec, run the filter and then free everything in a finally
 * block. The histogram, LUT, resize, FFT, DFT and morphology-open overloads instead borrow a
 * prepared spec from a handle object: DangerousAddRef holds the handle for the call and
 * DangerousRelease lets it go in finally. Those handles also supply the ROI size, destination
 * size, interpolation, levels flag and work buffer the native call uses, so the images passed in
 * must match the geometry the handle was built for.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using NORVOLOR.Intel.IPP.Native;
using static NORVOLOR.Intel.IPP.Native.UnsafeNativeMethods;

namespace NORVOLOR.Intel.IPP
{
	/// <summary>
	/// Intel's Integrated Performance Primitives - Image Processing
	/// </summary>
	public static class ImageProcessing
	{
		/// <summary>
		/// C# runs a static constructor once, before any member of the class is first used, so
		/// IppUtils.Init has already run when any wrapper below reaches native code.
		/// </summary>
		static ImageProcessing()
		{
			IppUtils.Init();
		}

		//
		// scaling etc.
		//

		public static unsafe void AddC_C1R(UInt16 value, UInt16* pSrcDst, Int32 srcDstStep, IppiSize roiSize, Int32 scaleFactor)
		{
			// Adds value to every 16-bit pixel of the ROI in place, divides the result by 2 to the
			// power scaleFactor and saturates it to 0..65535. For example, pixel 30 with value 10
			// and scaleFactor 1 gives 20, while scaleFactor 0 keeps the plain sum 40. Here and
			// throughout the class a step is the distance in bytes between the starts of two rows,
			// so a 640-pixel row of UInt16 needs a step of at least 1280.
			IppStatus ippStatus = UnsafeNativeMethods.ippiAddC_16u_C1IRSfs(value, pSrcDst, srcDstStep, roiSize, scaleFactor);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		/// <summary>
		/// The float overload takes no scale factor, and each sum is stored as computed.
		/// </summary>
		public static unsafe void AddC_C1R(Single value, Single* pSrcDst, Int32 srcDstStep, IppiSize roiSize)
		{
			IppStatus ippStatus = UnsafeNativeMethods.ippiAddC_32f_C1IR(value, pSrcDst, srcDstStep, roiSize);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		/// <summary>
		/// Adds pSrc into pSrcDst pixel by pixel, with the same scaling and saturation as AddC. The
		/// two images have separate steps, so their row padding may differ.
		/// </summary>
		public static unsafe void Add_C1R(UInt16* pSrc, Int32 srcStep, UInt16* pSrcDst, Int32 srcDstStep, IppiSize roiSize, Int32 scaleFactor)
		{
			IppStatus ippStatus = UnsafeNativeMethods.ippiAdd_16u_C1IRSfs(pSrc, srcStep, pSrcDst, srcDstStep, roiSize, scaleFactor);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		/// <summary>
		/// Pixels here are four 16-bit channels. Only the first three channels are added, and the
		/// fourth (alpha) channel of pSrcDst keeps its old value.
		/// </summary>
		public static unsafe void Add_AC4R(UInt16* pSrc, Int32 srcStep, UInt16* pSrcDst, Int32 srcDstStep, IppiSize roiSize, Int32 scaleFactor)
		{
			IppStatus ippStatus = UnsafeNativeMethods.ippiAdd_16u_AC4IRSfs(pSrc, srcStep, pSrcDst, srcDstStep, roiSize, scaleFactor);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		/// <summary>
		/// Adds all four channels, including the fourth one that Add_AC4R leaves alone.
		/// </summary>
		public static unsafe void Add_C4R(UInt16* pSrc, Int32 srcStep, UInt16* pSrcDst, Int32 srcDstStep, IppiSize roiSize, Int32 scaleFactor)
		{
			IppStatus ippStatus = UnsafeNativeMethods.ippiAdd_16u_C4IRSfs(pSrc, srcStep, pSrcDst, srcDstStep, roiSize, scaleFactor);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		public static unsafe void AddRandGauss_Direct_C1R(UInt16* pSrcDst, Int32 srcDstStep, IppiSize roiSize, UInt16 mean, UInt16 stdev, UInt32* pSeed)
		{
			// Adds Gaussian noise with the given mean and standard deviation to each pixel in
			// place, saturating to the 16-bit range. The native call reads and updates the value
			// at pSeed, so passing the same variable again continues the random sequence instead
			// of repeating it.
			IppStatus ippStatus = UnsafeNativeMethods.ippiAddRandGauss_16u_C1IR(pSrcDst, srcDstStep, roiSize, mean, stdev, pSeed);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		public static unsafe void AddRandGauss_Direct_C1R(Single* pSrcDst, Int32 srcDstStep, IppiSize roiSize, Single mean, Single stdev, UInt32* pSeed)
		{
			// Float version of the noise step. The seed is handled the same way, and results are
			// not clamped to an integer range.
			IppStatus ippStatus = UnsafeNativeMethods.ippiAddRandGauss_32f_C1IR(pSrcDst, srcDstStep, roiSize, mean, stdev, pSeed);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		public static unsafe void Convert_C1R(Byte* pSrc, Int32 srcStep, UInt16* pDst, Int32 dstStep, IppiSize roiSize)
		{
			// Widening from 8 to 16 bits keeps every value unchanged, so 200 stays 200 and no
			// scaling is applied.
			IppStatus ippStatus = UnsafeNativeMethods.ippiConvert_8u16u_C1R(pSrc, srcStep, pDst, dstStep, roiSize);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		public static unsafe void Convert_C1R(Single* pSrc, Int32 srcStep, Byte* pDst, Int32 dstStep, IppiSize roiSize, IppRoundMode roundMode)
		{
			// Rounds each float by roundMode and saturates it to 0..255. For example, -3.7 becomes
			// 0, 300.2 becomes 255, and 12.4 becomes 12 under either nearest or toward-zero
			// rounding.
			IppStatus ippStatus = UnsafeNativeMethods.ippiConvert_32f8u_C1R(pSrc, srcStep, pDst, dstStep, roiSize, roundMode);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		public static unsafe void Convert_C1R(Single* pSrc, Int32 srcStep, UInt16* pDst, Int32 dstStep, IppiSize roiSize, IppRoundMode roundMode)
		{
			// Same rounding rule with saturation to 0..65535, so negative inputs become 0.
			IppStatus ippStatus = UnsafeNativeMethods.ippiConvert_32f16u_C1R(pSrc, srcStep, pDst, dstStep, roiSize, roundMode);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		public static unsafe void Convert_C1R(Single* pSrc, Int32 srcStep, Int16* pDst, Int32 dstStep, IppiSize roiSize, IppRoundMode roundMode)
		{
			// Same rounding rule with saturation to -32768..32767.
			IppStatus ippStatus = UnsafeNativeMethods.ippiConvert_32f16s_C1R(pSrc, srcStep, pDst, dstStep, roiSize, roundMode);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		public static unsafe void Convert_C1R(UInt16* pSrc, Int32 srcStep, Byte* pDst, Int32 dstStep, IppiSize roiSize)
		{
			// Narrowing from 16 to 8 bits saturates and does not rescale: 1000 becomes 255 and 100
			// stays 100. Scale_C1R maps the whole range instead.
			IppStatus ippStatus = UnsafeNativeMethods.ippiConvert_16u8u_C1R(pSrc, srcStep, pDst, dstStep, roiSize);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		public static unsafe void Convert_C1R(UInt16* pSrc, Int32 srcStep, Single* pDst, Int32 dstStep, IppiSize roiSize)
		{
			// Widening to float is exact for every 16-bit value, so the result needs no rounding
			// mode.
			IppStatus ippStatus = UnsafeNativeMethods.ippiConvert_16u32f_C1R(pSrc, srcStep, pDst, dstStep, roiSize);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		public static unsafe void Convert_C1R(Int16* pSrc, Int32 srcStep, Single* pDst, Int32 dstStep, IppiSize roiSize)
		{
			IppStatus ippStatus = UnsafeNativeMethods.ippiConvert_16s32f_C1R(pSrc, srcStep, pDst, dstStep, roiSize);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		public static unsafe void Convert_C4R(byte* pSrc, int srcStep, ushort* pDst, int dstStep, IppiSize roiSize)
		{
			// Converts all four channels, alpha included, from 8 to 16 bits without changing the
			// values.
			IppStatus ippStatus = UnsafeNativeMethods.ippiConvert_8u16u_C4R(pSrc, srcStep, pDst, dstStep, roiSize);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		public static unsafe void Convert_C4R(ushort* pSrc, int srcStep, byte* pDst, int dstStep, IppiSize roiSize)
		{
			// Narrows all four channels with saturation, so any channel above 255 becomes 255.
			IppStatus ippStatus = UnsafeNativeMethods.ippiConvert_16u8u_C4R(pSrc, srcStep, pDst, dstStep, roiSize);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		public static unsafe void Copy_C1C4R(Byte* pSrc, Int32 srcStep, Byte* pDst, Int32 dstStep, IppiSize roiSize)
		{
			// Writes a one-channel byte image into one channel of a four-channel image. pDst
			// points at the chosen channel of the first pixel, so pDst + 1 selects the second
			// channel, and the other three channels are not touched.
			IppStatus ippStatus = UnsafeNativeMethods.ippiCopy_8u_C1C4R(pSrc, srcStep, pDst, dstStep, roiSize);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		public static unsafe void Copy_C3AC4R(UInt16* pSrc, Int32 srcStep, UInt16* pDst, Int32 dstStep, IppiSize roiSize)
		{
			// Expands three-channel 16-bit pixels into the first three channels of four-channel
			// pixels. The fourth destination channel keeps whatever it held before.
			IppStatus ippStatus = UnsafeNativeMethods.ippiCopy_16u_C3AC4R(pSrc, srcStep, pDst, dstStep, roiSize);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		public static unsafe void Copy_AC4C3R(UInt16* pSrc, Int32 srcStep, UInt16* pDst, Int32 dstStep, IppiSize roiSize)
		{
			// Does the reverse of Copy_C3AC4R: it drops the fourth channel, so the destination row
			// holds three values per pixel while the source holds four.
			IppStatus ippStatus = UnsafeNativeMethods.ippiCopy_16u_AC4C3R(pSrc, srcStep, pDst, dstStep, roiSize);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		public static unsafe void Copy_C1R(Byte* pSrc, Int32 srcStep, Byte* pDst, Int32 dstStep, IppiSize roiSize)
		{
			// The ROI width counts pixels and the steps count bytes. For Byte images the two
			// numbers match only when rows have no padding.
			IppStatus ippStatus = UnsafeNativeMethods.ippiCopy_8u_C1R(pSrc, srcStep, pDst, dstStep, roiSize);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		public static unsafe void Copy_C1R(Int16* pSrc, Int32 srcStep, Int16* pDst, Int32 dstStep, IppiSize roiSize)
		{
			IppStatus ippStatus = UnsafeNativeMethods.ippiCopy_16s_C1R(pSrc, srcStep, pDst, dstStep, roiSize);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		public static unsafe void Copy_C1R(UInt16* pSrc, Int32 srcStep, UInt16* pDst, Int32 dstStep, IppiSize roiSize)
		{
			IppStatus ippStatus = UnsafeNativeMethods.ippiCopy_16u_C1R(pSrc, srcStep, pDst, dstStep, roiSize);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		public static unsafe void Copy_C1R(Single* pSrc, Int32 srcStep, Single* pDst, Int32 dstStep, IppiSize roiSize)
		{
			// For Single pixels a 100-pixel ROI row needs a step of at least 400 bytes on both
			// sides.
			IppStatus ippStatus = UnsafeNativeMethods.ippiCopy_32f_C1R(pSrc, srcStep, pDst, dstStep, roiSize);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		public static unsafe void Copy_C3CR(Single* pSrc, Int32 srcStep, Single* pDst, Int32 dstStep, IppiSize roiSize)
		{
			// Copies a single channel of a three-channel float image into the same channel of
			// another three-channel image. Both pointers must point at that channel in the first
			// pixel.
			IppStatus ippStatus = UnsafeNativeMethods.ippiCopy_32f_C3CR(pSrc, srcStep, pDst, dstStep, roiSize);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		public static unsafe void Copy_C4CR(Byte* pSrc, Int32 srcStep, Byte* pDst, Int32 dstStep, IppiSize roiSize)
		{
			// Like Copy_C3CR, for four-channel byte images. Pointer offsets 0 to 3 choose the
			// channel.
			IppStatus ippStatus = UnsafeNativeMethods.ippiCopy_8u_C4CR(pSrc, srcStep, pDst, dstStep, roiSize);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		public static unsafe void Copy_C4CR(UInt16* pSrc, Int32 srcStep, UInt16* pDst, Int32 dstStep, IppiSize roiSize)
		{
			IppStatus ippStatus = UnsafeNativeMethods.ippiCopy_16u_C4CR(pSrc, srcStep, pDst, dstStep, roiSize);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		public static unsafe void Copy_AC4R(Byte* pSrc, Int32 srcStep, Byte* pDst, Int32 dstStep, IppiSize roiSize)
		{
			// Copies the first three channels of each four-channel pixel and leaves the
			// destination's fourth channel as it was.
			IppStatus ippStatus = UnsafeNativeMethods.ippiCopy_8u_AC4R(pSrc, srcStep, pDst, dstStep, roiSize);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		public static unsafe void Copy_AC4R(UInt16* pSrc, Int32 srcStep, UInt16* pDst, Int32 dstStep, IppiSize roiSize)
		{
			IppStatus ippStatus = UnsafeNativeMethods.ippiCopy_16u_AC4R(pSrc, srcStep, pDst, dstStep, roiSize);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		public static unsafe void Copy_C4R(Byte* pSrc, Int32 srcStep, Byte* pDst, Int32 dstStep, IppiSize roiSize)
		{
			// Copies all four channels of each pixel.
			IppStatus ippStatus = UnsafeNativeMethods.ippiCopy_8u_C4R(pSrc, srcStep, pDst, dstStep, roiSize);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		public static unsafe void Copy_C1MR(Byte* pSrc, Int32 srcStep, Byte* pDst, Int32 dstStep, IppiSize roiSize,
			Byte* pMask, Int32 maskStep)
		{
			// Copies only the pixels whose mask byte is non-zero; pixels under a zero mask byte
			// keep their destination values. The mask has its own step because it is always one
			// byte per pixel, while the images may use wider pixels.
			IppStatus ippStatus = UnsafeNativeMethods.ippiCopy_8u_C1MR(pSrc, srcStep, pDst, dstStep, roiSize, pMask, maskStep);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		public static unsafe void Copy_C1MR(UInt16* pSrc, Int32 srcStep, UInt16* pDst, Int32 dstStep, IppiSize roiSize,
			Byte* pMask, Int32 maskStep)
		{
			// Same mask rule for UInt16 pixels. The mask step is still counted in bytes of the
			// byte mask, not of the image.
			IppStatus ippStatus = UnsafeNativeMethods.ippiCopy_16u_C1MR(pSrc, srcStep, pDst, dstStep, roiSize, pMask, maskStep);
			IppUtils.VerifyIppStatus(ippStatus);
		}

        public static unsafe void Copy_C1MR(Int16* pSrc, Int32 srcStep, Int16* pDst, Int32 dstStep, IppiSize roiSize,
            Byte* pMask, Int32 maskStep)
        {
            // Signed 16-bit version of the masked copy.
            IppStatus ippStatus = UnsafeNativeMethods.ippiCopy_16s_C1MR(pSrc, srcStep, pDst, dstStep, roiSize, pMask, maskStep);
            IppUtils.VerifyIppStatus(ippStatus);
        }

        public static unsafe void Copy_C1MR(Int32* pSrc, Int32 srcStep, Int32* pDst, Int32 dstStep, IppiSize roiSize,
            Byte* pMask, Int32 maskStep)
        {
            // Int32 version of the masked copy. Each image row takes four bytes per pixel while
            // the mask row takes one.
            IppStatus ippStatus = UnsafeNativeMethods.ippiCopy_32s_C1MR(pSrc, srcStep, pDst, dstStep, roiSize, pMask, maskStep);
            IppUtils.VerifyIppStatus(ippStatus);
        }

        public static unsafe void Copy_C1MR(Single* pSrc, Int32 srcStep, Single* pDst, Int32 dstStep, IppiSize roiSize,
			Byte* pMask, Int32 maskStep)
		{
			// Float version of the masked copy.
			IppStatus ippStatus = UnsafeNativeMethods.ippiCopy_32f_C1MR(pSrc, srcStep, pDst, dstStep, roiSize, pMask, maskStep);
			IppUtils.VerifyIppStatus(ippStatus);
		}

        public static unsafe void CopyReplicateBorder_C1R(UInt16* pSrc, Int32 srcStep, IppiSize srcRoiSize,
		UInt16* pDst, Int32 dstStep, IppiSize dstRoiSize, Int32 topBorderHeight, Int32 leftBorderWidth)
		{
			// Places the source ROI inside a larger destination and fills the border around it by
			// repeating edge pixels. topBorderHeight rows go above and leftBorderWidth columns to
			// the left, and the bottom and right borders take what remains of dstRoiSize. For
			// example, a 100x80 source with top 2 and left 3 in a 106x84 destination gets 3
			// columns on the right and 2 rows at the bottom.
			IppStatus ippStatus = UnsafeNativeMethods.ippiCopyReplicateBorder_16u_C1R(
				pSrc, srcStep, srcRoiSize, pDst, dstStep, dstRoiSize, topBorderHeight, leftBorderWidth);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		public static unsafe void CopyReplicateBorder_C1R(Int16* pSrc, Int32 srcStep, IppiSize srcRoiSize,
			Int16* pDst, Int32 dstStep, IppiSize dstRoiSize, Int32 topBorderHeight, Int32 leftBorderWidth)
		{
			// Signed 16-bit version, with the same border arithmetic as the UInt16 overload.
			IppStatus ippStatus = UnsafeNativeMethods.ippiCopyReplicateBorder_16s_C1R(
				pSrc, srcStep, srcRoiSize, pDst, dstStep, dstRoiSize, topBorderHeight, leftBorderWidth);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		public static unsafe void CopyReplicateBorder_C1R(Single* pSrc, Int32 srcStep, IppiSize srcRoiSize,
			Single* pDst, Int32 dstStep, IppiSize dstRoiSize, Int32 topBorderHeight, Int32 leftBorderWidth)
		{
			// Float version, with the same border arithmetic.
			IppStatus ippStatus = UnsafeNativeMethods.ippiCopyReplicateBorder_32f_C1R(
				pSrc, srcStep, srcRoiSize, pDst, dstStep, dstRoiSize, topBorderHeight, leftBorderWidth);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		public static unsafe void CopyReplicateBorder_C1R(Byte* pSrc, Int32 srcStep, IppiSize srcRoiSize,
			Byte* pDst, Int32 dstStep, IppiSize dstRoiSize, Int32 topBorderHeight, Int32 leftBorderWidth)
		{
			// Byte version, with the same border arithmetic.
			IppStatus ippStatus = UnsafeNativeMethods.ippiCopyReplicateBorder_8u_C1R(
				pSrc, srcStep, srcRoiSize, pDst, dstStep, dstRoiSize, topBorderHeight, leftBorderWidth);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		public static unsafe void CopyReplicateBorder_C1IR(Single* pSrc, Int32 srcDstStep,
			IppiSize srcRoiSize, IppiSize dstRoiSize, Int32 topBorderHeight, Int32 leftBorderWidth)
		{
			// In-place form: the source ROI already lies inside a buffer large enough for
			// dstRoiSize, and the border is written around it. Because source and destination
			// share that buffer, one step describes both.
			IppStatus ippStatus = UnsafeNativeMethods.ippiCopyReplicateBorder_32f_C1IR(
				pSrc, srcDstStep, srcRoiSize, dstRoiSize, topBorderHeight, leftBorderWidth);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		//
		// histogram
		//
		public static unsafe void Histogram_C1R(Byte* pSrc, Int32 srcStep,
			UInt32* pHist, Single* pLevels, HistogramSpecHandle_8u histSpec)
		{
			// The overloads that take pLevels reject a handle whose LevelsSet is true, and the
			// overloads without pLevels require it to be true. The caller must pick the overload
			// that matches the handle's flag, or an ArgumentException is thrown before native code
			// runs.
			if (histSpec.LevelsSet)
			{
				throw new ArgumentException("Levels already set.", "histSpec");
			}

			// The spec's channel count must match this one-channel native call, and the check runs
			// before the handle is referenced.
			if (histSpec.NumberOfChannels != 1)
			{
				throw new ArgumentException("Wrong number of channels.", "histSpec");
			}

			// mustRealeseSpec starts false, and DangerousAddRef sets it to true only once the
			// reference is actually taken. The finally block therefore releases only a reference
			// that was added, even if DangerousAddRef itself throws.
			bool mustRealeseSpec = false;
			// Marks the following try block as a constrained execution region, so that on runtimes
			// supporting these regions the finally block that releases the handle is prepared in
			// advance.
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				histSpec.DangerousAddRef(ref mustRealeseSpec);
				// The raw spec pointer is read only after the reference is added and used only
				// inside the try block, because it stays valid only while the handle is held.
				IntPtr specIntPtr = histSpec.DangerousGetHandle();
				IppiHistogramSpec* pSpec = (IppiHistogramSpec*)specIntPtr.ToPointer();

				// The native levels call takes an array with one float pointer per channel, so the
				// single pLevels pointer is wrapped in a one-element array. pLevels must hold as
				// many floats as the spec has levels, and pHist one fewer, because each bin lies
				// between two adjacent levels: 257 levels give 256 bins.
				IppStatus ippStatus1 = UnsafeNativeMethods.ippiHistogramGetLevels(pSpec, new Single*[] { pLevels });
				IppUtils.VerifyIppStatus(ippStatus1);

				// Levels are fetched first, so a failed fetch stops the method before pHist is
				// written. The histogram uses the handle's RoiSize and WorkBuffer, not a size
				// passed by the caller.
				IppStatus ippStatus2 = UnsafeNativeMethods.ippiHistogram_8u_C1R(
					pSrc, srcStep, histSpec.RoiSize, pHist, pSpec, histSpec.WorkBuffer);
				IppUtils.VerifyIppStatus(ippStatus2);
			}
			finally
			{
				// Runs whether or not a status check threw, and gives back the reference taken
				// before the native calls.
				if (mustRealeseSpec)
					histSpec.DangerousRelease();
			}
		}

		public static unsafe void Histogram_C1R(Byte* pSrc, Int32 srcStep, UInt32* pHist,
			HistogramSpecHandle_8u histSpec)
		{
			// This overload fills only pHist, so it needs a handle whose levels are already set.
			if (!histSpec.LevelsSet)
			{
				throw new ArgumentException("Levels not set.", "histSpec");
			}

			if (histSpec.NumberOfChannels != 1)
			{
				throw new ArgumentException("Wrong number of channels.", "histSpec");
			}

			bool mustRealeseSpec = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				// Same reference-counting pattern as the overload above. Only the histogram call
				// runs between the add and the release.
				histSpec.DangerousAddRef(ref mustRealeseSpec);
				IntPtr specIntPtr = histSpec.DangerousGetHandle();
				IppiHistogramSpec* pSpec = (IppiHistogramSpec*)specIntPtr.ToPointer();
				IppStatus ippStatus2 = UnsafeNativeMethods.ippiHistogram_8u_C1R(
					pSrc, srcStep, histSpec.RoiSize, pHist, pSpec, histSpec.WorkBuffer);
				IppUtils.VerifyIppStatus(ippStatus2);
			}
			finally
			{
				if (mustRealeseSpec)
					histSpec.DangerousRelease();
			}
		}

		public static unsafe void Histogram_C4R(Byte* pSrc, Int32 srcStep,
			UInt32*[] pHist, Single*[] pLevels, HistogramSpecHandle_8u histSpec)
		{
			// Four-channel version: pHist and pLevels are arrays of four pointers, one per
			// channel, and are passed to the native calls without wrapping.
			if (histSpec.LevelsSet)
			{
				throw new ArgumentException("Levels already set.", "histSpec");
			}

			// The handle must describe four channels to match the C4 native call.
			if (histSpec.NumberOfChannels != 4)
			{
				throw new ArgumentException("Wrong number of channels.", "histSpec");
			}

			bool mustRealeseSpec = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				histSpec.DangerousAddRef(ref mustRealeseSpec);
				IntPtr specIntPtr = histSpec.DangerousGetHandle();
				IppiHistogramSpec* pSpec = (IppiHistogramSpec*)specIntPtr.ToPointer();

				// Fills all four channel level arrays in one call, before the histogram is
				// computed.
				IppStatus ippStatus1 = UnsafeNativeMethods.ippiHistogramGetLevels(pSpec, pLevels);
				IppUtils.VerifyIppStatus(ippStatus1);

				IppStatus ippStatus2 = UnsafeNativeMethods.ippiHistogram_8u_C4R(
					pSrc, srcStep, histSpec.RoiSize, pHist, pSpec, histSpec.WorkBuffer);
				IppUtils.VerifyIppStatus(ippStatus2);
			}
			finally
			{
				if (mustRealeseSpec)
					histSpec.DangerousRelease();
			}
		}

		public static unsafe void Histogram_C4R(Byte* pSrc, Int32 srcStep,
			UInt32*[] pHist, HistogramSpecHandle_8u histSpec)
		{
			// Needs levels already set, like the one-channel overload without pLevels.
			if (!histSpec.LevelsSet)
			{
				throw new ArgumentException("Levels not set.", "histSpec");
			}

			if (histSpec.NumberOfChannels != 4)
			{
				throw new ArgumentException("Wrong number of channels.", "histSpec");
			}

			bool mustRealeseSpec = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				histSpec.DangerousAddRef(ref mustRealeseSpec);
				IntPtr specIntPtr = histSpec.DangerousGetHandle();
				IppiHistogramSpec* pSpec = (IppiHistogramSpec*)specIntPtr.ToPointer();

				// Each of the four pHist pointers receives the bins of its own channel.
				IppStatus ippStatus = UnsafeNativeMethods.ippiHistogram_8u_C4R(
					pSrc, srcStep, histSpec.RoiSize, pHist, pSpec, histSpec.WorkBuffer);
				IppUtils.VerifyIppStatus(ippStatus);
			}
			finally
			{
				if (mustRealeseSpec)
					histSpec.DangerousRelease();
			}
		}

		public static unsafe void Histogram_C1R(Int16* pSrc, Int32 srcStep, UInt32* pHist,
			Single* pLevels, HistogramSpecHandle_16s histSpec)
		{
			// Signed 16-bit version of the fetch-levels-then-count sequence. It has the same
			// LevelsSet and channel checks.
			if (histSpec.LevelsSet)
			{
				throw new ArgumentException("Levels already set.", "histSpec");
			}

			if (histSpec.NumberOfChannels != 1)
			{
				throw new ArgumentException("Wrong number of channels.", "histSpec");
			}

			bool mustRealeseSpec = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				histSpec.DangerousAddRef(ref mustRealeseSpec);
				IntPtr specIntPtr = histSpec.DangerousGetHandle();
				IppiHistogramSpec* pSpec = (IppiHistogramSpec*)specIntPtr.ToPointer();

				// One-element wrapping as in the byte overload, with pLevels sized to the spec's
				// level count.
				IppStatus ippStatus1 = UnsafeNativeMethods.ippiHistogramGetLevels(pSpec, new Single*[] { pLevels });
				IppUtils.VerifyIppStatus(ippStatus1);

				IppStatus ippStatus2 = UnsafeNativeMethods.ippiHistogram_16s_C1R(
					pSrc, srcStep, histSpec.RoiSize, pHist, pSpec, histSpec.WorkBuffer);
				IppUtils.VerifyIppStatus(ippStatus2);
			}
			finally
			{
				if (mustRealeseSpec)
					histSpec.DangerousRelease();
			}
		}

		public static unsafe void Histogram_C1R(Int16* pSrc, Int32 srcStep, UInt32* pHist,
			HistogramSpecHandle_16s histSpec)
		{
			// Signed 16-bit histogram for a handle whose levels are already set.
			if (!histSpec.LevelsSet)
			{
				throw new ArgumentException("Levels not set.", "histSpec");
			}

			if (histSpec.NumberOfChannels != 1)
			{
				throw new ArgumentException("Wrong number of channels.", "histSpec");
			}

			bool mustRealeseSpec = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				histSpec.DangerousAddRef(ref mustRealeseSpec);
				IntPtr specIntPtr = histSpec.DangerousGetHandle();
				IppiHistogramSpec* pSpec = (IppiHistogramSpec*)specIntPtr.ToPointer();

				IppStatus ippStatus = UnsafeNativeMethods.ippiHistogram_16s_C1R(
					pSrc, srcStep, histSpec.RoiSize, pHist, pSpec, histSpec.WorkBuffer);
				IppUtils.VerifyIppStatus(ippStatus);
			}
			finally
			{
				if (mustRealeseSpec)
					histSpec.DangerousRelease();
			}
		}

		public static unsafe void Histogram_C1R(UInt16* pSrc, Int32 srcStep, UInt32* pHist,
			Single* pLevels, HistogramSpecHandle_16u histSpec)
		{
			// UInt16 version of the fetch-levels-then-count sequence.
			if (histSpec.LevelsSet)
			{
				throw new ArgumentException("Levels already set.", "histSpec");
			}

			if (histSpec.NumberOfChannels != 1)
			{
				throw new ArgumentException("Wrong number of channels.", "histSpec");
			}

			bool mustRealeseSpec = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				histSpec.DangerousAddRef(ref mustRealeseSpec);
				IntPtr specIntPtr = histSpec.DangerousGetHandle();
				IppiHistogramSpec* pSpec = (IppiHistogramSpec*)specIntPtr.ToPointer();

				IppStatus ippStatus1 = UnsafeNativeMethods.ippiHistogramGetLevels(pSpec, new Single*[] { pLevels });
				IppUtils.VerifyIppStatus(ippStatus1);

				IppStatus ippStatus2 = UnsafeNativeMethods.ippiHistogram_16u_C1R(
					pSrc, srcStep, histSpec.RoiSize, pHist, pSpec, histSpec.WorkBuffer);
				IppUtils.VerifyIppStatus(ippStatus2);
			}
			finally
			{
				if (mustRealeseSpec)
					histSpec.DangerousRelease();
			}
		}

		public static unsafe void Histogram_C1R(UInt16* pSrc, Int32 srcStep, UInt32* pHist,
			HistogramSpecHandle_16u histSpec)
		{
			// UInt16 histogram for a handle whose levels are already set.
			if (!histSpec.LevelsSet)
			{
				throw new ArgumentException("Levels not set.", "histSpec");
			}

			if (histSpec.NumberOfChannels != 1)
			{
				throw new ArgumentException("Wrong number of channels.", "histSpec");
			}

			bool mustRealeseSpec = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				histSpec.DangerousAddRef(ref mustRealeseSpec);
				IntPtr specIntPtr = histSpec.DangerousGetHandle();
				IppiHistogramSpec* pSpec = (IppiHistogramSpec*)specIntPtr.ToPointer();

				IppStatus ippStatus = UnsafeNativeMethods.ippiHistogram_16u_C1R(
					pSrc, srcStep, histSpec.RoiSize, pHist, pSpec, histSpec.WorkBuffer);
				IppUtils.VerifyIppStatus(ippStatus);
			}
			finally
			{
				if (mustRealeseSpec)
					histSpec.DangerousRelease();
			}
		}

		public static unsafe void Histogram_C1R(Single* pSrc, Int32 srcStep, UInt32* pHist,
			Single* pLevels, HistogramSpecHandle_32f histSpec)
		{
			// Float version of the fetch-levels-then-count sequence. Float pixels are binned
			// between the float levels.
			if (histSpec.LevelsSet)
			{
				throw new ArgumentException("Levels already set.", "histSpec");
			}

			if (histSpec.NumberOfChannels != 1)
			{
				throw new ArgumentException("Wrong number of channels.", "histSpec");
			}

			bool mustRealeseSpec = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				histSpec.DangerousAddRef(ref mustRealeseSpec);
				IntPtr specIntPtr = histSpec.DangerousGetHandle();
				IppiHistogramSpec* pSpec = (IppiHistogramSpec*)specIntPtr.ToPointer();

				IppStatus ippStatus1 = UnsafeNativeMethods.ippiHistogramGetLevels(pSpec, new Single*[] { pLevels });
				IppUtils.VerifyIppStatus(ippStatus1);

				IppStatus ippStatus2 = UnsafeNativeMethods.ippiHistogram_32f_C1R(
					pSrc, srcStep, histSpec.RoiSize, pHist, pSpec, histSpec.WorkBuffer);
				IppUtils.VerifyIppStatus(ippStatus2);
			}
			finally
			{
				if (mustRealeseSpec)
					histSpec.DangerousRelease();
			}
		}

		public static unsafe void Histogram_C1R(Single* pSrc, Int32 srcStep, UInt32* pHist,
			HistogramSpecHandle_32f histSpec)
		{
			// Float histogram for a handle whose levels are already set.
			if (!histSpec.LevelsSet)
			{
				throw new ArgumentException("Levels not set.", "histSpec");
			}

			if (histSpec.NumberOfChannels != 1)
			{
				throw new ArgumentException("Wrong number of channels.", "histSpec");
			}

			bool mustRealeseSpec = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				histSpec.DangerousAddRef(ref mustRealeseSpec);
				IntPtr specIntPtr = histSpec.DangerousGetHandle();
				IppiHistogramSpec* pSpec = (IppiHistogramSpec*)specIntPtr.ToPointer();
				IppStatus ippStatus = UnsafeNativeMethods.ippiHistogram_32f_C1R(
					pSrc, srcStep, histSpec.RoiSize, pHist, pSpec, histSpec.WorkBuffer);
				IppUtils.VerifyIppStatus(ippStatus);
			}
			finally
			{
				if (mustRealeseSpec)
					histSpec.DangerousRelease();
			}
		}

		public static unsafe void LShift_C1R(UInt32 value, UInt16* pSrcDst, Int32 srcDstStep, IppiSize roiSize)
		{
			// Shifts each 16-bit pixel left by value bits in place, so 3 shifted by 4 becomes 48.
			IppStatus ippStatus = UnsafeNativeMethods.ippiLShiftC_16u_C1IR(value, pSrcDst, srcDstStep, roiSize);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		/// <summary>
		/// Remaps every pixel in place through the table held in the spec. The ROI size comes from
		/// lutSpec.Size, so the image at pSrcDst must be at least that large.
		/// </summary>
		public static unsafe void LUT_C1IR(Int16* pSrcDst, Int32 srcDstStep, LUTSpecHandle_16s lutSpec)
		{
			bool mustRealeseSpec = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				// The handle is held for the whole native call, and the finally block releases it
				// only when the add succeeded.
				lutSpec.DangerousAddRef(ref mustRealeseSpec);
				IntPtr specIntPtr = lutSpec.DangerousGetHandle();
				IppiLUT_Spec* pSpec = (IppiLUT_Spec*)specIntPtr.ToPointer();

				// The spec pointer obtained under the held reference is used only inside this try
				// block.
				IppStatus ippStatus = UnsafeNativeMethods.ippiLUT_16s_C1IR(pSrcDst, srcDstStep, lutSpec.Size, pSpec);
				IppUtils.VerifyIppStatus(ippStatus);
			}
			finally
			{
				if (mustRealeseSpec)
					lutSpec.DangerousRelease();
			}
		}

		/// <summary>
		/// UInt16 version of the in-place LUT, with the same handle rules.
		/// </summary>
		public static unsafe void LUT_C1IR(UInt16* pSrcDst, Int32 srcDstStep, LUTSpecHandle_16u lutSpec)
		{
			bool mustRealeseSpec = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				lutSpec.DangerousAddRef(ref mustRealeseSpec);
				IntPtr specIntPtr = lutSpec.DangerousGetHandle();
				IppiLUT_Spec* pSpec = (IppiLUT_Spec*)specIntPtr.ToPointer();

				IppStatus ippStatus = UnsafeNativeMethods.ippiLUT_16u_C1IR(pSrcDst, srcDstStep, lutSpec.Size, pSpec);
				IppUtils.VerifyIppStatus(ippStatus);
			}
			finally
			{
				if (mustRealeseSpec)
					lutSpec.DangerousRelease();
			}
		}

		/// <summary>
		/// Float version of the in-place LUT.
		/// </summary>
		public static unsafe void LUT_C1IR(Single* pSrcDst, Int32 srcDstStep, LUTSpecHandle_32f lutSpec)
		{
			bool mustRealeseSpec = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				lutSpec.DangerousAddRef(ref mustRealeseSpec);
				IntPtr specIntPtr = lutSpec.DangerousGetHandle();
				IppiLUT_Spec* pSpec = (IppiLUT_Spec*)specIntPtr.ToPointer();

				IppStatus ippStatus = UnsafeNativeMethods.ippiLUT_32f_C1IR(pSrcDst, srcDstStep, lutSpec.Size, pSpec);
				IppUtils.VerifyIppStatus(ippStatus);
			}
			finally
			{
				if (mustRealeseSpec)
					lutSpec.DangerousRelease();
			}
		}

		/// <summary>
		/// Byte version of the in-place LUT.
		/// </summary>
		public static unsafe void LUT_C1IR(Byte* pSrcDst, Int32 srcDstStep, LUTSpecHandle_8u lutSpec)
		{
			bool mustRealeseSpec = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				lutSpec.DangerousAddRef(ref mustRealeseSpec);
				IntPtr specIntPtr = lutSpec.DangerousGetHandle();
				IppiLUT_Spec* pSpec = (IppiLUT_Spec*)specIntPtr.ToPointer();

				IppStatus ippStatus = UnsafeNativeMethods.ippiLUT_8u_C1IR(pSrcDst, srcDstStep, lutSpec.Size, pSpec);
				IppUtils.VerifyIppStatus(ippStatus);
			}
			finally
			{
				if (mustRealeseSpec)
					lutSpec.DangerousRelease();
			}
		}

		//
		// modifying colors
		//
		public static unsafe void LUTPalette_C1R(Byte* pSrc, Int32 srcStep, UInt32* pDst, Int32 dstStep,
			IppiSize roiSize, UInt32* pTable, Int32 nBitSize)
		{
			// Each source pixel value is used as an index into pTable, and the entry found is
			// written to the destination. The table needs 2 to the power nBitSize entries, so
			// nBitSize 8 needs 256 UInt32 entries.
			IppStatus ippStatus = UnsafeNativeMethods.ippiLUTPalette_8u32u_C1R(
				pSrc, srcStep, pDst, dstStep, roiSize, pTable, nBitSize);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		public static unsafe void LUTPalette_C1R(UInt16* pSrc, Int32 srcStep, UInt16* pDst, Int32 dstStep,
			IppiSize roiSize, UInt16* pTable, Int32 nBitSize)
		{
			// Same palette lookup with 16-bit entries. nBitSize 12 would need a 4096-entry table.
			IppStatus ippStatus = UnsafeNativeMethods.ippiLUTPalette_16u_C1R(
				pSrc, srcStep, pDst, dstStep, roiSize, pTable, nBitSize);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		public static unsafe void LUTPalette_C1R(UInt16* pSrc, Int32 srcStep, UInt32* pDst, Int32 dstStep,
			IppiSize roiSize, UInt32* pTable, Int32 nBitSize)
		{
			// 16-bit indices with 32-bit table entries, so destination rows take four bytes per
			// pixel.
			IppStatus ippStatus = UnsafeNativeMethods.ippiLUTPalette_16u32u_C1R(
				pSrc, srcStep, pDst, dstStep, roiSize, pTable, nBitSize);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		public static unsafe void LUTPalette_AC4R(Byte* pSrc, Int32 srcStep, Byte* pDst, Int32 dstStep,
			IppiSize roiSize, Byte** ppTable, Int32 nBitSize)
		{
			// ppTable points to one table per colour channel, three in all. The fourth channel of
			// each pixel is left unchanged.
			IppStatus ippStatus = UnsafeNativeMethods.ippiLUTPalette_8u_AC4R(
				pSrc, srcStep, pDst, dstStep, roiSize, ppTable, nBitSize);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		//
		// statistics
		//
		public static unsafe void Mean_C1R(UInt16* pSrc, Int32 srcStep, IppiSize roiSize, Double* pMean)
		{
			// Writes the mean of all ROI pixels to pMean as a double.
			IppStatus ippStatus = UnsafeNativeMethods.ippiMean_16u_C1R(pSrc, srcStep, roiSize, pMean);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		public static unsafe void Mean_C1R(Int16* pSrc, Int32 srcStep, IppiSize roiSize, Double* pMean, IppHintAlgorithm hint)
		{
			// The hint lets IPP choose between speed and accuracy when computing the mean.
			IppStatus ippStatus = UnsafeNativeMethods.ippiMean_16s_C1R(pSrc, srcStep, roiSize, pMean, hint);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		//
		// min/max
		//
		public static unsafe void MinMax_C1R(Byte* pSrc, Int32 srcStep, IppiSize roiSize, Byte* pMin, Byte* pMax)
		{
			// Writes the smallest and largest pixel values of the ROI through pMin and pMax. Both
			// pointers must be valid.
			IppStatus ippStatus = UnsafeNativeMethods.ippiMinMax_8u_C1R(pSrc, srcStep, roiSize, pMin, pMax);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		public static unsafe void MinMax_C1R(UInt16* pSrc, Int32 srcStep, IppiSize roiSize, UInt16* pMin, UInt16* pMax)
		{
			// UInt16 version of MinMax.
			IppStatus ippStatus = UnsafeNativeMethods.ippiMinMax_16u_C1R(pSrc, srcStep, roiSize, pMin, pMax);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		public static unsafe void MinMax_C1R(Int16* pSrc, Int32 srcStep, IppiSize roiSize, Int16* pMin, Int16* pMax)
		{
			// Signed 16-bit version, which can report negative values.
			IppStatus ippStatus = UnsafeNativeMethods.ippiMinMax_16s_C1R(pSrc, srcStep, roiSize, pMin, pMax);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		public static unsafe void MinMax_C1R(Single* pSrc, Int32 srcStep, IppiSize roiSize, Single* pMin, Single* pMax)
		{
			// Float version of MinMax.
			IppStatus ippStatus = UnsafeNativeMethods.ippiMinMax_32f_C1R(pSrc, srcStep, roiSize, pMin, pMax);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		public static unsafe void MinMaxIndx_C1R(Single* pSrc, Int32 srcStep, IppiSize roiSize, Single* pMin, Single* pMax,
			out IppiPoint ptMinIndex, out IppiPoint ptMaxIndex)
		{
			// Locals are needed because C# cannot take the address of an out parameter. The
			// results are copied into the out parameters after the status check.
			IppiPoint minIndex, maxIndex;
			IppStatus ippStatus = UnsafeNativeMethods.ippiMinMaxIndx_32f_C1R(pSrc, srcStep, roiSize, pMin, pMax, &minIndex, &maxIndex);
			IppUtils.VerifyIppStatus(ippStatus);
			ptMinIndex = minIndex;
			ptMaxIndex = maxIndex;
		}

		public static unsafe void MaxIndx_C1R(Single* pSrc, Int32 srcStep, IppiSize roiSize, Single* pMax, Int32* pIndexX, Int32* pIndexY)
		{
			// Writes the maximum value and its column and row to three separate pointers.
			IppStatus ippStatus = UnsafeNativeMethods.ippiMaxIndx_32f_C1R(pSrc, srcStep, roiSize, pMax, pIndexX, pIndexY);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		//
		// geometric transformations
		//
		public static unsafe void Mirror_C1IR(Single* pSrcDst, Int32 srcDstStep, IppiSize roiSize, IppiAxis flip)
		{
			// ippiMirror does not support all values in the enum.
			switch(flip)
			{
			case IppiAxis.Rotated45Deg:
			case IppiAxis.Rotated135Deg:
				throw new ArgumentException("Value of IppiAxis is not supported.", "flip");
			}
			// Axis values other than the two rejected above are passed on to the native call.
			IppStatus ippStatus = UnsafeNativeMethods.ippiMirror_32f_C1IR(pSrcDst, srcDstStep, roiSize, flip);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		public static unsafe void Mirror_C1R(Single* pSrc, Int32 srcStep, Single* pDst, Int32 dstStep,
			IppiSize roiSize, IppiAxis flip)
		{
			IppStatus ippStatus = UnsafeNativeMethods.ippiMirror_32f_C1R(pSrc, srcStep, pDst, dstStep, roiSize, flip);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		public static unsafe void Mul(Single* pSrc, Int32 srcStep, Single* pSrcDst, Int32 srcDstStep, IppiSize roiSize)
		{
			// Multiplies pSrcDst by pSrc element by element in place.
			IppStatus ippStatus = UnsafeNativeMethods.ippiMul_32f_C1IR(pSrc, srcStep, pSrcDst, srcDstStep, roiSize);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		public static unsafe void MulC(Single value, Single* pSrcDst, Int32 srcDstStep, IppiSize roiSize)
		{
			// Multiplies every float pixel by value in place.
			IppStatus ippStatus = UnsafeNativeMethods.ippiMulC_32f_C1IR(value, pSrcDst, srcDstStep, roiSize);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		public static unsafe void Mul_C4R(UInt16* pSrc, Int32 srcStep, UInt16* pSrcDst, Int32 srcDstStep, IppiSize roiSize, Int32 scaleFactor)
		{
			// Each product is divided by 2 to the power scaleFactor and saturated. For example,
			// 300 times 300 is 90000: scaleFactor 2 gives 22500, while scaleFactor 0 gives 65535.
			IppStatus ippStatus = UnsafeNativeMethods.ippiMul_16u_C4IRSfs(pSrc, srcStep, pSrcDst, srcDstStep, roiSize, scaleFactor);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		public static unsafe void MulC_AC4R(UInt16* pValues, UInt16* pSrcDst, Int32 srcDstStep, IppiSize roiSize, Int32 scaleFactor)
		{
			// pValues holds three constants, one per colour channel. The fourth channel is left
			// unchanged, with the same scaling as above.
			IppStatus ippStatus = UnsafeNativeMethods.ippiMulC_16u_AC4IRSfs(pValues, pSrcDst, srcDstStep, roiSize, scaleFactor);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		public static unsafe void Divide(Single* pSrc, Int32 srcStep, Single* pSrcDst, Int32 srcDstStep, IppiSize roiSize)
		{
			// Computes pSrcDst divided by pSrc, so pSrc is the divisor: pSrcDst 6 and pSrc 3 give
			// 2.
			IppStatus ippStatus = UnsafeNativeMethods.ippiDiv_32f_C1IR(pSrc, srcStep, pSrcDst, srcDstStep, roiSize);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		//
		// change lens distortion
		//
		public static unsafe void Remap_C1R(Single* pSrc, IppiSize srcSize, Int32 srcStep, IppiRect srcRoi,
			Single* pxMap, Int32 xMapStep, Single* pyMap, Int32 yMapStep, Single* pDst, Int32 dstStep,
			IppiSize dstRoiSize, IppiInterpolationTypes interpolation)
		{
			// The enum is cast to Int32 for the native call, so None is refused here instead of
			// being passed on as a number.
			if(interpolation == IppiInterpolationTypes.None)
			{
				throw new ArgumentException("Value of IppiInterpolationTypes not initialised.", "interpolation");
			}
			// For each destination pixel, pxMap and pyMap give the source coordinates to sample.
			// srcRoi limits which source pixels may be read, and srcSize is the full image.
			IppStatus ippStatus = UnsafeNativeMethods.ippiRemap_32f_C1R(pSrc, srcSize, srcStep, srcRoi,
				pxMap, xMapStep, pyMap, yMapStep, pDst, dstStep, dstRoiSize, (Int32)interpolation);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		public static unsafe void Remap_C1R(Int16* pSrc, IppiSize srcSize, Int32 srcStep, IppiRect srcRoi,
			Single* pxMap, Int32 xMapStep, Single* pyMap, Int32 yMapStep, Int16* pDst, Int32 dstStep,
			IppiSize dstRoiSize, IppiInterpolationTypes interpolation)
		{
			// Same interpolation check for the signed 16-bit overload.
			if(interpolation == IppiInterpolationTypes.None)
			{
				throw new ArgumentException("Value of IppiInterpolationTypes not initialised.", "interpolation");
			}
			// The maps stay float even though the pixels are 16-bit, so sub-pixel positions are
			// kept.
			IppStatus ippStatus = UnsafeNativeMethods.ippiRemap_16s_C1R(pSrc, srcSize, srcStep, srcRoi,
				pxMap, xMapStep, pyMap, yMapStep, pDst, dstStep, dstRoiSize, (Int32)interpolation);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		public static unsafe void Resize_C1R(Byte* pSrc, Int32 srcStep, Byte* pDst, Int32 dstStep,
			ResizeSpecHandle_8u resizeSpec)
		{
			// The handle must describe one channel, or an error is thrown before any reference is
			// taken.
			if (resizeSpec.NumberOfChannels != 1)
				throw new ArgumentException("Wrong number of channels.", "resizeSpec");

			bool mustRealeseSpec = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				resizeSpec.DangerousAddRef(ref mustRealeseSpec);
				IntPtr specIntPtr = resizeSpec.DangerousGetHandle();
				// Every resize overload casts the handle to IppiResizeSpec_32f, whatever the pixel
				// type, because that is the spec type the native resize calls take.
				IppiResizeSpec_32f* pSpec = (IppiResizeSpec_32f*)specIntPtr.ToPointer();

				// The interpolation stored in the handle chooses the native function. It must be
				// the one the spec was initialized for.
				switch (resizeSpec.Interpolation)
				{
				case IppiInterpolationTypes.NearestNeighbor:
					// The destination offset is fixed at (0, 0), so each call fills the whole
					// DstSize region from its top-left pixel.
					IppStatus ippStatusNN = UnsafeNativeMethods.ippiResizeNearest_8u_C1R(pSrc, srcStep, pDst, dstStep,
						new IppiPoint(0, 0), resizeSpec.DstSize, pSpec, resizeSpec.WorkBuffer);
					IppUtils.VerifyIppStatus(ippStatusNN);
					break;
				case IppiInterpolationTypes.Linear:
					// Linear resize uses the replicated border, which needs no border value, so
					// null is passed.
					IppStatus ippStatusLin = UnsafeNativeMethods.ippiResizeLinear_8u_C1R(pSrc, srcStep, pDst, dstStep,
						new IppiPoint(0, 0), resizeSpec.DstSize, IppiBorderType.Replicated, null, pSpec, resizeSpec.WorkBuffer);
					IppUtils.VerifyIppStatus(ippStatusLin);
					break;
				case IppiInterpolationTypes.SuperSampling:
					IppStatus ippStatusSS = UnsafeNativeMethods.ippiResizeSuper_8u_C1R(pSrc, srcStep, pDst, dstStep,
						new IppiPoint(0, 0), resizeSpec.DstSize, pSpec, resizeSpec.WorkBuffer);
					IppUtils.VerifyIppStatus(ippStatusSS);
					break;
				default:
					// An unsupported interpolation throws inside the try block, so the finally
					// block still releases the handle.
					throw new ArgumentException("Interpolation type not implemented.", "resizeSpec");
				}
			}
			finally
			{
				if (mustRealeseSpec)
					resizeSpec.DangerousRelease();
			}
		}

		public static unsafe void Resize_C1R(Int16* pSrc, Int32 srcStep, Int16* pDst, Int32 dstStep,
			ResizeSpecHandle_16s resizeSpec)
		{
			// One-channel check for signed 16-bit resizing.
			if (resizeSpec.NumberOfChannels != 1)
				throw new ArgumentException("Wrong number of channels.", "resizeSpec");

			bool mustRealeseSpec = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				resizeSpec.DangerousAddRef(ref mustRealeseSpec);
				IntPtr specIntPtr = resizeSpec.DangerousGetHandle();
				IppiResizeSpec_32f* pSpec = (IppiResizeSpec_32f*)specIntPtr.ToPointer();

				// Same interpolation dispatch and fixed (0, 0) offset as the byte overload.
				switch (resizeSpec.Interpolation)
				{
				case IppiInterpolationTypes.NearestNeighbor:
					IppStatus ippStatusNN = UnsafeNativeMethods.ippiResizeNearest_16s_C1R(pSrc, srcStep, pDst, dstStep,
						new IppiPoint(0, 0), resizeSpec.DstSize, pSpec, resizeSpec.WorkBuffer);
					IppUtils.VerifyIppStatus(ippStatusNN);
					break;
				case IppiInterpolationTypes.Linear:
					IppStatus ippStatusLin = UnsafeNativeMethods.ippiResizeLinear_16s_C1R(pSrc, srcStep, pDst, dstStep,
						new IppiPoint(0, 0), resizeSpec.DstSize, IppiBorderType.Replicated, null, pSpec, resizeSpec.WorkBuffer);
					IppUtils.VerifyIppStatus(ippStatusLin);
					break;
				case IppiInterpolationTypes.SuperSampling:
					IppStatus ippStatusSS = UnsafeNativeMethods.ippiResizeSuper_16s_C1R(pSrc, srcStep, pDst, dstStep,
						new IppiPoint(0, 0), resizeSpec.DstSize, pSpec, resizeSpec.WorkBuffer);
					IppUtils.VerifyIppStatus(ippStatusSS);
					break;
				default:
					throw new ArgumentException("Interpolation type not implemented.", "resizeSpec");
				}
			}
			finally
			{
				if (mustRealeseSpec)
					resizeSpec.DangerousRelease();
			}
		}

		public static unsafe void Resize_C1R(UInt16* pSrc, Int32 srcStep, UInt16* pDst, Int32 dstStep,
			ResizeSpecHandle_16u resizeSpec)
		{
			// One-channel check for UInt16 resizing.
			if (resizeSpec.NumberOfChannels != 1)
				throw new ArgumentException("Wrong number of channels.", "resizeSpec");

			bool mustRealeseSpec = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				resizeSpec.DangerousAddRef(ref mustRealeseSpec);
				IntPtr specIntPtr = resizeSpec.DangerousGetHandle();
				IppiResizeSpec_32f* pSpec = (IppiResizeSpec_32f*)specIntPtr.ToPointer();

				// Same interpolation dispatch and fixed (0, 0) offset as the byte overload.
				switch (resizeSpec.Interpolation)
				{
				case IppiInterpolationTypes.NearestNeighbor:
					IppStatus ippStatusNN = UnsafeNativeMethods.ippiResizeNearest_16u_C1R(pSrc, srcStep, pDst, dstStep,
						new IppiPoint(0, 0), resizeSpec.DstSize, pSpec, resizeSpec.WorkBuffer);
					IppUtils.VerifyIppStatus(ippStatusNN);
					break;
				case IppiInterpolationTypes.Linear:
					IppStatus ippStatusLin = UnsafeNativeMethods.ippiResizeLinear_16u_C1R(pSrc, srcStep, pDst, dstStep,
						new IppiPoint(0, 0), resizeSpec.DstSize, IppiBorderType.Replicated, null, pSpec, resizeSpec.WorkBuffer);
					IppUtils.VerifyIppStatus(ippStatusLin);
					break;
				case IppiInterpolationTypes.SuperSampling:
					IppStatus ippStatusSS = UnsafeNativeMethods.ippiResizeSuper_16u_C1R(pSrc, srcStep, pDst, dstStep,
						new IppiPoint(0, 0), resizeSpec.DstSize, pSpec, resizeSpec.WorkBuffer);
					IppUtils.VerifyIppStatus(ippStatusSS);
					break;
				default:
					throw new ArgumentException("Interpolation type not implemented.", "resizeSpec");
				}
			}
			finally
			{
				if (mustRealeseSpec)
					resizeSpec.DangerousRelease();
			}
		}

		public static unsafe void Resize_C1R(Single* pSrc, Int32 srcStep, Single* pDst, Int32 dstStep,
			ResizeSpecHandle_32f resizeSpec)
		{
			// One-channel check for float resizing.
			if (resizeSpec.NumberOfChannels != 1)
				throw new ArgumentException("Wrong number of channels.", "resizeSpec");

			bool mustRealeseSpec = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				resizeSpec.DangerousAddRef(ref mustRealeseSpec);
				IntPtr specIntPtr = resizeSpec.DangerousGetHandle();
				IppiResizeSpec_32f* pSpec = (IppiResizeSpec_32f*)specIntPtr.ToPointer();

				// Same interpolation dispatch and fixed (0, 0) offset as the byte overload.
				switch (resizeSpec.Interpolation)
				{
				case IppiInterpolationTypes.NearestNeighbor:
					IppStatus ippStatusNN = UnsafeNativeMethods.ippiResizeNearest_32f_C1R(pSrc, srcStep, pDst, dstStep,
						new IppiPoint(0, 0), resizeSpec.DstSize, pSpec, resizeSpec.WorkBuffer);
					IppUtils.VerifyIppStatus(ippStatusNN);
					break;
				case IppiInterpolationTypes.Linear:
					IppStatus ippStatusLin = UnsafeNativeMethods.ippiResizeLinear_32f_C1R(pSrc, srcStep, pDst, dstStep,
						new IppiPoint(0, 0), resizeSpec.DstSize, IppiBorderType.Replicated, null, pSpec, resizeSpec.WorkBuffer);
					IppUtils.VerifyIppStatus(ippStatusLin);
					break;
				case IppiInterpolationTypes.SuperSampling:
					IppStatus ippStatusSS = UnsafeNativeMethods.ippiResizeSuper_32f_C1R(pSrc, srcStep, pDst, dstStep,
						new IppiPoint(0, 0), resizeSpec.DstSize, pSpec, resizeSpec.WorkBuffer);
					IppUtils.VerifyIppStatus(ippStatusSS);
					break;
				default:
					throw new ArgumentException("Interpolation type not implemented.", "resizeSpec");
				}
			}
			finally
			{
				if (mustRealeseSpec)
					resizeSpec.DangerousRelease();
			}
		}

		public static unsafe void Resize_C4R(Byte* pSrc, Int32 srcStep, Byte* pDst, Int32 dstStep,
			ResizeSpecHandle_8u resizeSpec)
		{
			// Four-channel byte resize: the handle must have been built for four channels.
			if (resizeSpec.NumberOfChannels != 4)
				throw new ArgumentException("Wrong number of channels.", "resizeSpec");

			bool mustRealeseSpec = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				resizeSpec.DangerousAddRef(ref mustRealeseSpec);
				IntPtr specIntPtr = resizeSpec.DangerousGetHandle();
				IppiResizeSpec_32f* pSpec = (IppiResizeSpec_32f*)specIntPtr.ToPointer();

				// All four channels are resized together with the same interpolation.
				switch (resizeSpec.Interpolation)
				{
				case IppiInterpolationTypes.NearestNeighbor:
					IppStatus ippStatusNN = UnsafeNativeMethods.ippiResizeNearest_8u_C4R(pSrc, srcStep, pDst, dstStep,
						new IppiPoint(0, 0), resizeSpec.DstSize, pSpec, resizeSpec.WorkBuffer);
					IppUtils.VerifyIppStatus(ippStatusNN);
					break;
				case IppiInterpolationTypes.Linear:
					IppStatus ippStatusLin = UnsafeNativeMethods.ippiResizeLinear_8u_C4R(pSrc, srcStep, pDst, dstStep,
						new IppiPoint(0, 0), resizeSpec.DstSize, IppiBorderType.Replicated, null, pSpec, resizeSpec.WorkBuffer);
					IppUtils.VerifyIppStatus(ippStatusLin);
					break;
				case IppiInterpolationTypes.SuperSampling:
					IppStatus ippStatusSS = UnsafeNativeMethods.ippiResizeSuper_8u_C4R(pSrc, srcStep, pDst, dstStep,
						new IppiPoint(0, 0), resizeSpec.DstSize, pSpec, resizeSpec.WorkBuffer);
					IppUtils.VerifyIppStatus(ippStatusSS);
					break;
				default:
					throw new ArgumentException("Interpolation type not implemented.", "resizeSpec");
				}
			}
			finally
			{
				if (mustRealeseSpec)
					resizeSpec.DangerousRelease();
			}
		}

		public static unsafe void Resize_C4R(UInt16* pSrc, Int32 srcStep, UInt16* pDst, Int32 dstStep,
			ResizeSpecHandle_16u resizeSpec)
		{
			// Four-channel UInt16 resize, with the same channel check and dispatch.
			if (resizeSpec.NumberOfChannels != 4)
				throw new ArgumentException("Wrong number of channels.", "resizeSpec");

			bool mustRealeseSpec = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				resizeSpec.DangerousAddRef(ref mustRealeseSpec);
				IntPtr specIntPtr = resizeSpec.DangerousGetHandle();
				IppiResizeSpec_32f* pSpec = (IppiResizeSpec_32f*)specIntPtr.ToPointer();

				switch (resizeSpec.Interpolation)
				{
				case IppiInterpolationTypes.NearestNeighbor:
					IppStatus ippStatusNN = UnsafeNativeMethods.ippiResizeNearest_16u_C4R(pSrc, srcStep, pDst, dstStep,
						new IppiPoint(0, 0), resizeSpec.DstSize, pSpec, resizeSpec.WorkBuffer);
					IppUtils.VerifyIppStatus(ippStatusNN);
					break;
				case IppiInterpolationTypes.Linear:
					IppStatus ippStatusLin = UnsafeNativeMethods.ippiResizeLinear_16u_C4R(pSrc, srcStep, pDst, dstStep,
						new IppiPoint(0, 0), resizeSpec.DstSize, IppiBorderType.Replicated, null, pSpec, resizeSpec.WorkBuffer);
					IppUtils.VerifyIppStatus(ippStatusLin);
					break;
				case IppiInterpolationTypes.SuperSampling:
					IppStatus ippStatusSS = UnsafeNativeMethods.ippiResizeSuper_16u_C4R(pSrc, srcStep, pDst, dstStep,
						new IppiPoint(0, 0), resizeSpec.DstSize, pSpec, resizeSpec.WorkBuffer);
					IppUtils.VerifyIppStatus(ippStatusSS);
					break;
				default:
					throw new ArgumentException("Interpolation type not implemented.", "resizeSpec");
				}
			}
			finally
			{
				if (mustRealeseSpec)
					resizeSpec.DangerousRelease();
			}
		}

		//
		// initialize
		//

		/// <summary>
		/// Set pixel values to a constant value.
		/// </summary>
		/// <param name="value">Value to set.</param>
		/// <param name="pDst">Pointer to the destination image.</param>
		/// <param name="dstStep">Distance, in bytes, between the starting points of consecutive lines in the 
		/// destination image.
		/// </param>
		/// <param name="roiSize">Size of the ROI.</param>
		public static unsafe void Set_C1R(Byte value, Byte* pDst, Int32 dstStep, IppiSize roiSize)
		{
			// Fills the whole ROI with value. The step allows the ROI to lie inside a wider
			// buffer.
			IppStatus ippStatus = UnsafeNativeMethods.ippiSet_8u_C1R(value, pDst, dstStep, roiSize);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		//
		// initialize
		//
		public static unsafe void Set_C1MR(Single value, Single* pDst, Int32 dstStep, IppiSize roiSize,
			Byte* pMask, Int32 maskStep)
		{
			// Only pixels whose mask byte is non-zero receive value; the others keep their
			// contents.
			IppStatus ippStatus = UnsafeNativeMethods.ippiSet_32f_C1MR(value, pDst, dstStep, roiSize, pMask, maskStep);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		//
		// scaling etc.
		//
		public static unsafe void Scale_C1R(Int32* pSrc, Int32 srcStep, Byte* pDst, Int32 dstStep, IppiSize roiSize,
			IppHintAlgorithm hint)
		{
			// Maps the full Int32 range linearly onto 0..255 rather than saturating, so small
			// values near 0 land near the middle of the byte range. The hint picks speed or
			// accuracy.
			IppStatus ippStatus = UnsafeNativeMethods.ippiScale_32s8u_C1R(pSrc, srcStep, pDst, dstStep, roiSize, hint);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		public static unsafe void Scale_C1R(UInt16* pSrc, Int32 srcStep, Byte* pDst, Int32 dstStep, IppiSize roiSize,
			IppHintAlgorithm hint)
		{
			// Maps 0..65535 onto 0..255: 0 stays 0, 65535 becomes 255 and 32768 lands near 128.
			IppStatus ippStatus = UnsafeNativeMethods.ippiScale_16u8u_C1R(pSrc, srcStep, pDst, dstStep, roiSize, hint);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		public static unsafe void ScaleC_C1R(Single* pSrc, Int32 srcStep, Double mVal, Double aVal,
			Int16* pDst, Int32 dstStep, IppiSize roiSize, IppHintAlgorithm hint)
		{
			// Computes src times mVal plus aVal, then rounds and saturates to Int16. For example,
			// 1.5 with mVal 1000 and aVal 0 gives 1500.
			IppStatus ippStatus = UnsafeNativeMethods.ippiScaleC_32f16s_C1R(pSrc, srcStep, mVal, aVal, pDst, dstStep, roiSize, hint);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		public static unsafe void ScaleC_C1R(Int16* pSrc, Int32 srcStep, Double mVal, Double aVal,
			Single* pDst, Int32 dstStep, IppiSize roiSize, IppHintAlgorithm hint)
		{
			// Same linear formula into float, so no saturation is needed.
			IppStatus ippStatus = UnsafeNativeMethods.ippiScaleC_16s32f_C1R(pSrc, srcStep, mVal, aVal, pDst, dstStep, roiSize, hint);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		public static unsafe void ScaleC_C1R(Single* pSrc, Int32 srcStep, Double mVal, Double aVal,
			Byte* pDst, Int32 dstStep, IppiSize roiSize, IppHintAlgorithm hint)
		{
			// For example, 0.2 with mVal 255 and aVal 0 gives 51, and results outside 0..255 are
			// clamped.
			IppStatus ippStatus = UnsafeNativeMethods.ippiScaleC_32f8u_C1R(pSrc, srcStep, mVal, aVal, pDst, dstStep, roiSize, hint);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		public static unsafe void SubC_C1R(UInt16 value, UInt16* pSrcDst, Int32 srcDstStep, IppiSize roiSize, Int32 scaleFactor)
		{
			// Subtracts value from each pixel, scales and saturates at 0, so 5 minus 10 gives 0.
			IppStatus ippStatus = UnsafeNativeMethods.ippiSubC_16u_C1IRSfs(value, pSrcDst, srcDstStep, roiSize, scaleFactor);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		public static unsafe void Sub_C1R(UInt16* pSrc, Int32 srcStep, UInt16* pSrcDst, Int32 srcDstStep, IppiSize roiSize, Int32 scaleFactor)
		{
			// Computes pSrcDst minus pSrc in place: 50 minus 20 gives 30, while 20 minus 50
			// saturates to 0.
			IppStatus ippStatus = UnsafeNativeMethods.ippiSub_16u_C1IRSfs(pSrc, srcStep, pSrcDst, srcDstStep, roiSize, scaleFactor);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		public static unsafe void Sub(Single* pSrc1, Int32 src1Step, Single* pSrc2, Int32 src2Step,
			Single* pDst, Int32 dstStep, IppiSize roiSize)
		{
			// The result is pSrc2 minus pSrc1, the second image minus the first: pixels 5 and 8
			// give 3.
			IppStatus ippStatus = UnsafeNativeMethods.ippiSub_32f_C1R(pSrc1, src1Step, pSrc2, src2Step, pDst, dstStep, roiSize);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		public static unsafe void SubC_C1R(Int16 value, Int16* pSrcDst, Int32 srcDstStep, IppiSize roiSize, Int32 scaleFactor)
		{
			// Signed version: results below -32768 saturate there.
			IppStatus ippStatus = UnsafeNativeMethods.ippiSubC_16s_C1IRSfs(value, pSrcDst, srcDstStep, roiSize, scaleFactor);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		public static unsafe void Sub_C1R(Int16* pSrc, Int32 srcStep, Int16* pSrcDst, Int32 srcDstStep, IppiSize roiSize, Int32 scaleFactor)
		{
			// Computes pSrcDst minus pSrc in place with signed saturation.
			IppStatus ippStatus = UnsafeNativeMethods.ippiSub_16s_C1IRSfs(pSrc, srcStep, pSrcDst, srcDstStep, roiSize, scaleFactor);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		public static unsafe Double Sum_C1R(Byte* pSrc, Int32 srcStep, IppiSize roiSize)
		{
			// The sum starts at 0.0 and the native call writes it through its address. A double
			// holds totals larger than any pixel type.
			Double sum = 0.0;
			IppStatus ippStatus = UnsafeNativeMethods.ippiSum_8u_C1R(pSrc, srcStep, roiSize, &sum);
			IppUtils.VerifyIppStatus(ippStatus);
			return sum;
		}

		public static unsafe Double Sum_C1R(UInt16* pSrc, Int32 srcStep, IppiSize roiSize)
		{
			Double sum = 0.0;
			IppStatus ippStatus = UnsafeNativeMethods.ippiSum_16u_C1R(pSrc, srcStep, roiSize, &sum);
			IppUtils.VerifyIppStatus(ippStatus);
			return sum;
		}

		public static unsafe Double Sum_C1R(Int16* pSrc, Int32 srcStep, IppiSize roiSize)
		{
			Double sum = 0.0;
			IppStatus ippStatus = UnsafeNativeMethods.ippiSum_16s_C1R(pSrc, srcStep, roiSize, &sum);
			IppUtils.VerifyIppStatus(ippStatus);
			return sum;
		}

		//
		// windowed functions
		//
		public static unsafe Int32 SumWindowGetBufferSize(IppiSize roiSize, IppiSize maskSize, IppDataType dataType, Int32 numChannel)
		{
			// The size must come from the same roiSize, maskSize, data type and channel count used
			// later. SumWindow below needs Ipp32f and one channel.
			Int32 bufSize;
			IppStatus ippStatus = UnsafeNativeMethods.ippiSumWindowGetBufferSize(roiSize, maskSize, dataType, numChannel, &bufSize);
			IppUtils.VerifyIppStatus(ippStatus);
			return bufSize;
		}

		public static unsafe void SumWindow(Single* pSrc, Single* pDst, Int32 srcDstStep, IppiSize roiSize, IppiSize maskSize, Byte* pBuffer)
		{
			// The same step is passed for source and destination, so both images must share a row
			// layout. The mirror border needs no value, and each output pixel is the sum over a
			// maskSize window.
			IppStatus ippStatus = UnsafeNativeMethods.ippiSumWindow_32f_C1R(
				pSrc, srcDstStep, pDst, srcDstStep, roiSize, maskSize, IppiBorderType.Mirror, null, pBuffer);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		//
		// swap channels
		//
		public static unsafe void SwapChannels_AC4R(Byte* pSrc, Int32 srcStep, Byte* pDst, Int32 dstStep,
			IppiSize roiSize, Int32* dstOrder)
		{
			// dstOrder has three entries, and entry i names the source channel copied into
			// destination channel i, so {2, 1, 0} swaps the first and third channels. The fourth
			// channel is left unchanged.
			IppStatus ippStatus = UnsafeNativeMethods.ippiSwapChannels_8u_AC4R(
				pSrc, srcStep, pDst, dstStep, roiSize, dstOrder);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		public static unsafe void SwapChannels_C3C4R(Byte* pSrc, Int32 srcStep, Byte* pDst, Int32 dstStep,
			IppiSize roiSize, Int32* dstOrder, Byte val)
		{
			// Turns three-channel pixels into four-channel ones. dstOrder has four entries, and
			// val is the constant byte that can be placed in a destination channel.
			IppStatus ippStatus = UnsafeNativeMethods.ippiSwapChannels_8u_C3C4R(
				pSrc, srcStep, pDst, dstStep, roiSize, dstOrder, val);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		public static unsafe void SwapChannels_C4IR(Byte* pSrcDst, Int32 srcDstStep, IppiSize roiSize,
			Int32* dstOrder)
		{
			// In-place reordering of four channels, with four entries in dstOrder.
			IppStatus ippStatus = UnsafeNativeMethods.ippiSwapChannels_8u_C4IR(pSrcDst, srcDstStep, roiSize, dstOrder);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		//
		// thresholding
		//
		public static unsafe void Threshold_C1R(UInt16* pSrcDst, Int32 srcDstStep, IppiSize roiSize,
			UInt16 threshold, IppCmpOp ippCmpOp)
		{
			// Pixels that satisfy the comparison against threshold are replaced by threshold. With
			// a 'less' comparison and threshold 100, 40 becomes 100 and 150 stays.
			IppStatus ippStatus = UnsafeNativeMethods.ippiThreshold_16u_C1IR(pSrcDst, srcDstStep, roiSize, threshold, ippCmpOp);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		//
		// thresholding
		//

		/// <summary>
		/// Performs thresholding of pixel values in an image.
		/// </summary>
		/// <param name="pSrcDst">Pointer to the source and destination image.</param>
		/// <param name="srcDstStep">Distance, in bytes, between the starting points of consecutive lines
		/// in the source andes destination image.
		/// </param>
		/// <param name="roiSize">Size of the ROI.</param>
		/// <param name="threshold">Threshold value applied to the image.</param>
		public static unsafe void Threshold_GT(Single* pSrcDst, Int32 srcDstStep, IppiSize roiSize, Single threshold)
		{
			// Values above threshold become threshold, so with 1.0, 1.5 becomes 1.0 and 0.7 stays.
			IppStatus ippStatus = UnsafeNativeMethods.ippiThreshold_GT_32f_C1IR(pSrcDst, srcDstStep, roiSize, threshold);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		/// <summary>
		/// Performs thresholding of pixel values in an image.
		/// </summary>
		/// <param name="pSrc">Pointer to the source image.</param>
		/// <param name="srcStep">Distance, in bytes, between the starting points of consecutive lines
		/// in the source image.
		/// </param>
		/// <param name="pDst">Pointer to the destination image.</param>
		/// <param name="dstStep">Distance, in bytes, between the starting points of consecutive lines 
		/// in the destination image.
		/// </param>
		/// <param name="roiSize">Size of the ROI.</param>
		/// <param name="threshold">Threshold value applied to the image.</param>
		public static unsafe void Threshold_GT(Single* pSrc, Int32 srcStep, Single* pDst, Int32 dstStep, IppiSize roiSize, Single threshold)
		{
			// Same clamp, writing into a separate destination.
			IppStatus ippStatus =
				UnsafeNativeMethods.ippiThreshold_GT_32f_C1R(pSrc, srcStep, pDst, dstStep, roiSize, threshold);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		/// <summary>
		/// Compares pixel values of an image with a threshold value, sets pixel values that are less than 
		/// the threshold value to the threshold value.
		/// </summary>
		/// <param name="pSrcDst">Pointer to the source and destination images.</param>
		/// <param name="srcDstStep">Distance, in bytes, between the starting points of consecutive lines in the 
		/// source and destination images.
		/// </param>
		/// <param name="roiSize">Size of the ROI.</param>
		/// <param name="threshold">Threshold value applied to the image.</param>
		public static unsafe void Threshold_LTVal(Single* pSrcDst, Int32 srcDstStep, IppiSize roiSize, Single threshold, Single value)
		{
			// Values below threshold are replaced by the value argument. With threshold 0 and
			// value -1, -0.5 becomes -1.
			IppStatus ippStatus = UnsafeNativeMethods.ippiThreshold_LTVal_32f_C1IR(pSrcDst, srcDstStep, roiSize, threshold, value);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		public static unsafe void Threshold_LTValGTVal(Single* pSrcDst, Int32 srcDstStep, IppiSize roiSize,
			Single thresholdLT, Single valueLT, Single thresholdGT, Single valueGT)
		{
			// Both limits are applied in one pass. With LT 10 to 0 and GT 200 to 255, 5 becomes 0,
			// 100 stays and 250 becomes 255.
			IppStatus ippStatus = UnsafeNativeMethods.ippiThreshold_LTValGTVal_32f_C1IR(pSrcDst, srcDstStep, roiSize, thresholdLT, valueLT, thresholdGT, valueGT);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		public static unsafe void Threshold_LTValGTVal(UInt16* pSrc, Int32 srcStep, UInt16* pDest, Int32 destStep, IppiSize roiSize,
		   UInt16 thresholdLT, UInt16 valueLT, UInt16 thresholdGT, UInt16 valueGT)
		{
			// UInt16 version of the two-sided threshold, writing into a separate destination.
			IppStatus ippStatus = UnsafeNativeMethods.ippiThreshold_LTValGTVal_16u_C1R(pSrc, srcStep, pDest, destStep, roiSize,
				thresholdLT, valueLT, thresholdGT, valueGT);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		public static unsafe void Threshold_LTValGTVal(Int16* pSrc, Int32 srcStep, Int16* pDest, Int32 destStep, IppiSize roiSize,
			Int16 thresholdLT, Int16 valueLT, Int16 thresholdGT, Int16 valueGT)
		{
			// Signed 16-bit version of the two-sided threshold.
			IppStatus ippStatus = UnsafeNativeMethods.ippiThreshold_LTValGTVal_16s_C1R(pSrc, srcStep, pDest, destStep, roiSize,
				thresholdLT, valueLT, thresholdGT, valueGT);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		public static unsafe void Threshold_GTVal(Int16* pSrc, Int32 srcStep, Int16* pDest, Int32 destStep, IppiSize roiSize,
			Int16 threshold, Int16 value)
		{
			// Values above threshold become value and all other values are copied.
			IppStatus ippStatus =
				UnsafeNativeMethods.ippiThreshold_GTVal_16s_C1R(pSrc, srcStep, pDest, destStep, roiSize, threshold, value);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		//
		// image filtering
		//
		public static unsafe void FilterBorder(Int16* pSrc, Int32 srcStep, Int16* pDest, Int32 destStep,
			IppiSize roiSize, IppiBorderType borderType, Int16 borderValue,
			Int16* pKernel, IppiSize kernelSize, Int32 divisor, IppRoundMode roundMode)
		{
			Int32 specBufferSize, bufferSize;
			// Asks for the spec size and work buffer size that match this kernel, ROI, 16-bit
			// signed input and output, and one channel.
			IppStatus ippStatus1 = UnsafeNativeMethods.ippiFilterBorderGetSize(kernelSize, roiSize,
				IppDataType.Ipp16s, IppDataType.Ipp16s, 1, &specBufferSize, &bufferSize);
			IppUtils.VerifyIppStatus(ippStatus1);

			// Both blocks are allocated before the try block, and the finally block frees both.
			IppiFilterBorderSpec* pSpec = (IppiFilterBorderSpec*)UnsafeNativeMethods.ippsMalloc_8u(specBufferSize);
			Byte* pBuffer = UnsafeNativeMethods.ippsMalloc_8u(bufferSize);

			try
			{
				// The kernel sum is divided by divisor and rounded by roundMode. A 3x3 kernel of
				// ones with divisor 9 gives the neighbourhood mean.
				IppStatus ippStatus2 = UnsafeNativeMethods.ippiFilterBorderInit_16s(
					pKernel, kernelSize, divisor, IppDataType.Ipp16s, 1, roundMode, pSpec);
				IppUtils.VerifyIppStatus(ippStatus2);

				// The address of borderValue can be taken because a value parameter is a fixed
				// variable. The native call reads one value per channel, here one.
				IppStatus ippStatus3 = UnsafeNativeMethods.ippiFilterBorder_16s_C1R(
					pSrc, srcStep, pDest, destStep, roiSize, borderType, &borderValue, pSpec, pBuffer);
				IppUtils.VerifyIppStatus(ippStatus3);
			}
			finally
			{
				// Both blocks are freed whether the init or the filter call failed.
				UnsafeNativeMethods.ippsFree(pBuffer);
				UnsafeNativeMethods.ippsFree(pSpec);
			}
		}

		public static unsafe void FilterBorder(Single* pSrc, Int32 srcStep, Single* pDest, Int32 destStep,
			IppiSize roiSize, IppiBorderType borderType, Single borderValue,
			Single* pKernel, IppiSize kernelSize, IppRoundMode roundMode)
		{
			Int32 specBufferSize, bufferSize;
			IppStatus ippStatus1 = UnsafeNativeMethods.ippiFilterBorderGetSize(kernelSize, roiSize,
				IppDataType.Ipp32f, IppDataType.Ipp32f, 1, &specBufferSize, &bufferSize);
			IppUtils.VerifyIppStatus(ippStatus1);

			IppiFilterBorderSpec* pSpec = (IppiFilterBorderSpec*)UnsafeNativeMethods.ippsMalloc_8u(specBufferSize);
			Byte* pBuffer = UnsafeNativeMethods.ippsMalloc_8u(bufferSize);

			try
			{
				// The float init takes no divisor, so kernel weights apply unscaled.
				IppStatus ippStatus2 = UnsafeNativeMethods.ippiFilterBorderInit_32f(
					pKernel, kernelSize, IppDataType.Ipp32f, 1, roundMode, pSpec);
				IppUtils.VerifyIppStatus(ippStatus2);

				IppStatus ippStatus3 = UnsafeNativeMethods.ippiFilterBorder_32f_C1R(
					pSrc, srcStep, pDest, destStep, roiSize, borderType, &borderValue, pSpec, pBuffer);
				IppUtils.VerifyIppStatus(ippStatus3);
			}
			finally
			{
				UnsafeNativeMethods.ippsFree(pBuffer);
				UnsafeNativeMethods.ippsFree(pSpec);
			}
		}

		//
		// median filter
		//

		/// <summary>
		/// Performs median filtering of an image.
		/// </summary>
		/// <param name="pSrc">Pointer to the source image.</param>
		/// <param name="srcStep">Distance, in bytes, between the starting points of consecutive lines 
		/// in the source image.
		/// </param>
		/// <param name="pDst">Pointer to the destination image.</param>
		/// <param name="dstStep">Distance, in bytes, between the starting points of consecutive lines 
		/// in the destination image.
		/// </param>
		/// <param name="roiSize">Size of the ROI.</param>
		/// <param name="maskSize">Mask size.</param>
		/// <param name="borderType">Type of the border.</param>
		/// <param name="borderValue">Constant value to assign to pixels of the constant border. This parameter
		/// is applicable only to the IppiBorderConstant border type.
		/// </param>
		public static unsafe void FilterMedianBorder(short* pSrc, int srcStep, short* pDst, int dstStep, IppiSize roiSize, IppiSize maskSize, 
			IppiBorderType borderType, Int16 borderValue)
		{
			// Unknown is refused before any allocation, so there is nothing to free on this path.
			if (borderType == IppiBorderType.Unknown)
			{
				throw new ArgumentException("Value of IppiBorderType not initialised.", "borderType");
			}

			// determine buffer size and allocate
			Int32 bufferSize;
			// The buffer size depends on the ROI, mask, data type and channel count, so it is
			// recomputed on every call.
			IppStatus ippStatusBufSize = UnsafeNativeMethods.ippiFilterMedianBorderGetBufferSize(
				roiSize, maskSize, IppDataType.Ipp16s, 1, &bufferSize);
			IppUtils.VerifyIppStatus(ippStatusBufSize);
			Byte* pBuffer = UnsafeNativeMethods.ippsMalloc_8u(bufferSize);

			try
			{
				IppStatus ippStatus = UnsafeNativeMethods.ippiFilterMedianBorder_16s_C1R(
					pSrc, srcStep, pDst, dstStep, roiSize, maskSize, borderType, borderValue, pBuffer);
				IppUtils.VerifyIppStatus(ippStatus);
			}
			finally
			{
				// The buffer is freed even when the status check after the filter call throws.
				UnsafeNativeMethods.ippsFree(pBuffer);
			}
		}

		public static unsafe void FilterMedianBorder(byte* pSrc, int srcStep, byte* pDst, int dstStep, IppiSize roiSize, IppiSize maskSize, 
			IppiBorderType borderType, Byte borderValue)
		{
			// Same border check for byte images.
			if (borderType == IppiBorderType.Unknown)
			{
				throw new ArgumentException("Value of IppiBorderType not initialised.", "borderType");
			}

			// determine buffer size and allocate
			Int32 bufferSize;
			// Size query for the byte median filter.
			IppStatus ippStatusBufSize = UnsafeNativeMethods.ippiFilterMedianBorderGetBufferSize(
				roiSize, maskSize, IppDataType.Ipp8u, 1, &bufferSize);
			IppUtils.VerifyIppStatus(ippStatusBufSize);
			Byte* pBuffer = UnsafeNativeMethods.ippsMalloc_8u(bufferSize);
			
			try
			{
				IppStatus ippStatus = UnsafeNativeMethods.ippiFilterMedianBorder_8u_C1R(
					pSrc, srcStep, pDst, dstStep, roiSize, maskSize, borderType, borderValue, pBuffer);
				IppUtils.VerifyIppStatus(ippStatus);
			}
			finally
			{
				UnsafeNativeMethods.ippsFree(pBuffer);
			}
		}

		public static unsafe void FilterMedianBorder(Single* pSrc, Int32 srcStep, Single* pDst, Int32 dstStep,
			IppiSize roiSize, IppiSize maskSize, IppiBorderType borderType, Single borderValue)
		{
			// Same border check for float images.
			if (borderType == IppiBorderType.Unknown)
			{
				throw new ArgumentException("Value of IppiBorderType not initialised.", "borderType");
			}

			// determine buffer size and allocate
			Int32 bufferSize;
			// Size query for the float median filter.
			IppStatus ippStatusBufSize = UnsafeNativeMethods.ippiFilterMedianBorderGetBufferSize(
				roiSize, maskSize, IppDataType.Ipp32f, 1, &bufferSize);
			IppUtils.VerifyIppStatus(ippStatusBufSize);
			Byte* pBuffer = UnsafeNativeMethods.ippsMalloc_8u(bufferSize);

			try
			{
				IppStatus ippStatus = UnsafeNativeMethods.ippiFilterMedianBorder_32f_C1R(
					pSrc, srcStep, pDst, dstStep, roiSize, maskSize, borderType, borderValue, pBuffer);
				IppUtils.VerifyIppStatus(ippStatus);
			}
			finally
			{
				UnsafeNativeMethods.ippsFree(pBuffer);
			}
		}

		//
		// gaussian filtering
		//
		public static unsafe void FilterGaussian(Byte* pSrc, Int32 srcStep, Byte* pDst, Int32 dstStep,
			IppiSize roiSize, Int32 kernelSize, Single sigma, IppiBorderType borderType, Byte borderValue)
		{
			// The border type is checked before the size query and the allocations.
			if (borderType == IppiBorderType.Unknown)
			{
				throw new ArgumentException("Value of IppiBorderType not initialised.", "borderType");
			}

			// determine buffer sizes
			Int32 specBufferSize, bufferSize;
			// Two sizes come back: one for the spec and one for the work buffer.
			IppStatus ippStatusBufSize = UnsafeNativeMethods.ippiFilterGaussianGetBufferSize(
				roiSize, kernelSize, IppDataType.Ipp8u, 1, &specBufferSize, &bufferSize);
			IppUtils.VerifyIppStatus(ippStatusBufSize);

			// allocate specification
			IppFilterGaussianSpec* pSpec = (IppFilterGaussianSpec*)UnsafeNativeMethods.ippsMalloc_8u(specBufferSize);

			// allocate work buffer
			Byte* pBuffer = UnsafeNativeMethods.ippsMalloc_8u(bufferSize);

			try
			{
				// The init stores the ROI, kernelSize, sigma and borderType in the spec and uses
				// pBuffer while doing so, so the filter call must use the same ROI and border
				// type, which this method passes.
				IppStatus ippStatusInit = UnsafeNativeMethods.ippiFilterGaussianInit(
					roiSize, kernelSize, sigma, borderType, IppDataType.Ipp8u, 1, pSpec, pBuffer);
				IppUtils.VerifyIppStatus(ippStatusInit);

				IppStatus ippStatus = UnsafeNativeMethods.ippiFilterGaussian_8u_C1R(
					pSrc, srcStep, pDst, dstStep, roiSize, borderType, borderValue, pSpec, pBuffer);
				IppUtils.VerifyIppStatus(ippStatus);
			}
			finally
			{
				// The spec and the buffer are both freed in every case.
				UnsafeNativeMethods.ippsFree(pSpec);
				UnsafeNativeMethods.ippsFree(pBuffer);
			}
		}

		public static unsafe void FilterGaussian(Single* pSrc, Int32 srcStep, Single* pDst, Int32 dstStep,
			IppiSize roiSize, Int32 kernelSize, Single sigma, IppiBorderType borderType, Single borderValue)
		{
			if (borderType == IppiBorderType.Unknown)
			{
				throw new ArgumentException("Value of IppiBorderType not initialised.", "borderType");
			}

			// determine buffer sizes
			Int32 specBufferSize, bufferSize;
			IppStatus ippStatusBufSize = UnsafeNativeMethods.ippiFilterGaussianGetBufferSize(
				roiSize, kernelSize, IppDataType.Ipp32f, 1, &specBufferSize, &bufferSize);
			IppUtils.VerifyIppStatus(ippStatusBufSize);

			// allocate specification
			IppFilterGaussianSpec* pSpec = (IppFilterGaussianSpec*)UnsafeNativeMethods.ippsMalloc_8u(specBufferSize);

			// allocate work buffer
			Byte* pBuffer = UnsafeNativeMethods.ippsMalloc_8u(bufferSize);

			try
			{
				// Same init for float pixels, with the same ROI and border type passed to the
				// filter.
				IppStatus ippStatusInit = UnsafeNativeMethods.ippiFilterGaussianInit(
					roiSize, kernelSize, sigma, borderType, IppDataType.Ipp32f, 1, pSpec, pBuffer);
				IppUtils.VerifyIppStatus(ippStatusInit);

				IppStatus ippStatus = UnsafeNativeMethods.ippiFilterGaussian_32f_C1R(
					pSrc, srcStep, pDst, dstStep, roiSize, borderType, borderValue, pSpec, pBuffer);
				IppUtils.VerifyIppStatus(ippStatus);
			}
			finally
			{
				UnsafeNativeMethods.ippsFree(pSpec);
				UnsafeNativeMethods.ippsFree(pBuffer);
			}
		}

		//
		// low pass filter
		//

		/// <summary>
		/// Performs low-pass filtering of an image.
		/// </summary>
		/// <param name="pSrc">Pointer to the source image.</param>
		/// <param name="srcStep">Distance, in bytes, between the starting points of consecutive lines 
		/// in the source image.
		/// </param>
		/// <param name="pDst">Pointer to the destination image.</param>
		/// <param name="dstStep">Distance, in bytes, between the starting points of consecutive lines 
		/// in the destination image.
		/// </param>
		/// <param name="roiSize">Size of the ROI.</param>
		/// <param name="mask">Mask size.</param>
		/// <param name="borderType">Type of the border.</param>
		/// <param name="borderValue">Constant value to assign to pixels of the constant border. This parameter
		/// is applicable only to the IppiBorderConstant border type.
		/// </param>
		public static unsafe void FilterLowpassBorder(byte* pSrc, int srcStep, byte* pDst, int dstStep, IppiSize roiSize, IppiMaskSize mask,
			IppiBorderType borderType, Byte borderValue)
		{
			// The mask is checked before the border, so an uninitialized mask is reported first.
			if (mask == IppiMaskSize.Unknown)
			{
				throw new ArgumentException("Value of IppiMaskSize not initialised.", "mask");
			}

			if (borderType == IppiBorderType.Unknown)
			{
				throw new ArgumentException("Value of IppiBorderType not initialised.", "borderType");
			}

			// determine buffer size and allocate
			Int32 bufferSize;
			// The buffer size depends only on the ROI and mask for this type-specific query.
			IppStatus ippStatusBufSize = UnsafeNativeMethods.ippiFilterLowpassGetBufferSize_8u_C1R(roiSize, mask, &bufferSize);
			IppUtils.VerifyIppStatus(ippStatusBufSize);
			Byte* pBuffer = UnsafeNativeMethods.ippsMalloc_8u(bufferSize);

			try
			{
				IppStatus ippStatus = UnsafeNativeMethods.ippiFilterLowpassBorder_8u_C1R(
					pSrc, srcStep, pDst, dstStep, roiSize, mask, borderType, borderValue, pBuffer);
				IppUtils.VerifyIppStatus(ippStatus);
			}
			finally
			{
				// The work buffer is freed after the filter call, even if it failed.
				UnsafeNativeMethods.ippsFree(pBuffer);
			}
		}

		public static unsafe void FilterLowpassBorder(Single* pSrc, Int32 srcStep, Single* pDst, Int32 dstStep,
			IppiSize roiSize, IppiMaskSize mask, IppiBorderType borderType, Single borderValue)
		{
			if (mask == IppiMaskSize.Unknown)
			{
				throw new ArgumentException("Value of IppiMaskSize not initialised.", "mask");
			}

			if (borderType == IppiBorderType.Unknown)
			{
				throw new ArgumentException("Value of IppiBorderType not initialised.", "borderType");
			}

			// determine buffer size and allocate
			Int32 bufferSize;
			// Float version of the size query.
			IppStatus ippStatusBufSize = UnsafeNativeMethods.ippiFilterLowpassGetBufferSize_32f_C1R(roiSize, mask, &bufferSize);
			IppUtils.VerifyIppStatus(ippStatusBufSize);
			Byte* pBuffer = UnsafeNativeMethods.ippsMalloc_8u(bufferSize);

			try
			{
				IppStatus ippStatus = UnsafeNativeMethods.ippiFilterLowpassBorder_32f_C1R(
					pSrc, srcStep, pDst, dstStep, roiSize, mask, borderType, borderValue, pBuffer);
				IppUtils.VerifyIppStatus(ippStatus);
			}
			finally
			{
				UnsafeNativeMethods.ippsFree(pBuffer);
			}
		}

		//
		// transforms
		//
		public static unsafe void FFTInv_2D_CtoC(Ipp32fc* pComplexData, int srcLineLen, FFTSpecHandle_C_32fc fftSpec)
		{
			bool mustRealeseSpec = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				fftSpec.DangerousAddRef(ref mustRealeseSpec);
				IntPtr specIntPtr = fftSpec.DangerousGetHandle();
				IppiFFTSpec_C_32fc* pSpec = (IppiFFTSpec_C_32fc*)specIntPtr.ToPointer();
				// The step is srcLineLen times the size of Ipp32fc, two floats or 8 bytes, so
				// 256-element rows give 2048 bytes. The data is transformed in place.
				IppStatus ippStatus = UnsafeNativeMethods.ippiFFTInv_CToC_32fc_C1IR(
					pComplexData, srcLineLen * Marshal.SizeOf(typeof(Ipp32fc)), pSpec, fftSpec.WorkBuffer);
				IppUtils.VerifyIppStatus(ippStatus);
			}
			finally
			{
				if (mustRealeseSpec)
					fftSpec.DangerousRelease();
			}
		}

		public static unsafe void DFTInv_2D_CtoC(Ipp32fc* pComplexData, DFTSpecHandle_C_32fc dftSpec)
		{
			bool mustRealeseSpec = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				dftSpec.DangerousAddRef(ref mustRealeseSpec);
				IntPtr specIntPtr = dftSpec.DangerousGetHandle();
				IppiDFTSpec_C_32fc* pSpec = (IppiDFTSpec_C_32fc*)specIntPtr.ToPointer();
				// The step comes from dftSpec.Width, so rows must be packed with exactly Width
				// complex elements and no padding.
				IppStatus ippStatus = UnsafeNativeMethods.ippiDFTInv_CToC_32fc_C1IR(
					pComplexData, dftSpec.Width * Marshal.SizeOf(typeof(Ipp32fc)), pSpec, dftSpec.WorkBuffer);
				IppUtils.VerifyIppStatus(ippStatus);
			}
			finally
			{
				if (mustRealeseSpec)
					dftSpec.DangerousRelease();
			}
		}

		public static unsafe void FFT_2D_CtoC(Ipp32fc* pComplexData, int srcLineLen, FFTSpecHandle_C_32fc fftSpec)
		{
			bool mustRealeseSpec = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				fftSpec.DangerousAddRef(ref mustRealeseSpec);
				IntPtr specIntPtr = fftSpec.DangerousGetHandle();
				IppiFFTSpec_C_32fc* pSpec = (IppiFFTSpec_C_32fc*)specIntPtr.ToPointer();
				// Forward FFT in place, using the same byte-step rule as the inverse.
				IppStatus ippStatus = UnsafeNativeMethods.ippiFFTFwd_CToC_32fc_C1IR(
					pComplexData, srcLineLen * Marshal.SizeOf(typeof(Ipp32fc)), pSpec, fftSpec.WorkBuffer);
				IppUtils.VerifyIppStatus(ippStatus);
			}
			finally
			{
				if (mustRealeseSpec)
					fftSpec.DangerousRelease();
			}
		}

		public static unsafe void DFT_2D_CtoC(Ipp32fc* pComplexData, DFTSpecHandle_C_32fc dftSpec)
		{
			bool mustRealeseSpec = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				dftSpec.DangerousAddRef(ref mustRealeseSpec);
				IntPtr specIntPtr = dftSpec.DangerousGetHandle();
				IppiDFTSpec_C_32fc* pSpec = (IppiDFTSpec_C_32fc*)specIntPtr.ToPointer();
				// Forward DFT in place, with the step taken from dftSpec.Width.
				IppStatus ippStatus = UnsafeNativeMethods.ippiDFTFwd_CToC_32fc_C1IR(
					pComplexData, dftSpec.Width * Marshal.SizeOf(typeof(Ipp32fc)), pSpec, dftSpec.WorkBuffer);
				IppUtils.VerifyIppStatus(ippStatus);
			}
			finally
			{
				if (mustRealeseSpec)
					dftSpec.DangerousRelease();
			}
		}

		//
		// robot vision
		//

		public static IppiSize GetConvFullDataSize(IppiSize src1Size, IppiSize src2Size)
		{
			IppiSize newSize = new IppiSize();
			// Each dimension is the sum of the two inputs less one, the full-shape output. A 640x480
			// image and a 31x31 template give 670x510.
			newSize.width = src1Size.width + src2Size.width - 1;
			newSize.height = src1Size.height + src2Size.height - 1;
			return newSize;
		}

		public static unsafe void CrossCorrNorm(Single* pSrc1, Int32 src1Step, IppiSize src1Size,
			Single* pSrc2, Int32 src2Step, IppiSize src2Size, Single* pDst, Int32 dstStep,
			IppiROIShape roiShape, IppiNormOp normOp)
		{
			// Combines the algorithm choice, ROI shape and normalization flags into one int. The
			// same value must go to the buffer query and to the correlation call.
			int algType = (int)IppAlgType.IppAlgAuto | (int)roiShape | (int)normOp;

			int bufferSize;
			// The buffer size depends on both image sizes and on algType.
			IppStatus ippStatusBuffer = UnsafeNativeMethods.ippiCrossCorrNormGetBufferSize(
				src1Size, src2Size, algType, &bufferSize);
			IppUtils.VerifyIppStatus(ippStatusBuffer);

			Byte* pBuffer = UnsafeNativeMethods.ippsMalloc_8u(bufferSize);
			try
			{
				// pDst must fit the chosen shape. For the full shape that is the size
				// GetConvFullDataSize returns.
				IppStatus ippStatus = UnsafeNativeMethods.ippiCrossCorrNorm_32f_C1R(
					pSrc1, src1Step, src1Size, pSrc2, src2Step, src2Size, pDst, dstStep, algType, pBuffer);
				IppUtils.VerifyIppStatus(ippStatus);
			}
			finally
			{
				UnsafeNativeMethods.ippsFree(pBuffer);
			}
		}

		public static unsafe void AddWeighted(UInt16* pSrc, Int32 srcStep, Single* pSrcDst, Int32 srcDstStep,
			IppiSize roiSize, Single alpha)
		{
			// Computes pSrcDst times (1 - alpha) plus pSrc times alpha. With alpha 0.25, pSrcDst
			// 100 and pSrc 200, the result is 125.
			IppStatus ippStatus = UnsafeNativeMethods.ippiAddWeighted_16u32f_C1IR(pSrc, srcStep, pSrcDst, srcDstStep, roiSize, alpha);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		//
		// Logic functions
		//
		public static unsafe void And(Byte* pSrc, Int32 srcStrideBytes, Byte* pSrcDest, Int32 srcDestStrideBytes, IppiSize roiSize)
		{
			// Bitwise AND of pSrc into pSrcDest, in place.
			IppStatus ippStatus = UnsafeNativeMethods.ippiAnd_8u_C1IR(pSrc, srcStrideBytes, pSrcDest, srcDestStrideBytes, roiSize);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		public static unsafe void And(Byte* pSrc, Int32 srcStrideBytes, Byte* pSrc2, Int32 src2StrideBytes, Byte* pDest, Int32 destStrideBytes, IppiSize roiSize)
		{
			// AND of two sources into a third buffer.
			IppStatus ippStatus = UnsafeNativeMethods.ippiAnd_8u_C1R(pSrc, srcStrideBytes, pSrc2, src2StrideBytes, pDest, destStrideBytes, roiSize);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		public static unsafe void Xor(Byte* pSrc, Int32 srcStrideBytes, Byte* pSrcDest, Int32 srcDestStrideBytes, IppiSize roiSize)
		{
			// Bitwise XOR of pSrc into pSrcDest, in place.
			IppStatus ippStatus = UnsafeNativeMethods.ippiXor_8u_C1IR(pSrc, srcStrideBytes, pSrcDest, srcDestStrideBytes, roiSize);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		//
		// Compare functions
		//
		public static unsafe void CompareC(Int16* pSrc, Int32 srcStrideBytes, Int16 value, Byte* pDst, Int32 dstStrideBytes, IppiSize roiSize, IppCmpOp ippCmpOp)
		{
			// Each destination byte is 255 where the comparison against value holds and 0 where it
			// does not.
			IppStatus ippStatus = UnsafeNativeMethods.ippiCompareC_16s_C1R(pSrc, srcStrideBytes, value, pDst, dstStrideBytes, roiSize, ippCmpOp);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		public static unsafe void CompareC(Single* pSrc, Int32 srcStrideBytes, Single value, Byte* pDst, Int32 dstStrideBytes, IppiSize roiSize, IppCmpOp ippCmpOp)
		{
			// Float version of the comparison, with the same 255 or 0 output.
			IppStatus ippStatus = UnsafeNativeMethods.ippiCompareC_32f_C1R(pSrc, srcStrideBytes, value, pDst, dstStrideBytes, roiSize, ippCmpOp);
			IppUtils.VerifyIppStatus(ippStatus);
		}

		//
		// Count functions
		//
		public static unsafe int CountNonZero(Byte* pSrc, Int32 srcStrideBytes, IppiSize roiSize)
		{
			Int32 countNonZero;
			// Counting bytes from 1 to 255 inclusive counts every non-zero byte: a row 0, 3, 0,
			// 255 gives 2.
			IppStatus ippStatus = UnsafeNativeMethods.ippiCountInRange_8u_C1R(pSrc, srcStrideBytes, roiSize, &countNonZero, 1, 255);
			IppUtils.VerifyIppStatus(ippStatus);
		   
			return countNonZero;
		}

		public static unsafe int CountInRange(Single* pSrc, Int32 srcStep, IppiSize roiSize, Single lowerBound, Single upperBound)
		{
			Int32 countInRange;
			// Both bounds are inclusive, so pixels equal to lowerBound or upperBound are counted.
			IppStatus ippStatus = UnsafeNativeMethods.ippiCountInRange_32f_C1R(pSrc, srcStep, roiSize, &countInRange, lowerBound, upperBound);
			IppUtils.VerifyIppStatus(ippStatus);

			return countInRange;
		}

		//
		// Morphology
		//
		public static unsafe void DilateBorder(Byte* pSrc, Int32 srcStep, Byte* pDst, Int32 dstStep,
			IppiSize roiSize, Byte* pMask, IppiSize maskSize, IppiBorderType borderType, Byte border)
		{
			Int32 bufferSize;
			Int32 specSize;
			// Returns the spec and work buffer sizes for this ROI and mask.
			IppStatus ippStatus = UnsafeNativeMethods.ippiMorphologyBorderGetSize_8u_C1R(roiSize, maskSize, &specSize, &bufferSize);
			IppUtils.VerifyIppStatus(ippStatus);

			// The spec is allocated before the try block, and the finally block frees it
			// unconditionally.
			IppiMorphState* pSpec = (IppiMorphState*)UnsafeNativeMethods.ippsMalloc_8u(specSize);
			Byte* pBuffer = null;
			try
			{
				// pBuffer starts null, and the finally block frees it only if it was allocated
				// here.
				pBuffer = UnsafeNativeMethods.ippsMalloc_8u(bufferSize);
				// The init uses pMask as the structuring element and pBuffer as scratch space.
				IppStatus ippStatus1 = UnsafeNativeMethods.ippiMorphologyBorderInit_8u_C1R(roiSize, pMask, maskSize, pSpec, pBuffer);
				IppUtils.VerifyIppStatus(ippStatus1);

				// border is the constant used when borderType calls for a constant border value.
				IppStatus ippStatus2 = UnsafeNativeMethods.ippiDilateBorder_8u_C1R(pSrc, srcStep, pDst, dstStep, roiSize, borderType, border, pSpec, pBuffer);
				IppUtils.VerifyIppStatus(ippStatus2);
			}
			finally
			{
				UnsafeNativeMethods.ippsFree(pSpec);
				if (pBuffer != null)
					UnsafeNativeMethods.ippsFree(pBuffer);
			}
		}

		public static unsafe void ErodeBorder(Byte* pSrc, Int32 srcStep, Byte* pDst, Int32 dstStep,
			IppiSize roiSize, Byte* pMask, IppiSize maskSize, IppiBorderType borderType, Byte border)
		{
			Int32 bufferSize;
			Int32 specSize;
			// Same size query as DilateBorder.
			IppStatus ippStatus = UnsafeNativeMethods.ippiMorphologyBorderGetSize_8u_C1R(roiSize, maskSize, &specSize, &bufferSize);
			IppUtils.VerifyIppStatus(ippStatus);

			IppiMorphState* pSpec = (IppiMorphState*)UnsafeNativeMethods.ippsMalloc_8u(specSize);
			Byte* pBuffer = null;
			try
			{
				// The buffer is allocated inside the try block, so the null check in finally
				// covers a failure before this point.
				pBuffer = UnsafeNativeMethods.ippsMalloc_8u(bufferSize);
				IppStatus ippStatus1 = UnsafeNativeMethods.ippiMorphologyBorderInit_8u_C1R(roiSize, pMask, maskSize, pSpec, pBuffer);
				IppUtils.VerifyIppStatus(ippStatus1);

				// Erosion uses the same spec and buffer layout as dilation.
				IppStatus ippStatus2 = UnsafeNativeMethods.ippiErodeBorder_8u_C1R(pSrc, srcStep, pDst, dstStep, roiSize, borderType, border, pSpec, pBuffer);
				IppUtils.VerifyIppStatus(ippStatus2);
			}
			finally
			{
				UnsafeNativeMethods.ippsFree(pSpec);
				if (pBuffer != null)
					UnsafeNativeMethods.ippsFree(pBuffer);
			}
		}

		public static unsafe void MorphOpenBorder_C1R(Byte* pSrc, Int32 srcStep, Byte* pDst, Int32 dstStep,
			MorphologySpecHandle_8u morphSpec)
		{
			bool mustRealeseSpec = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				morphSpec.DangerousAddRef(ref mustRealeseSpec);
				IntPtr specIntPtr = morphSpec.DangerousGetHandle();
				IppiMorphAdvState* pSpec = (IppiMorphAdvState*)specIntPtr.ToPointer();

				// Opening is an erosion followed by a dilation. The ROI, border type, border value
				// and buffer all come from the handle, so the images must match its ROI.
				IppStatus ippStatus2 = UnsafeNativeMethods.ippiMorphOpenBorder_8u_C1R(
					pSrc, srcStep, pDst, dstStep, morphSpec.RoiSize, morphSpec.BorderType, morphSpec.BorderValue,
					pSpec, morphSpec.WorkBuffer);
				IppUtils.VerifyIppStatus(ippStatus2);
			}
			finally
			{
				if (mustRealeseSpec)
					morphSpec.DangerousRelease();
			}
		}

		//
		// Distance Transforms
		//
		public static unsafe void DistanceTransform_3x3(Byte* pSrc, Int32 srcStrideBytes, Single* pDst, Int32 dstStrideBytes, IppiSize roiSize, Single* pMetrics)
		{
			// pMetrics holds two distances, one for orthogonal steps and one for diagonal steps,
			// for example 1 and 1.4, and the float output holds the computed distance for each
			// pixel.
			IppStatus ippStatus = UnsafeNativeMethods.ippiDistanceTransform_3x3_8u32f_C1R(pSrc, srcStrideBytes, pDst, dstStrideBytes, roiSize, pMetrics);
			IppUtils.VerifyIppStatus(ippStatus);
		}
	}
}
