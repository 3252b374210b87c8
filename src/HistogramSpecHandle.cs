using System;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using NORVOLOR.Intel.IPP.Native;

namespace NORVOLOR.Intel.IPP
{
    /// <summary>
    /// Base class for histogram specification handles.
    /// </summary>
    public abstract class HistogramSpecHandle : SafeHandle
    {
        /// <summary>
        /// IppUtils.Init runs once, before any histogram spec is created.
        /// </summary>
        static HistogramSpecHandle()
        {
            IppUtils.Init();
        }

        /// <summary>
        /// Protected constructor for initialising single channel uniform histogram.
        /// </summary>
        /// <param name="dataType">IppDataType for specifying the type of image data.</param>
        /// <param name="width">Image width.</param>
        /// <param name="height">Image height.</param>
        /// <param name="nLevels">Number of histogram levels.</param>
        /// <param name="lowerLevel">Lower level boundary.</param>
        /// <param name="upperLevel">Upper level boundary.</param>
        protected HistogramSpecHandle(IppDataType dataType, int width, int height, int nLevels, float lowerLevel, float upperLevel)
            : this(dataType, width, height, 1, new int[] { nLevels }, new float[] { lowerLevel }, new float[] { upperLevel })
        {
        }
        /// <summary>
        /// Protected constructor for initialising multichannel uniform histogram.
        /// </summary>
        /// <param name="dataType">IppDataType value for specifying the type of image data.</param>
        /// <param name="width">Image width.</param>
        /// <param name="height">Image height.</param>
        /// <param name="numChannels">Number of channels.</param>
        /// <param name="nLevels">Pointer to an array of values, denoting the number of levels for each channel.</param>
        /// <param name="lowerLevels">Pointer to an array of values, denoting the lower level boundaries for each channel.</param>
        /// <param name="upperLevels">Pointer to an array of values, denoting the upper level boundaries for each channel.</param>
        protected unsafe HistogramSpecHandle(IppDataType dataType, int width, int height, int numChannels, int[] nLevels, float[] lowerLevels, float[] upperLevels) : base(System.IntPtr.Zero, true)
        {
            // All per-channel arrays must have exactly numChannels entries, because the native
            // routine reads that many from each.
            if (nLevels.Length != numChannels)
                throw new System.ArgumentException(string.Format("Expected array length of {0}.", numChannels), nameof(nLevels));
            if (lowerLevels.Length != numChannels)
                throw new System.ArgumentException(string.Format("Expected array length of {0}.", numChannels), nameof(lowerLevels));
            if (upperLevels.Length != numChannels)
                throw new System.ArgumentException(string.Format("Expected array length of {0}.", numChannels), nameof(upperLevels));

            RoiSize = new IppiSize(width, height);

            int specSize, bufferSize;

            // The 1 selects uniform levels. It must match the uniform init below, because the spec
            // size depends on it.
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippiHistogramGetBufferSize(dataType, RoiSize, nLevels, numChannels, 1, &specSize, &bufferSize));

            UnsafeNativeMethods.IppiHistogramSpec* ptr = (UnsafeNativeMethods.IppiHistogramSpec*)UnsafeNativeMethods.ippsMalloc_8u(specSize);

            try
            {
                // If init fails, the spec is freed and the exception is rethrown, so a failed
                // constructor leaves no native memory behind.
                IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippiHistogramUniformInit(dataType, lowerLevels, upperLevels, nLevels, numChannels, ptr));

            }
            catch
            {
                UnsafeNativeMethods.ippsFree(ptr);
                throw;
            }

            // The work buffer is allocated only after init succeeds, so it is never leaked by a
            // failed init.
            NumberOfChannels = numChannels;
            WorkBuffer = UnsafeNativeMethods.ippsMalloc_8u(bufferSize);
            SetHandle((System.IntPtr)ptr);
        }

        /// <summary>
        /// Protected constructor for initialising single channel histogram with levels array.
        /// </summary>
        /// <param name="dataType">IppDataType for specifying the type of image data.</param>
        /// <param name="width">Image width.</param>
        /// <param name="height">Image height.</param>
        /// <param name="nLevels">Number of histogram levels.</param>
        /// <param name="pLevels">Pointer to an array of histogram levels.</param>
        protected unsafe HistogramSpecHandle(IppDataType dataType, int width, int height, int nLevels, float* pLevels)
            : this(dataType, width, height, 1, new int[] { nLevels }, new float*[] { pLevels })
        {
        }
        /// <summary>
        /// Protected constructor for initialising multichannel histogram with levels array.
        /// </summary>
        /// <param name="dataType">IppDataType for specifying the type of image data.</param>
        /// <param name="width">Image width.</param>
        /// <param name="height">Image height.</param>
        /// <param name="numChannels">Number of channels.</param>
        /// <param name="nLevels">Pointer to an array of values, denoting the number of levels for each channel.</param>
        /// <param name="pLevels">Pointer to an array, of pointers, to arrays of levels for each channel.</param>
        protected unsafe HistogramSpecHandle(IppDataType dataType, int width, int height, int numChannels, int[] nLevels, float*[] pLevels) : base(System.IntPtr.Zero, true)
        {
            if (nLevels.Length != numChannels)
                throw new System.ArgumentException(string.Format("Expected array length of {0}.", numChannels), nameof(nLevels));
            if (pLevels.Length != numChannels)
                throw new System.ArgumentException(string.Format("Expected array length of {0}.", numChannels), nameof(pLevels));

            RoiSize = new IppiSize(width, height);

            int specSize, bufferSize;

            // The 0 selects explicit level arrays. It must match ippiHistogramInit below.
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippiHistogramGetBufferSize(dataType, RoiSize, nLevels, numChannels, 0, &specSize, &bufferSize));

            UnsafeNativeMethods.IppiHistogramSpec* ptr = (UnsafeNativeMethods.IppiHistogramSpec*)UnsafeNativeMethods.ippsMalloc_8u(specSize);

            try
            {
                // Each pLevels entry must point to nLevels[i] floats. Those arrays are read here
                // during init.
                IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippiHistogramInit(dataType, pLevels, nLevels, numChannels, ptr));

            }
            catch
            {
                UnsafeNativeMethods.ippsFree(ptr);
                throw;
            }

            // Set only by the explicit-levels constructor, so the uniform constructors leave it
            // false.
            LevelsSet = true;
            NumberOfChannels = numChannels;
            WorkBuffer = UnsafeNativeMethods.ippsMalloc_8u(bufferSize);
            SetHandle((System.IntPtr)ptr);
        }

        /// <summary>
        /// When overridden in a derived class, gets a value indicating whether the handle value is invalid.
        /// </summary>
        /// <returns>true if the handle is not valid; otherwise, false.</returns>
        public override bool IsInvalid
        {
            // Zero means the constructor did not finish, so no native memory is owned.
            get { return handle == System.IntPtr.Zero; }
        }

        /// <summary>
        /// Internal buffer handle.
        /// </summary>
        internal unsafe byte* WorkBuffer { get; }
        /// <summary>
        /// Bool flag to tell whether the histogram for this handle has been set with an array of levels.
        /// </summary>
        public bool LevelsSet { get; }

        /// <summary>
        /// The number of channels specified for this spec.
        /// </summary>
        public int NumberOfChannels { get; }
        /// <summary>
        /// The size of the region of interest.
        /// </summary>
        public IppiSize RoiSize { get; }

        /// <summary>
        /// When overridden in a derived class, executes the code required to free the handle.
        /// </summary>
        /// <returns>true if the handle is released successfully; otherwise, in the event of a catastrophic failure, false. In this case, it generates a ReleaseHandleFailed Managed Debugging Assistant.</returns>
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        protected override unsafe bool ReleaseHandle()
        {
            // This memory comes from ippsMalloc_8u, so it is freed with ippsFree, unlike the
            // Fourier handles, which use ippFree.
            if ((System.IntPtr)WorkBuffer != System.IntPtr.Zero)
            {
                UnsafeNativeMethods.ippsFree(WorkBuffer);
            }
            if (handle != System.IntPtr.Zero)
            {
                // This memory comes from ippsMalloc_8u, so it is freed with ippsFree.
                UnsafeNativeMethods.ippsFree(handle.ToPointer());
            }
            return true;
        }

    }
    /// <summary>
    /// Specification handle for the calculation of histograms for unsigned 8-bit data.
    /// </summary>
    public class HistogramSpecHandle_8u : HistogramSpecHandle
    {
        /// <summary>
        /// Constructor for initialising single channel unsigned 8-bit uniform histogram.
        /// </summary>
        /// <param name="width">Image width.</param>
        /// <param name="height">Image height.</param>
        /// <param name="nLevels">Number of histogram levels.</param>
        /// <param name="lowerLevel">Lower level boundary.</param>
        /// <param name="upperLevel">Upper level boundary.</param>
        public HistogramSpecHandle_8u(int width, int height, int nLevels, float lowerLevel, float upperLevel)
            : base(IppDataType.Ipp8u, width, height, nLevels, lowerLevel, upperLevel)
        {
        }

        /// <summary>
        /// Constructor for initialising multi channel unsigned 8-bit uniform histogram.
        /// </summary>
        /// <param name="width">Image width.</param>
        /// <param name="height">Image height.</param>
        /// <param name="nLevels">Pointer to an array of values, denoting the number of levels for each channel.</param>
        /// <param name="lowerLevels">Pointer to an array of values, denoting the lower level boundaries for each channel.</param>
        /// <param name="upperLevels">Pointer to an array of values, denoting the upper level boundaries for each channel.</param>
        public HistogramSpecHandle_8u(int width, int height, int[] nLevels, float[] lowerLevels, float[] upperLevels)
            : base(IppDataType.Ipp8u, width, height, 4, nLevels, lowerLevels, upperLevels)
        {
        }

        /// <summary>
        /// Constructor for initialising single channel unsigned 8-bit histogram with level array pointer.
        /// </summary>
        /// <param name="width">Image width.</param>
        /// <param name="height">Image height.</param>
        /// <param name="nLevels">Number of histogram levels.</param>
        /// <param name="levels">Pointer to an array of histogram levels.</param>
        public unsafe HistogramSpecHandle_8u(int width, int height, int nLevels, float* levels)
            : base(IppDataType.Ipp8u, width, height, nLevels, levels)
        {

        }

        /// <summary>
        /// Constructor for initialising multi channel unsigned 8-bit histogram with level array pointer.
        /// </summary>
        /// <param name="width">Image width.</param>
        /// <param name="height">Image height.</param>
        /// <param name="nLevels">Pointer to an array of values, denoting the number of levels for each channel.</param>
        /// <param name="levels">Pointer to an array, of pointers, to level arrays for each channel.</param>
        public unsafe HistogramSpecHandle_8u(int width, int height, int[] nLevels, float*[] levels)
            : base(IppDataType.Ipp8u, width, height, 4, nLevels, levels)
        {

        }
    }

    /// <summary>
    /// Specification handle for the calcualtion of histrograms for signed 16-bit data.
    /// </summary>
    public class HistogramSpecHandle_16s : HistogramSpecHandle
    {
        /// <summary>
        /// Constructor for initialising single channel signed 16-bit uniform histogram.
        /// </summary>
        /// <param name="width">Image width.</param>
        /// <param name="height">Image height.</param>
        /// <param name="nLevels">Number of histogram levels.</param>
        /// <param name="lowerLevel">Lower level boundary.</param>
        /// <param name="upperLevel">Upper level boundary.</param>
        public HistogramSpecHandle_16s(int width, int height, int nLevels, float lowerLevel, float upperLevel)
            : base(IppDataType.Ipp16s, width, height, nLevels, lowerLevel, upperLevel)
        {
        }
        /// <summary>
        /// Constructor for initialising single channel signed 16-bit histogram with level array pointer.
        /// </summary>
        /// <param name="width">Image width.</param>
        /// <param name="height">Image height.</param>
        /// <param name="nLevels">Number of histogram levels.</param>
        /// <param name="levels">Pointer to an array of histogram levels.</param>
        public unsafe HistogramSpecHandle_16s(int width, int height, int nLevels, float* levels)
            : base(IppDataType.Ipp16s, width, height, nLevels, levels)
        {

        }
    }

    /// <summary>
    /// Specification handle for the calcualtion of histrograms for unsigned 16-bit data.
    /// </summary>
    public class HistogramSpecHandle_16u : HistogramSpecHandle
    {
        /// <summary>
        /// Constructor for initialising single channel unsigned 16-bit uniform histogram.
        /// </summary>
        /// <param name="width">Image width.</param>
        /// <param name="height">Image height.</param>
        /// <param name="nLevels">Number of histogram levels.</param>
        /// <param name="lowerLevel">Lower level boundary.</param>
        /// <param name="upperLevel">Upper level boundary.</param>
        public HistogramSpecHandle_16u(int width, int height, int nLevels, float lowerLevel, float upperLevel)
            : base(IppDataType.Ipp16u, width, height, nLevels, lowerLevel, upperLevel)
        {
        }
        /// <summary>
        /// Constructor for initialising single channel unsigned 16-bit histogram with level array pointer.
        /// </summary>
        /// <param name="width">Image width.</param>
        /// <param name="height">Image height.</param>
        /// <param name="nLevels">Number of histogram levels.</param>
        /// <param name="levels">Pointer to an array of histogram levels.</param>
        public unsafe HistogramSpecHandle_16u(int width, int height, int nLevels, float* levels)
            : base(IppDataType.Ipp16u, width, height, nLevels, levels)
        {

        }
    }


    /// <summary>
    /// Specification handle for the calcualtion of histrograms for 32-bit real floating point data.
    /// </summary>
    public class HistogramSpecHandle_32f : HistogramSpecHandle
    {
        /// <summary>
        /// Constructor for initialising single channel 32-bit floating point uniform histogram.
        /// </summary>
        /// <param name="width">Image width.</param>
        /// <param name="height">Image height.</param>
        /// <param name="nLevels">Number of histogram levels.</param>
        /// <param name="lowerLevel">Lower level boundary.</param>
        /// <param name="upperLevel">Upper level boundary.</param>
        public HistogramSpecHandle_32f(int width, int height, int nLevels, float lowerLevel, float upperLevel)
            : base(IppDataType.Ipp32f, width, height, nLevels, lowerLevel, upperLevel)
        {
        }
        /// <summary>
        /// Constructor for initialising single channel 32-bit floating point histogram with level array pointer.
        /// </summary>
        /// <param name="width">Image width.</param>
        /// <param name="height">Image height.</param>
        /// <param name="nLevels">Number of histogram levels.</param>
        /// <param name="levels">Pointer to an array of histogram levels.</param>
        public unsafe HistogramSpecHandle_32f(int width, int height, int nLevels, float* levels)
            : base(IppDataType.Ipp32f, width, height, nLevels, levels)
        {

        }
    }
}
