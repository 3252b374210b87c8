/*
 * Lists five comparison operators as integers from 0 (less-than) to 4 (greater-than).
 */
namespace NORVOLOR.Intel.IPP
{
	public enum IppCmpOp : int
	{
		LessThan       = 0,

		LessThanOrEqual    = 1,

		Equal              = 2,

		GreaterThanOrEqual = 3,

		GreaterThan        = 4
	}
}
