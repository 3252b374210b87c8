/*
 * The two decimal digits of each value repeat its name, e.g. Size1x3 is 13.
 */
namespace NORVOLOR.Intel.IPP
{
    public enum IppiMaskSize
    {
        Unknown = 0,
        Size1x3 = 13,
        Size1x5 = 15,
        Size3x1 = 31,
        Size3x3 = 33,
        Size5x1 = 51,
        Size5x5 = 55
    }
}
