/*
 * Codes element types for native calls. After Ipp1u at 0, real and complex ('c') types alternate,
 * with real types on odd codes; IppUndef is -1.
 */
namespace NORVOLOR.Intel.IPP
{
	public enum IppDataType : int
	{
		IppUndef = -1,

		Ipp1u    = 0,    // instead of IppBin

		Ipp8u    = 1,

		Ipp8uc   = 2,

		Ipp8s    = 3,

		Ipp8sc   = 4,

		Ipp16u   = 5,

		Ipp16uc  = 6,

		Ipp16s   = 7,

		Ipp16sc  = 8,

		Ipp32u   = 9,

		Ipp32uc  = 10,

		Ipp32s   = 11,

		Ipp32sc  = 12,

		Ipp32f   = 13,

		Ipp32fc  = 14,

		Ipp64u   = 15,

		Ipp64uc  = 16,

		Ipp64s   = 17,

		Ipp64sc  = 18,

		Ipp64f   = 19,

		Ipp64fc  = 20
	}
}
