/*
 * Names the normalization choices for forward and inverse Fourier transforms, each a separate bit.
 */
namespace NORVOLOR.Intel.IPP
{
    public enum FourierFlag
    {
        Undefined = 0,
        DivFwdByN = 0x01,
        DivInvByN = 0x02,
        DivBySqrtN = 0x04,
        NoDivByAny = 0x08,
    }
}
