using System;
using NORVOLOR.Intel.IPP.Native;
using Microsoft.Win32.SafeHandles;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;

namespace NORVOLOR.Intel.IPP
{
    /// <summary>
    /// Abstract base class for Intel® IPP Morphology specification structures.
    /// </summary>
    public abstract class MorphologySpecHandle : SafeHandle
    {
        /// <summary>
        /// Initialises the <see cref="MorphologySpecHandle"/> class.
        /// </summary>
        static MorphologySpecHandle()
        {
            IppUtils.Init();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MorphologySpecHandle"/> structure.
        /// </summary>
        /// <param name="roiSize">Size of voxel to apply morphological filter to</param>
        /// <param name="maskSize">Size of morphological operator structuring element</param>
        /// <param name="borderType">Type of border to apply morphological filter across</param>
        /// <param name="borderValue">Value of border pixels, where required</param>
        protected MorphologySpecHandle(IppiSize roiSize, IppiSize maskSize, IppiBorderType borderType,
                                       byte borderValue)
            : base(IntPtr.Zero, true)
        {
            this.RoiSize = roiSize;
            this.MaskSize = maskSize;
            this.BorderType = borderType;
            this.BorderValue = borderValue;
        }

        /// <inheritdoc />
        public override bool IsInvalid { get { return handle == IntPtr.Zero; } }

        /// <summary>
        /// Size of voxel to apply morphological filter to
        /// </summary>
        public IppiSize RoiSize { get; private set; }

        /// <summary>
        /// Size of morphological operator structuring element
        /// </summary>
        public IppiSize MaskSize { get; private set; }

        /// <summary>
        /// Type of border to apply morphological filter across
        /// </summary>
        public IppiBorderType BorderType { get; private set; }

        /// <summary>
        /// Value of border pixels, where required
        /// </summary>
        public byte BorderValue { get; private set; }
        
        internal unsafe byte* WorkBuffer { get; private set; }

        /// <summary>
        /// Initalise the base class fields
        /// </summary>
        /// <param name="pSpec">Pointer to the Ipp/CT Morphology Spec structure</param>
        /// <param name="bufSize">Internal buffer size in bytes</param>
        protected unsafe void Initialise(void* pSpec, int bufSize)
        {
            // Once the handle is set, ReleaseHandle owns the spec memory and frees it with the
            // work buffer.
            this.SetHandle((IntPtr)pSpec);
            // The work buffer is allocated apart from the spec, and ReleaseHandle frees both.
            this.WorkBuffer = UnsafeNativeMethods.ippsMalloc_8u(bufSize);
        }

        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        #region SafeHandleZeroOrMinusOneIsInvalid Overrides

        /// <inheritdoc />
        protected override unsafe bool ReleaseHandle()
        {
            // Either pointer may still be null or zero if construction failed part way, so each is
            // checked before freeing.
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

        #endregion
    }

    /// <summary>
    /// Structure holding parameters used during allocation and initialisation of 
    /// 8-bit unsigned Intel® IPP Morphological context.
    /// </summary>
    public class MorphologySpecHandle_8u : MorphologySpecHandle
    {
        /// <summary>
        /// Initalise class members and context structures
        /// </summary>
        /// <param name="roiSize">Size of voxel to apply morphological filter to</param>
        /// <param name="maskSize">Size of morphological operator structuring element</param>
        /// <param name="mask">Morphological operator structuring element</param>
        /// <param name="borderType">Type of border to apply morphological filter across</param>
        /// <param name="borderValue">Value of border pixels, where required</param>
        public unsafe MorphologySpecHandle_8u(IppiSize roiSize, IppiSize maskSize, byte[] mask,
                                            IppiBorderType borderType, byte borderValue)
            : base(roiSize, maskSize, borderType, borderValue)
        {
            // store morphological operator
            this.Mask = mask;

            int specSize, bufferSize;

            // get internal buffer sizes
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippiMorphAdvGetSize_8u_C1R(this.RoiSize, this.MaskSize, &specSize, &bufferSize));

            // allocate context structure and initialise
            var pSpec = (UnsafeNativeMethods.IppiMorphAdvState*)UnsafeNativeMethods.ippsMalloc_8u(specSize);

            // Pins the mask array so the native init reads it in place; an empty array throws here
            // before any native call.
            fixed (byte* pMask = &mask[0])
            {
                try
                {
                    Initialise(pSpec, bufferSize);
                    // The spec and work buffer must both exist before this call, since init writes
                    // into the work buffer.
                    IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippiMorphAdvInit_8u_C1R(this.RoiSize, pMask,
                                             this.MaskSize, pSpec, base.WorkBuffer));
                }
                catch
                {
                    this.Dispose();
                    throw;
                }
            }
        }

        /// <summary>
        /// Morphological operator structuring element
        /// </summary>
        public byte[] Mask { get; private set; }
    }
}
