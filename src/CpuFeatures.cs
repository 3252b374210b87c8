/*
 * Declares a set of processor feature flags stored in 64 bits. Single-bit members can be combined
 * with bitwise OR and tested with a mask.
 */
namespace NORVOLOR.Intel.IPP
{
    using System;

    /// <summary>
    /// With [Flags], ToString prints a combined value as its member names, so SSE | SSE2 (0x6)
    /// prints as "SSE, SSE2".
    /// </summary>
    [Flags]
    public enum CpuFeatures : ulong
    {
        /// <summary>
        /// Zero means no feature bit is set; a mask test against None is always true.
        /// </summary>
        None = 0,
        MMX = 0x0000000000000001,
        SSE = 0x0000000000000002,
        SSE2 = 0x0000000000000004,
        SSE3 = 0x0000000000000008,
        SSSE3 = 0x0000000000000010,
        MOVBE = 0x0000000000000020,
        SSE41 = 0x0000000000000040,
        SSE42 = 0x0000000000000080,
        AVX = 0x0000000000000100,
        AVX_ENABLEDBYOS = 0x0000000000000200,
        AES = 0x0000000000000400,
        CLMUL = 0x0000000000000800,
        ABR = 0x0000000000001000,
        RDRAND = 0x0000000000002000,
        F16C = 0x0000000000004000,
        AVX2 = 0x0000000000008000,
        ADCOX = 0x0000000000010000,
        RDSEED = 0x0000000000020000,
        PREFETCHW = 0x0000000000040000,
        SHA = 0x0000000000080000,
        AVX512F = 0x0000000000100000,
        AVX512CD = 0x0000000000200000,
        AVX512ER = 0x0000000000400000,
        AVX512PF = 0x0000000000800000,
        AVX512BW = 0x0000000001000000,
        AVX512DQ = 0x0000000002000000,
        AVX512VL = 0x0000000004000000,
        AVX512VBMI = 0x0000000008000000,
        MPX = 0x0000000010000000,
        AVX512_4FMADDPS = 0x0000000020000000,
        AVX512_4VNNIW = 0x0000000040000000,
        KNC = 0x0000000080000000,
        AVX512IFMA = 0x0000000100000000,
        /// <summary>
        /// Uses the top bit, apart from the feature bits, which count up from bit 0.
        /// </summary>
        NOCHECK = 0x8000000000000000,
        /// <summary>
        /// This member is not a single bit, so HasFlag with it is true only when every one of its
        /// bits is set.
        /// </summary>
        GETINFO_A = 0x616F666E69746567,
        AVX512_ENABLEDBYOS = 0x0000000200000000,
        AVX512VPOPCNTDQ = 0x0000000400000000,
        AVX512_BITALG = 0x0000000800000000,
    }
}
