/*
 * Chooses how convolution is computed: automatically, directly, or through FFT.
 */
namespace NORVOLOR.Intel.IPP
{
    public enum IppAlgType : int
    {
		IppAlgAuto         = 0,
		IppAlgDirect       = 1,
		IppAlgFFT          = 2,
		IppAlgMask         = 0xFF
    }
}
