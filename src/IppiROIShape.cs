/*
 * ROI shapes use bits 16 to 23; Mask 0xFF0000 covers Valid and Same.
 */
namespace NORVOLOR.Intel.IPP
{
    public enum IppiROIShape
    {
        Full = 0,
        Valid = 0x10000,
        Same = 0x20000,
        Mask = 0xFF0000
    }
}
