/*
 * Accuracy hint for statistics calls such as Mean, where None (0) is the default.
 */
namespace NORVOLOR.Intel.IPP
{
	public enum IppHintAlgorithm : int
	{
		None,

		Fast,

		Accurate
	}
}
