using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using NORVOLOR.Intel.IPP.Native;

namespace NORVOLOR.Intel.IPP
{
    /// <summary>
    /// Base class for Fourier specification handles.
    /// </summary>
    public abstract class FourierSpecHandle : SafeHandle
    {
        /// <summary>
        /// IppUtils.Init runs once, before any handle of this type is created.
        /// </summary>
        static FourierSpecHandle()
        {
            IppUtils.Init();
        }

        /// <summary>
        /// Initiailises an empty instance of the FourierSpecHandle class.
        /// </summary>
        protected FourierSpecHandle() : base(System.IntPtr.Zero, true)
        {
        }
        /// <summary>
        /// When overridden in a derived class, gets a value indicating whether the handle value is invalid.
        /// </summary>
        /// <returns>true if the handle is not valid; otherwise, false.</returns>
        public override bool IsInvalid
        {
            // Zero means no spec has been set yet. SafeHandle skips ReleaseHandle for a handle
            // that is invalid.
            get { return handle == System.IntPtr.Zero; }
        }
    }
    /// <summary>
    /// Specification handle for Discrete Fourier Transform on 64 bit floating point data.
    /// </summary>
    public class DFTSpecHandle_C_64f : FourierSpecHandle
    {
        /// <summary>
        /// Initialises a new instance of the DFTSpecHandle class for double precision floating point data.
        /// </summary>
        /// <param name="order">Integer order of the DFT calculated as 2log(dftSize).</param>
        /// <param name="flag">Bit-field value used to select different options.</param>
        /// <param name="hint">Enumerator value to select implementations for preferred calculation methods.</param>
        public unsafe DFTSpecHandle_C_64f(int order, FourierFlag flag, IppHintAlgorithm hint)
        {
            // Undefined is rejected before any native memory is allocated.
            if (flag == FourierFlag.Undefined)
                throw new System.ArgumentException("Value of FourierFlag not initialised.", nameof(flag));

            int specSize, initBufferSize, workBufferSize;

            // The GetSize call reports three sizes: the spec, which this handle keeps; a one-off
            // init buffer; and a work buffer that lives as long as the handle.
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsDFTGetSize_C_64f(order, (int)flag, hint, &specSize, &initBufferSize, &workBufferSize));

            // The spec memory is cast and passed to the init call, so the handle points to the
            // start of this allocation.
            UnsafeNativeMethods.IppsDFTSpec_C_64f* ptr = (UnsafeNativeMethods.IppsDFTSpec_C_64f*)UnsafeNativeMethods.ippMalloc(specSize);

            void* pInitBuffer = null;
            if (initBufferSize > 0)
            {
                pInitBuffer = UnsafeNativeMethods.ippMalloc(initBufferSize);
            }
            if (workBufferSize > 0)
            {
                WorkBuffer = (byte*)UnsafeNativeMethods.ippMalloc(workBufferSize);
            }

            // If init throws, the spec, init and work buffers allocated above are not freed.
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsDFTInit_C_64f(order, (int)flag, hint, ptr, (int*)pInitBuffer));

            // The init buffer is needed only while init runs, so it is freed at once.
            if (initBufferSize > 0)
            {
                UnsafeNativeMethods.ippFree(pInitBuffer);
            }

            // The handle is set last, so ReleaseHandle runs only after a successful init.
            this.SetHandle((System.IntPtr)ptr);
        }
        /// <summary>
        /// Internal buffer handle.
        /// </summary>
        internal unsafe byte* WorkBuffer { get; }

        /// <summary>
        /// When overridden in a derived class, executes the code required to free the handle.
        /// </summary>
        /// <returns>true if the handle is released successfully; otherwise, in the event of a catastrophic failure, false. In this case, it generates a ReleaseHandleFailed Managed Debugging Assistant.</returns>
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        protected override unsafe bool ReleaseHandle()
        {
            // The work buffer stays null when GetSize reports zero bytes, and a null buffer is
            // never freed.
            if ((System.IntPtr)WorkBuffer != System.IntPtr.Zero)
            {
                UnsafeNativeMethods.ippFree(WorkBuffer);
            }
            if (handle != System.IntPtr.Zero)
            {
                UnsafeNativeMethods.ippFree(handle.ToPointer());
            }
            return true;
        }
    }

    /// <summary>
    /// Specification handle for Fast Fourier Transform on 64 bit floating point data.
    /// </summary>
    public class FFTSpecHandle_C_64f : FourierSpecHandle
    {
        /// <summary>
        /// Initialises a new instance of the FFTSpecHandle class for double precision floating point data.
        /// </summary>
        /// <param name="order">Integer order of the FFT calculated as 2log(fftSize).</param>
        /// <param name="flag">Bit-field value used to select different options.</param>
        /// <param name="hint">Enumerator value to select implementations for preferred calculation methods.</param>
        public unsafe FFTSpecHandle_C_64f(int order, FourierFlag flag, IppHintAlgorithm hint)
        {
            if (flag == FourierFlag.Undefined)
                throw new System.ArgumentException("Value of FourierFlag not initialised.", nameof(flag));

            int specSize, initBufferSize, workBufferSize;

            // Here order is log2 of the transform length; for example, order 10 gives 1024 points.
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsFFTGetSize_C_64f(order, (int)flag, hint, &specSize, &initBufferSize, &workBufferSize));

            void* pSpec = UnsafeNativeMethods.ippMalloc(specSize);

            void* pInit = null;
            if (initBufferSize > 0)
            {
                pInit = UnsafeNativeMethods.ippMalloc(initBufferSize);
            }
            if (workBufferSize > 0)
            {
                WorkBuffer = (byte*)UnsafeNativeMethods.ippMalloc(workBufferSize);
            }

            UnsafeNativeMethods.IppsFFTSpec_C_64f* pFFTSpec;
            // FFT init returns the spec pointer through pFFTSpec, and that pointer lies inside
            // pSpec, so pSpec is kept apart for the free.
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsFFTInit_C_64f(&pFFTSpec, order, (int)flag, hint, (int*)pSpec, (int*)pInit));

            if (initBufferSize > 0)
            {
                UnsafeNativeMethods.ippFree(pInit);
            }

            // The handle is the spec the transforms take; ReleaseHandle frees pSpec, the
            // allocation it lies in.
            SpecBuffer = pSpec;
            this.SetHandle((System.IntPtr)pFFTSpec);
        }
        /// <summary>
        /// Internal buffer handle.
        /// </summary>
        internal unsafe byte* WorkBuffer { get; }

        /// <summary>
        /// Allocation that holds the spec, which may begin inside it.
        /// </summary>
        internal unsafe void* SpecBuffer { get; }

        /// <summary>
        /// When overridden in a derived class, executes the code required to free the handle.
        /// </summary>
        /// <returns>true if the handle is released successfully; otherwise, in the event of a catastrophic failure, false. In this case, it generates a ReleaseHandleFailed Managed Debugging Assistant.</returns>
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        protected override unsafe bool ReleaseHandle()
        {

            if ((System.IntPtr)WorkBuffer != System.IntPtr.Zero)
            {
                UnsafeNativeMethods.ippFree(WorkBuffer);
            }
            if (handle != System.IntPtr.Zero)
            {
                UnsafeNativeMethods.ippFree(SpecBuffer);
            }
            return true;
        }
    }

    /// <summary>
    /// Specification handle for Fast Fourier Transform on 2D complex 32 bit floating point data.
    /// </summary>
    public class FFTSpecHandle_C_32fc : FourierSpecHandle
    {
        /// <summary>
        /// Initialises a new instance of the FFTSpecHandle class for 2D complex float point data.
        /// </summary>
        /// <param name="width">Image width.</param>
        /// <param name="height">Image height.</param>
        /// <param name="flag">Bit-field value for custom options.</param>
        /// <param name="hint">Enumerator value to select preferable implementation.</param>
        public unsafe FFTSpecHandle_C_32fc(int width, int height, FourierFlag flag, IppHintAlgorithm hint)
        {
            if (flag == FourierFlag.Undefined)
                throw new System.ArgumentException("Value of FourierFlag not initialised.", nameof(flag));

            Width = width;
            Height = height;
            // The orders are truncated to whole numbers. A width of 256 gives OrderX 8, while a
            // width of 300 also gives 8, so the transform would cover only 256 columns.
            OrderX = (int)Log2(width);
            OrderY = (int)Log2(height);
            int specSize, initBufferSize, workBufferSize;

            // The X and Y orders are passed separately, which means the width and height may
            // differ.
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippiFFTGetSize_C_32fc(OrderX, OrderY, (int)flag, hint, &specSize, &initBufferSize, &workBufferSize));

            UnsafeNativeMethods.IppiFFTSpec_C_32fc* ptr = (UnsafeNativeMethods.IppiFFTSpec_C_32fc*)UnsafeNativeMethods.ippMalloc(specSize);

            void* pInitBuffer = null;
            if (initBufferSize > 0)
            {
                pInitBuffer = UnsafeNativeMethods.ippMalloc(initBufferSize);
            }
            if (workBufferSize > 0)
            {
                WorkBuffer = (byte*)UnsafeNativeMethods.ippMalloc(workBufferSize);
            }

            // The spec is built from the truncated orders, not from Width and Height.
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippiFFTInit_C_32fc(OrderX, OrderY, (int)flag, hint, ptr, (int*)pInitBuffer));

            if (initBufferSize > 0)
            {
                UnsafeNativeMethods.ippFree(pInitBuffer);
            }
            // The handle is set only after init has succeeded.
            this.SetHandle((System.IntPtr)ptr);
        }
        /// <summary>
        /// Internal buffer handle.
        /// </summary>
        internal unsafe byte* WorkBuffer { get; }
        /// <summary>
        /// Order in x for Fourier transform calculated as 2log(width).
        /// </summary>
        public int OrderX { get; }
        /// <summary>
        /// Order in y for Fourier transform calculated as 2log(height).
        /// </summary>
        public int OrderY { get; }
        /// <summary>
        /// Image width. (Must be power of 2).
        /// </summary>
        public int Width { get; }
        /// <summary>
        /// Image height. (Must be power of 2).
        /// </summary>
        public int Height { get; }
        /// <summary>
        /// When overridden in a derived class, executes the code required to free the handle.
        /// </summary>
        /// <returns>true if the handle is released successfully; otherwise, in the event of a catastrophic failure, false. In this case, it generates a ReleaseHandleFailed Managed Debugging Assistant.</returns>
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        protected override unsafe bool ReleaseHandle()
        {
            if ((System.IntPtr)WorkBuffer != System.IntPtr.Zero)
            {
                UnsafeNativeMethods.ippFree(WorkBuffer);
            }
            if (handle != System.IntPtr.Zero)
            {
                UnsafeNativeMethods.ippFree(handle.ToPointer());
            }
            return true;
        }

        /// <summary>
        /// Computed in floating point. For a power of two the result is expected to be a whole
        /// number before truncation.
        /// </summary>
        private static double Log2(double value)
        {
            return System.Math.Log(value) / System.Math.Log(2);
        }
    }

    /// <summary>
    /// Specification handle for Discrete Fourier Transform on 2D complex 32 bit floating point data.
    /// </summary>
    public class DFTSpecHandle_C_32fc : FourierSpecHandle
    {
        /// <summary>
        /// Initialises a new instance the DFTSpecHandle class for 2D complex floating point data.
        /// </summary>
        /// <param name="width">Size of image in along X.</param>
        /// <param name="height">Size of image in along Y.</param>
        /// <param name="flag">Bit-field value used to select different options.</param>
        /// <param name="hint">Enumerator value to select implementations for preferred calculation methods.</param>
        public unsafe DFTSpecHandle_C_32fc(int width, int height, FourierFlag flag, IppHintAlgorithm hint)
        {
            if (flag == FourierFlag.Undefined)
                throw new System.ArgumentException("Value of FourierFlag not initialised.", nameof(flag));

            Width = width;
            Height = height;

            int specSize, initBufferSize, workBufferSize;
            // The DFT takes the actual size through roiSize, so the dimensions are not rounded
            // down to a power of two.
            IppiSize roiSize = new IppiSize(width, height);

            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippiDFTGetSize_C_32fc(roiSize, (int)flag, hint, &specSize, &initBufferSize, &workBufferSize));

            UnsafeNativeMethods.IppiDFTSpec_C_32fc* ptr = (UnsafeNativeMethods.IppiDFTSpec_C_32fc*)UnsafeNativeMethods.ippMalloc(specSize);

            void* pInitBuffer = null;
            if (initBufferSize > 0)
            {
                pInitBuffer = UnsafeNativeMethods.ippMalloc(initBufferSize);
            }
            if (workBufferSize > 0)
            {
                WorkBuffer = (byte*)UnsafeNativeMethods.ippMalloc(workBufferSize);
            }

            // If init throws, the buffers allocated above stay allocated.
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippiDFTInit_C_32fc(roiSize, (int)flag, hint, ptr, (int*)pInitBuffer));

            if (initBufferSize > 0)
            {
                UnsafeNativeMethods.ippFree(pInitBuffer);
            }
            // The handle is set last, so only a fully initialised spec is ever released.
            this.SetHandle((System.IntPtr)ptr);
        }
        /// <summary>
        /// When overridden in a derived class, executes the code required to free the handle.
        /// </summary>
        /// <returns>true if the handle is released successfully; otherwise, in the event of a catastrophic failure, false. In this case, it generates a ReleaseHandleFailed Managed Debugging Assistant.</returns>
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        protected override unsafe bool ReleaseHandle()
        {
            if ((System.IntPtr)WorkBuffer != System.IntPtr.Zero)
            {
                UnsafeNativeMethods.ippFree(WorkBuffer);
            }
            if (handle != System.IntPtr.Zero)
            {
                UnsafeNativeMethods.ippFree(handle.ToPointer());
            }
            return true;
        }

        /// <summary>
        /// Internal buffer handle.
        /// </summary>
        internal unsafe byte* WorkBuffer { get; }

        /// <summary>
        /// Image width. (Must be power of 2).
        /// </summary>
        public int Width { get; }
        /// <summary>
        /// Image height. (Must be power of 2).
        /// </summary>
        public int Height { get; }
    }
}
