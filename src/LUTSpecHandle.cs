/*
 * Wraps native lookup-table spec memory in SafeHandle subclasses, so the runtime's handle lifetime
 * controls when it is freed. Each typed constructor asks the native library for the spec size for
 * its element type and allocates that many bytes. It then fills the spec from the caller's value
 * and level tables and only then stores the pointer with SetHandle. The base class keeps the size
 * and interpolation and frees the pointer with ippFree in ReleaseHandle. Its static constructor
 * runs IppUtils.Init before any handle exists.
 */
namespace NORVOLOR.Intel.IPP
{
    using System;
    using System.Runtime.ConstrainedExecution;
    using System.Runtime.InteropServices;
    using NORVOLOR.Intel.IPP.Native;
    
    public abstract unsafe class LUTSpecHandle : SafeHandle
    {
        /// <summary>
        /// This runs before the first instance is built, so library setup comes before any native
        /// call a subclass makes.
        /// </summary>
        static LUTSpecHandle() 
        {
            IppUtils.Init();
        }

        /// <summary>
        /// The handle starts at IntPtr.Zero with ownership set, so it counts as invalid until a
        /// subclass calls SetHandle.
        /// </summary>
        protected LUTSpecHandle(IppiSize size, IppiInterpolationTypes interpolation) : base(IntPtr.Zero, true)
        {
            Size = size;
            Interpolation = interpolation;
        }

        /// <summary>
        /// SafeHandle never calls ReleaseHandle while this returns true, so a handle whose setup
        /// failed frees nothing.
        /// </summary>
        public override bool IsInvalid
        {
            get
            {
                return handle == IntPtr.Zero;
            }
        }

        internal IppiSize Size { get; private set; }

        internal IppiInterpolationTypes Interpolation { get; private set; }

        /// <summary>
        /// This runs on Dispose or finalization under a reliability contract, so it must not throw;
        /// it reports success by returning true.
        /// </summary>
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        protected override bool ReleaseHandle()
        {
            if (handle != IntPtr.Zero)
            {
                UnsafeNativeMethods.ippFree(handle.ToPointer());
            }
            return true;
        }
    }


    public unsafe class LUTSpecHandle_8u : LUTSpecHandle
    {
        /// <summary>
        /// The handle stays zero until the last line. If Init throws, the catch must free the raw
        /// pointer itself, because the handle would release nothing.
        /// </summary>
        public LUTSpecHandle_8u(IppiSize size, int* values, int* levels, int numLevels, uint numChannels, IppiInterpolationTypes interpolation)
            : base(size, interpolation)
        {
            int specSize;
            // GetSize reads numLevels by address and writes the byte count the spec needs into
            // specSize before allocation.
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippiLUT_GetSize(Interpolation, IppDataType.Ipp8u, numChannels, size, &numLevels, &specSize));

            // This pointer is owned only by this local variable until SetHandle hands it to the
            // handle.
            var spec = (UnsafeNativeMethods.IppiLUT_Spec*)UnsafeNativeMethods.ippMalloc(specSize);
            try
            {
                // &values and &levels act as one-element arrays of table pointers, so one value
                // table and one level table are supplied.
                IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippiLUT_Init_8u(Interpolation, 1u, size, &values, &levels, &numLevels, spec));
            }
            catch
            {
                UnsafeNativeMethods.ippFree(spec);
                // The bare throw rethrows the original exception, including the error from
                // VerifyIppStatus, after the memory is freed.
                throw;
            }

            // This is reached only after Init succeeds, so a stored handle never points at an
            // uninitialized spec.
            SetHandle((IntPtr)spec);
        }
    }

    public unsafe class LUTSpecHandle_16s : LUTSpecHandle
    {
        /// <summary>
        /// Follows the same size, allocate, init and store sequence as the 8u handle, with Ipp16s
        /// for sizing.
        /// </summary>
        public LUTSpecHandle_16s(IppiSize size, int* values, int* levels, int numLevels, uint numChannels, IppiInterpolationTypes interpolation)
            : base(size, interpolation)
        {
            int specSize;
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippiLUT_GetSize(Interpolation, IppDataType.Ipp16s, numChannels, size, &numLevels, &specSize));

            var spec = (UnsafeNativeMethods.IppiLUT_Spec*)UnsafeNativeMethods.ippMalloc(specSize);
            try
            {
                IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippiLUT_Init_16s(Interpolation, 1u, size, &values, &levels, &numLevels, spec));
            }
            catch
            {
               UnsafeNativeMethods.ippFree(spec);
                throw;
            }

            SetHandle((IntPtr)spec);
        }
    }

    public unsafe class LUTSpecHandle_16u : LUTSpecHandle
    {
        /// <summary>
        /// Follows the same sequence with Ipp16u, but forwards numChannels to Init as well as to
        /// GetSize.
        /// </summary>
        public LUTSpecHandle_16u(IppiSize size, int* values, int* levels, int numLevels, uint numChannels, IppiInterpolationTypes interpolation)
            : base(size, interpolation)
        {
            int specSize;
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippiLUT_GetSize(Interpolation, IppDataType.Ipp16u, numChannels, size, &numLevels, &specSize));

            var spec = (UnsafeNativeMethods.IppiLUT_Spec*)UnsafeNativeMethods.ippMalloc(specSize);
            try
            {
                IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippiLUT_Init_16u(Interpolation, numChannels, size, &values, &levels, &numLevels, spec));
            }
            catch
            {
                UnsafeNativeMethods.ippFree(spec);
                throw;
            }

            SetHandle((IntPtr)spec);
        }
    }

    public unsafe class LUTSpecHandle_32f : LUTSpecHandle
    {
        /// <summary>
        /// Float tables: values and levels are float pointers, and the spec is sized for Ipp32f
        /// with numChannels passed to both calls.
        /// </summary>
        public LUTSpecHandle_32f(IppiSize size, float* values, float* levels, int numLevels, uint numChannels, IppiInterpolationTypes interpolation)
            : base(size, interpolation)
        {
            int specSize;
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippiLUT_GetSize(Interpolation, IppDataType.Ipp32f, numChannels, size, &numLevels, &specSize));

            var spec = (UnsafeNativeMethods.IppiLUT_Spec*)UnsafeNativeMethods.ippMalloc(specSize);
            try
            {
                IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippiLUT_Init_32f(Interpolation, numChannels, size, &values, &levels, &numLevels, spec));
            }
            catch
            {
                UnsafeNativeMethods.ippFree(spec);
                throw;
            }

            SetHandle((IntPtr)spec);
        }
    }
}
