/*
 * Normalization options use bits 8 to 15; Mask 0xFF00 covers Norm and NormCoefficient.
 */
namespace NORVOLOR.Intel.IPP
{
    public enum IppiNormOp
    {
        None = 0,
        Norm = 0x100,
        NormCoefficient = 0x200,
        Mask = 0xFF00
    }
}
