/*
 * Stand-in for the native IPP library: core calls (initialisation, processor features, threads,
 * status strings, aligned memory). Replaces the core part of NORVOLOR.Native.IPP.dll.
 */
#include "ipp.h"
#include <unistd.h>
#if defined(__x86_64__) || defined(__i386__)
#include <cpuid.h>
#endif

static uint64_t cpu_features_mask;
static int thread_count;

IppStatus ippInit(void)
{
    return ippStsNoError;
}

#if defined(__x86_64__) || defined(__i386__)
/* Each feature bit of src/CpuFeatures.cs with the cpuid leaf, register (0 eax .. 3 edx) and bit. */
static const struct { uint64_t feature; unsigned leaf; int reg, bit; } cpu_bits[] = {
    { 1ull << 0, 1, 3, 23 },  { 1ull << 1, 1, 3, 25 },  { 1ull << 2, 1, 3, 26 },      /* MMX SSE SSE2 */
    { 1ull << 3, 1, 2, 0 },   { 1ull << 4, 1, 2, 9 },   { 1ull << 5, 1, 2, 22 },      /* SSE3 SSSE3 MOVBE */
    { 1ull << 6, 1, 2, 19 },  { 1ull << 7, 1, 2, 20 },  { 1ull << 8, 1, 2, 28 },      /* SSE41 SSE42 AVX */
    { 1ull << 10, 1, 2, 25 }, { 1ull << 11, 1, 2, 1 },  { 1ull << 13, 1, 2, 30 },     /* AES CLMUL RDRAND */
    { 1ull << 14, 1, 2, 29 }, { 1ull << 15, 7, 1, 5 },  { 1ull << 16, 7, 1, 19 },     /* F16C AVX2 ADCOX */
    { 1ull << 17, 7, 1, 18 }, { 1ull << 19, 7, 1, 29 }, { 1ull << 20, 7, 1, 16 },     /* RDSEED SHA AVX512F */
    { 1ull << 21, 7, 1, 28 }, { 1ull << 22, 7, 1, 27 }, { 1ull << 23, 7, 1, 26 },     /* AVX512CD ER PF */
    { 1ull << 24, 7, 1, 30 }, { 1ull << 25, 7, 1, 17 }, { 1ull << 26, 7, 1, 31 },     /* AVX512BW DQ VL */
    { 1ull << 27, 7, 2, 1 },  { 1ull << 28, 7, 1, 14 }, { 1ull << 29, 7, 3, 3 },      /* VBMI MPX 4FMADDPS */
    { 1ull << 30, 7, 3, 2 },  { 1ull << 32, 7, 1, 21 }, { 1ull << 34, 7, 2, 14 },     /* 4VNNIW IFMA VPOPCNTDQ */
    { 1ull << 35, 7, 2, 12 },                                                         /* BITALG */
    { 1ull << 12, 0x80000001u, 2, 5 }, { 1ull << 18, 0x80000001u, 2, 8 },             /* ABR PREFETCHW */
};

static uint64_t read_cpu_features(void)
{
    unsigned regs[3][4] = { { 0 } }, max = __get_cpuid_max(0, 0), maxExt = __get_cpuid_max(0x80000000u, 0);
    uint64_t mask = 0;
    if (max >= 1) __cpuid_count(1, 0, regs[0][0], regs[0][1], regs[0][2], regs[0][3]);
    if (max >= 7) __cpuid_count(7, 0, regs[1][0], regs[1][1], regs[1][2], regs[1][3]);
    if (maxExt >= 0x80000001u) __cpuid(0x80000001u, regs[2][0], regs[2][1], regs[2][2], regs[2][3]);
    for (size_t i = 0; i < sizeof cpu_bits / sizeof cpu_bits[0]; i++) {
        unsigned *r = regs[cpu_bits[i].leaf == 1 ? 0 : cpu_bits[i].leaf == 7 ? 1 : 2];
        if (r[cpu_bits[i].reg] >> cpu_bits[i].bit & 1) mask |= cpu_bits[i].feature;
    }
    if (regs[0][2] >> 27 & 1) { /* OSXSAVE: ask the operating system which register states it saves */
        unsigned lo, hi;
        __asm__ volatile("xgetbv" : "=a"(lo), "=d"(hi) : "c"(0));
        if ((lo & 0x6) == 0x6) mask |= 1ull << 9;     /* AVX_ENABLEDBYOS */
        if ((lo & 0xE6) == 0xE6) mask |= 1ull << 33;  /* AVX512_ENABLEDBYOS */
    }
    return mask;
}
#endif

IppStatus ippGetCpuFeatures(uint64_t *pFeaturesMask, Ipp32u *pCpuidInfoRegs)
{
    CHECK_PTR(pFeaturesMask);
    *pFeaturesMask = 0;
    if (pCpuidInfoRegs) memset(pCpuidInfoRegs, 0, 4 * sizeof(Ipp32u));
#if defined(__x86_64__) || defined(__i386__)
    *pFeaturesMask = read_cpu_features();
    if (pCpuidInfoRegs && __get_cpuid_max(0, 0) >= 1)
        __cpuid(1, pCpuidInfoRegs[0], pCpuidInfoRegs[1], pCpuidInfoRegs[2], pCpuidInfoRegs[3]);
#endif
    return ippStsNoError;
}

IppStatus ippSetCpuFeatures(uint64_t featuresMask)
{
    cpu_features_mask = featuresMask;
    return ippStsNoError;
}

IppStatus ippGetNumThreads(int *pNumThreads)
{
    CHECK_PTR(pNumThreads);
    if (thread_count < 1) {
        long n = sysconf(_SC_NPROCESSORS_ONLN);
        thread_count = n > 0 ? (int)n : 1;
    }
    *pNumThreads = thread_count;
    return ippStsNoError;
}

IppStatus ippSetNumThreads(int numThreads)
{
    if (numThreads < 1) return ippStsSizeErr;
    thread_count = numThreads;
    return ippStsNoError;
}

const char *ippGetStatusString(IppStatus code)
{
    switch (code) {
    case ippStsNoError: return "No error";
    case ippStsDivByZero: return "Warning: a divisor was zero";
    case ippStsErr: return "Error";
    case ippStsBadArgErr: return "Bad argument";
    case ippStsSizeErr: return "Size error: a length or ROI dimension is out of range";
    case ippStsNullPtrErr: return "Null pointer";
    case ippStsMemAllocErr: return "Memory allocation failed or a buffer is too small";
    case ippStsDivByZeroErr: return "Division by zero";
    case ippStsOutOfRangeErr: return "Argument out of range";
    case ippStsNotSupportedModeErr: return "Mode not supported";
    case ippStsStepErr: return "Step smaller than one row";
    case ippStsFftOrderErr: return "Invalid FFT order";
    case ippStsFftFlagErr: return "Invalid Fourier transform flag";
    case ippStsMirrorFlipErr: return "Invalid mirror axis";
    case ippStsInterpolationErr: return "Invalid interpolation";
    case ippStsMaskSizeErr: return "Invalid mask size";
    case ippStsDivisorErr: return "The divisor is zero";
    case ippStsNumChannelsErr: return "Unsupported number of channels";
    case ippStsChannelOrderErr: return "Invalid channel order";
    case ippStsLUTNofLevelsErr: return "A look-up table needs at least two levels";
    case ippStsHistoNofLevelsErr: return "A histogram needs at least two levels";
    case ippStsLzoBrokenStreamErr: return "The LZO stream is broken";
    case ippStsBorderErr: return "Invalid border type";
    default: return "Unknown status code";
    }
}

void *ipp_stub_alloc(int64_t bytes)
{
    void *p = NULL;
    if (bytes < 1 || posix_memalign(&p, 64, (size_t)((bytes + 63) / 64 * 64)) != 0) return NULL;
    return p;
}

void *ippMalloc(int length) { return ipp_stub_alloc(length); }
void ippFree(void *ptr) { free(ptr); }
void ippsFree(void *ptr) { free(ptr); }
Ipp8u *ippsMalloc_8u(int len) { return ipp_stub_alloc(len); }
Ipp16u *ippsMalloc_16u(int len) { return ipp_stub_alloc((int64_t)len * 2); }
Ipp32f *ippsMalloc_32f(int len) { return ipp_stub_alloc((int64_t)len * 4); }
Ipp64f *ippsMalloc_64f(int len) { return ipp_stub_alloc((int64_t)len * 8); }
Ipp64s *ippsMalloc_64s(int len) { return ipp_stub_alloc((int64_t)len * 8); }
