using System;
using NORVOLOR.Intel.IPP.Native;
using Microsoft.Win32.SafeHandles;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;

namespace NORVOLOR.Intel.IPP
{
    /// <summary>
    /// Abstract base class for Intel® IPP Resize specification structures.
    /// </summary>
    public abstract class ResizeSpecHandle : SafeHandle
    {
        /// <summary>
        /// Initialises the <see cref="ResizeSpecHandle"/> class.
        /// </summary>
        static ResizeSpecHandle()
        {
            IppUtils.Init();
        }

        /// <summary>
        /// Initialise class members
        /// </summary>
        /// <param name="srcWidth">Width of source image</param>
        /// <param name="srcHeight">Height of source image</param>
        /// <param name="dstWidth">Width of destination image</param>
        /// <param name="dstHeight">Height of destination image</param>
        /// <param name="numberOfChannels">Number of channels</param>
        /// <param name="interpolation">Resize interpolation type</param>
        protected ResizeSpecHandle(int srcWidth, int srcHeight, int dstWidth, int dstHeight, byte numberOfChannels,
                                   IppiInterpolationTypes interpolation)
            : base(IntPtr.Zero, true)
        {
            this.SrcSize = new IppiSize(srcWidth, srcHeight);
            this.DstSize = new IppiSize(dstWidth, dstHeight);
            this.NumberOfChannels = numberOfChannels;
            this.Interpolation = interpolation;
        }

        /// <inheritdoc />
        public override bool IsInvalid { get { return handle == IntPtr.Zero; } }

        /// <summary>
        /// Size of source image
        /// </summary>
        public IppiSize SrcSize { get; private set; }
        
        /// <summary>
        /// Size of destination image
        /// </summary>
        public IppiSize DstSize { get; private set; }
        
        /// <summary>
        /// Number of channels
        /// </summary>
        public byte NumberOfChannels { get; private set; }
        
        /// <summary>
        /// Resize interpolation type
        /// </summary>
        public IppiInterpolationTypes Interpolation { get; private set; }

        internal unsafe byte* WorkBuffer { get; private set; }

        /// <summary>
        /// Initalise the base class fields
        /// </summary>
        /// <param name="pSpec">Pointer to the Ipp/CT Resize Spec structure</param>
        /// <param name="bufSize">Internal buffer size in bytes</param>
        protected unsafe void Initialize(void* pSpec, int bufSize)
        {
            this.SetHandle((IntPtr)pSpec);
            this.WorkBuffer = UnsafeNativeMethods.ippsMalloc_8u(bufSize);
        }

        /// <inheritdoc />
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        protected override unsafe bool ReleaseHandle()
        {
            if (this.WorkBuffer != null)
            {
                UnsafeNativeMethods.ippsFree(WorkBuffer);
            }

            if (this.handle != IntPtr.Zero)
            {
                UnsafeNativeMethods.ippsFree(this.handle.ToPointer());
            }

            return true;
        }
    }

    /// <summary>
    /// Structure holding parameters used during allocation and initialisation of 
    /// 8-bit unsigned Intel® IPP Resize context.
    /// </summary>
    public class ResizeSpecHandle_8u : ResizeSpecHandle
    {
        /// <summary>
        /// Initalise class members and context structures
        /// </summary>
        /// <param name="srcWidth">Width of source image</param>
        /// <param name="srcHeight">Height of source image</param>
        /// <param name="dstWidth">Width of destination image</param>
        /// <param name="dstHeight">Height of destination image</param>
        /// <param name="numberOfChannels">Number of channels</param>
        /// <param name="interpolation">Resize interpolation type</param>
        public unsafe ResizeSpecHandle_8u(int srcWidth, int srcHeight, int dstWidth, int dstHeight,
                                         byte numberOfChannels, IppiInterpolationTypes interpolation)
            : base(srcWidth, srcHeight, dstWidth, dstHeight, numberOfChannels, interpolation)
        {
            int specSize, initBufferSize;

            // The init-buffer size out of this call is read but not used further; only the spec
            // size matters here.
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippiResizeGetSize_8u(this.SrcSize, this.DstSize, (int)interpolation, 0, &specSize, &initBufferSize));
            var pSpec = (UnsafeNativeMethods.IppiResizeSpec_32f*)UnsafeNativeMethods.ippsMalloc_8u(specSize);

            try
            {
                // Each interpolation has its own native init; the spec must be set up by one of
                // them before the mode or buffer size is queried.
                switch (this.Interpolation)
                {
                    case IppiInterpolationTypes.NearestNeighbor:
                        IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippiResizeNearestInit_8u(this.SrcSize, this.DstSize, pSpec));
                        break;
                    case IppiInterpolationTypes.Linear:
                        IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippiResizeLinearInit_8u(this.SrcSize, this.DstSize, pSpec));
                        break;
                    case IppiInterpolationTypes.SuperSampling:
                        IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippiResizeSuperInit_8u (this.SrcSize, this.DstSize, pSpec));
                        break;
                    default:
                        // Any other interpolation value is refused here, and the catch below frees
                        // the spec first.
                        throw new ArgumentException("Interpolation type not implemented.", "interpolation");
                }

                // The accurate hint is set on every spec, whatever the interpolation.
                IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippiResizeSetMode(IppHintAlgorithm.Accurate, pSpec));

                int bufferSize;
                // The working-buffer size depends on the initialised spec, the destination size
                // and the channel count, so it can only be asked for now.
                IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippiResizeGetBufferSize_8u(pSpec, this.DstSize, numberOfChannels, &bufferSize));
                // Ownership of the spec passes to the handle only here, at the end, so any earlier
                // failure leaves the spec to the catch below.
                Initialize(pSpec, bufferSize);
            }
            catch
            {
                // Frees the spec that no handle owns yet, then rethrows the original exception.
                UnsafeNativeMethods.ippsFree(pSpec);
                throw;
            }
        }
    }

    /// <summary>
    /// Structure holding parameters used during allocation and initialisation of 
    /// 16-bit signed Intel® IPP Resize context.
    /// </summary>
    public class ResizeSpecHandle_16s : ResizeSpecHandle
    {
        /// <summary>
        /// Initalise class members and context structures
        /// </summary>
        /// <param name="srcWidth">Width of source image</param>
        /// <param name="srcHeight">Height of source image</param>
        /// <param name="dstWidth">Width of destination image</param>
        /// <param name="dstHeight">Height of destination image</param>
        /// <param name="numberOfChannels">Number of channels</param>
        /// <param name="interpolation">Resize interpolation type</param>
        public unsafe ResizeSpecHandle_16s(int srcWidth, int srcHeight, int dstWidth, int dstHeight,
                                         byte numberOfChannels, IppiInterpolationTypes interpolation)
            : base(srcWidth, srcHeight, dstWidth, dstHeight, numberOfChannels, interpolation)
        {
            int specSize, initBufferSize;

            // Same order as the 8-bit handle: query sizes, allocate the spec, initialise it, set
            // the mode, then size the work buffer.
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippiResizeGetSize_16s(this.SrcSize, this.DstSize, (int)interpolation, 0, &specSize, &initBufferSize));
            var pSpec = (UnsafeNativeMethods.IppiResizeSpec_32f*)UnsafeNativeMethods.ippsMalloc_8u(specSize);

            try
            {
                switch (this.Interpolation)
                {
                    case IppiInterpolationTypes.NearestNeighbor:
                        IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippiResizeNearestInit_16s(this.SrcSize, this.DstSize, pSpec));
                        break;
                    case IppiInterpolationTypes.Linear:
                        IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippiResizeLinearInit_16s(this.SrcSize, this.DstSize, pSpec));
                        break;
                    case IppiInterpolationTypes.SuperSampling:
                        IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippiResizeSuperInit_16s(this.SrcSize, this.DstSize, pSpec));
                        break;
                    default:
                        // Any other interpolation value is refused, and the catch frees the spec
                        // first.
                        throw new ArgumentException("Interpolation type not implemented.", "interpolation");
                }

                IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippiResizeSetMode(IppHintAlgorithm.Accurate, pSpec));

                int bufferSize;
                // Sized for the signed 16-bit variant with this destination size and channel
                // count.
                IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippiResizeGetBufferSize_16s(pSpec, this.DstSize, numberOfChannels, &bufferSize));
                Initialize(pSpec, bufferSize);
            }
            catch
            {
                // Frees the spec that no handle owns yet, then rethrows.
                UnsafeNativeMethods.ippsFree(pSpec);
                throw;
            }
        }
    }

    /// <summary>
    /// Structure holding parameters used during allocation and initialisation of 
    /// 16-bit unsigned Intel® IPP Resize context.
    /// </summary>
    public class ResizeSpecHandle_16u : ResizeSpecHandle
    {
        /// <summary>
        /// Initalise class members and context structures
        /// </summary>
        /// <param name="srcWidth">Width of source image</param>
        /// <param name="srcHeight">Height of source image</param>
        /// <param name="dstWidth">Width of destination image</param>
        /// <param name="dstHeight">Height of destination image</param>
        /// <param name="numberOfChannels">Number of channels</param>
        /// <param name="interpolation">Resize interpolation type</param>
        public unsafe ResizeSpecHandle_16u(int srcWidth, int srcHeight, int dstWidth, int dstHeight,
                                         byte numberOfChannels, IppiInterpolationTypes interpolation)
            : base(srcWidth, srcHeight, dstWidth, dstHeight, numberOfChannels, interpolation)
        {
            int specSize, initBufferSize;

            // Same order as the 8-bit handle: query sizes, allocate the spec, initialise it, set
            // the mode, then size the work buffer.
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippiResizeGetSize_16u(this.SrcSize, this.DstSize, (int)interpolation, 0, &specSize, &initBufferSize));
            var pSpec = (UnsafeNativeMethods.IppiResizeSpec_32f*)UnsafeNativeMethods.ippsMalloc_8u(specSize);

            try
            {
                switch (this.Interpolation)
                {
                    case IppiInterpolationTypes.NearestNeighbor:
                        IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippiResizeNearestInit_16u(this.SrcSize, this.DstSize, pSpec));
                        break;
                    case IppiInterpolationTypes.Linear:
                        IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippiResizeLinearInit_16u(this.SrcSize, this.DstSize, pSpec));
                        break;
                    case IppiInterpolationTypes.SuperSampling:
                        IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippiResizeSuperInit_16u(this.SrcSize, this.DstSize, pSpec));
                        break;
                    default:
                        // Any other interpolation value is refused, and the catch frees the spec
                        // first.
                        throw new ArgumentException("Interpolation type not implemented.", "interpolation");
                }

                IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippiResizeSetMode(IppHintAlgorithm.Accurate, pSpec));

                int bufferSize;
                // Sized for the unsigned 16-bit variant with this destination size and channel
                // count.
                IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippiResizeGetBufferSize_16u(pSpec, this.DstSize, numberOfChannels, &bufferSize));
                Initialize(pSpec, bufferSize);
            }
            catch
            {
                // Frees the spec that no handle owns yet, then rethrows.
                UnsafeNativeMethods.ippsFree(pSpec);
                throw;
            }
        }
    }

    /// <summary>
    /// Structure holding parameters used during allocation and initialisation of 
    /// 32-bit float Intel® IPP Resize context.
    /// </summary>
    public class ResizeSpecHandle_32f : ResizeSpecHandle
    {
        /// <summary>
        /// Initalise class members and context structures
        /// </summary>
        /// <param name="srcWidth">Width of source image</param>
        /// <param name="srcHeight">Height of source image</param>
        /// <param name="dstWidth">Width of destination image</param>
        /// <param name="dstHeight">Height of destination image</param>
        /// <param name="numberOfChannels">Number of channels</param>
        /// <param name="interpolation">Resize interpolation type</param>
        public unsafe ResizeSpecHandle_32f(int srcWidth, int srcHeight, int dstWidth, int dstHeight,
                                         byte numberOfChannels, IppiInterpolationTypes interpolation)
            : base(srcWidth, srcHeight, dstWidth, dstHeight, numberOfChannels, interpolation)
        {
            int specSize, initBufferSize;

            // Same order as the 8-bit handle: query sizes, allocate the spec, initialise it, set
            // the mode, then size the work buffer.
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippiResizeGetSize_32f(this.SrcSize, this.DstSize, (int)interpolation, 0, &specSize, &initBufferSize));
            var pSpec = (UnsafeNativeMethods.IppiResizeSpec_32f*)UnsafeNativeMethods.ippsMalloc_8u(specSize);

            try
            {
                switch (this.Interpolation)
                {
                    case IppiInterpolationTypes.NearestNeighbor:
                        IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippiResizeNearestInit_32f(this.SrcSize, this.DstSize, pSpec));
                        break;
                    case IppiInterpolationTypes.Linear:
                        IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippiResizeLinearInit_32f(this.SrcSize, this.DstSize, pSpec));
                        break;
                    case IppiInterpolationTypes.SuperSampling:
                        IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippiResizeSuperInit_32f(this.SrcSize, this.DstSize, pSpec));
                        break;
                    default:
                        // Any other interpolation value is refused, and the catch frees the spec
                        // first.
                        throw new ArgumentException("Interpolation type not implemented.", "interpolation");
                }

                IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippiResizeSetMode(IppHintAlgorithm.Accurate, pSpec));

                int bufferSize;
                // Sized for the 32-bit float variant with this destination size and channel count.
                IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippiResizeGetBufferSize_32f(pSpec, this.DstSize, numberOfChannels, &bufferSize));
                Initialize(pSpec, bufferSize);
            }
            catch
            {
                // Frees the spec that no handle owns yet, then rethrows.
                UnsafeNativeMethods.ippsFree(pSpec);
                throw;
            }
        }
    }
}
