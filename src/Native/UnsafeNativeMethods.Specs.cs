namespace NORVOLOR.Intel.IPP.Native
{
    /// <summary>
    /// Opaque native spec and state types. They are only ever reached through pointers to memory
    /// the native library sizes and fills, so they hold no fields.
    /// </summary>
    internal static partial class UnsafeNativeMethods
    {
        internal struct IppiMorphState { }
        internal struct IppiMorphAdvState { }
        internal struct IppLZOState_8u { }
        internal struct IppiDFTSpec_C_32fc { }
        internal struct IppiFFTSpec_C_32fc { }
        internal struct IppiHistogramSpec { }
        internal struct IppiResizeSpec_32f { }
        internal struct IppsDFTSpec_C_64f { }
        internal struct IppsDFTSpec_C_64fc { }
        internal struct IppsFFTSpec_C_64f { }
        internal struct IppFilterGaussianSpec { }
        internal struct IppiFilterBorderSpec { }
        internal struct IppiLUT_Spec { }
    }
}
