/*
 * Rounding choices for float-to-integer conversion; HintAccurate is 16, outside the 0 to 2 range
 * of the others.
 */
namespace NORVOLOR.Intel.IPP
{
    public enum IppRoundMode : int
    {
		Zero = 0,
		Near = 1,
		Financial = 2,
		HintAccurate = 16
	}
}
