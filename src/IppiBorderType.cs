/*
 * Border kinds 0 to 7 each select one handling, while bits from 0x10 upward mark which sides lie
 * in memory.
 */
namespace NORVOLOR.Intel.IPP
{
    public enum IppiBorderType
    {
        Unknown = 0,
        Replicated = 1,
        Wrap = 2,
        Mirror = 3,
        MirrorR = 4,
        Default = 5,
        Const = 6,
        Transp = 7,
        InMemTop = 0x10,
        InMemBottom = 0x20,
        InMemLeft = 0x40,
        InMemRight = 0x80,
        /// <summary>
        /// InMem is the OR of the four InMem side bits.
        /// </summary>
        InMem = 0xF0,
        FirstStageInMemTop = 0x100,
        FirstStageInMemBottom = 0x200,
        FirstStageInMemLeft = 0x400,
        FirstStageInMemRight = 0x800,
        FirstStageInMem = 0xF00
    }
}
