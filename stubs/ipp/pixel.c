/*
 * Stand-in for the native IPP library: pixel operations of ImageProcessing (arithmetic, scaling,
 * conversion, copy, channels, mirror, logic, compare, thresholds). Replaces that part of
 * NORVOLOR.Native.IPP.dll. Steps are row strides in bytes; roi below 1 is SizeError, a null
 * pointer NullPtrError, a step below one row StepError.
 */
#include "ipp.h"

/*
 * name(pSrc, srcStep, pSrcDst, srcDstStep, roi, ...): for the first n of ch items of each pixel,
 * with a the pSrc item and b the pSrcDst item, pSrcDst becomes expr.
 */
#define OP_IMAGE_I(name, T, ch, n, expr, ...) \
    IppStatus name(const T *pSrc, int srcStep, T *pSrcDst, int srcDstStep, IppiSize roi, ##__VA_ARGS__) \
    { \
        CHECK_IMAGE(pSrc, srcStep, roi, T, ch); \
        CHECK_IMAGE(pSrcDst, srcDstStep, roi, T, ch); \
        FOR_ROI(roi) for (int c = 0; c < (n); c++) { \
            T *d = &PIX(T, pSrcDst, srcDstStep, x * (ch) + c, y); \
            double a = PIX(const T, pSrc, srcStep, x * (ch) + c, y), b = *d; \
            *d = (T)(expr); \
        } \
        return ippStsNoError; \
    }

/* name(value, pSrcDst, srcDstStep, roi, ...): with b the item, pSrcDst becomes expr. */
#define CONST_IMAGE_I(name, C, T, expr, ...) \
    IppStatus name(C value, T *pSrcDst, int srcDstStep, IppiSize roi, ##__VA_ARGS__) \
    { \
        CHECK_IMAGE(pSrcDst, srcDstStep, roi, T, 1); \
        FOR_ROI(roi) { \
            T *d = &PIX(T, pSrcDst, srcDstStep, x, y); \
            double b = *d; \
            (void)b; \
            *d = (T)(expr); \
        } \
        return ippStsNoError; \
    }

/* Sfs: the exact result times 2^-scaleFactor, rounded to nearest even and saturated. */
#define SFS(SAT, v) SAT(ldexp(v, -scaleFactor))

OP_IMAGE_I(ippiAdd_16u_C1IRSfs, Ipp16u, 1, 1, SFS(SAT_16U, a + b), int scaleFactor)
OP_IMAGE_I(ippiAdd_16u_C4IRSfs, Ipp16u, 4, 4, SFS(SAT_16U, a + b), int scaleFactor)
OP_IMAGE_I(ippiAdd_16u_AC4IRSfs, Ipp16u, 4, 3, SFS(SAT_16U, a + b), int scaleFactor)
OP_IMAGE_I(ippiSub_16u_C1IRSfs, Ipp16u, 1, 1, SFS(SAT_16U, b - a), int scaleFactor)
OP_IMAGE_I(ippiSub_16s_C1IRSfs, Ipp16s, 1, 1, SFS(SAT_16S, b - a), int scaleFactor)
OP_IMAGE_I(ippiMul_16u_C4IRSfs, Ipp16u, 4, 4, SFS(SAT_16U, a * b), int scaleFactor)
OP_IMAGE_I(ippiMul_32f_C1IR, Ipp32f, 1, 1, a * b)
OP_IMAGE_I(ippiAnd_8u_C1IR, Ipp8u, 1, 1, (Ipp8u)a & (Ipp8u)b)
OP_IMAGE_I(ippiXor_8u_C1IR, Ipp8u, 1, 1, (Ipp8u)a ^ (Ipp8u)b)

CONST_IMAGE_I(ippiAddC_16u_C1IRSfs, Ipp16u, Ipp16u, SFS(SAT_16U, b + value), int scaleFactor)
CONST_IMAGE_I(ippiSubC_16u_C1IRSfs, Ipp16u, Ipp16u, SFS(SAT_16U, b - value), int scaleFactor)
CONST_IMAGE_I(ippiSubC_16s_C1IRSfs, Ipp16s, Ipp16s, SFS(SAT_16S, b - value), int scaleFactor)
CONST_IMAGE_I(ippiAddC_32f_C1IR, Ipp32f, Ipp32f, b + value)
CONST_IMAGE_I(ippiMulC_32f_C1IR, Ipp32f, Ipp32f, b * value)
CONST_IMAGE_I(ippiSet_8u_C1R, Ipp8u, Ipp8u, value)
/* Bits shifted past bit 15 are lost. */
CONST_IMAGE_I(ippiLShiftC_16u_C1IR, Ipp32u, Ipp16u, value > 15 ? 0 : (Ipp16u)((Ipp32u)b << value))

/* Each of the three colour channels is multiplied by its own value; the fourth is left alone. */
IppStatus ippiMulC_16u_AC4IRSfs(const Ipp16u *value, Ipp16u *pSrcDst, int srcDstStep, IppiSize roi, int scaleFactor)
{
    CHECK_PTR(value);
    CHECK_IMAGE(pSrcDst, srcDstStep, roi, Ipp16u, 4);
    FOR_ROI(roi) for (int c = 0; c < 3; c++) {
        Ipp16u *d = &PIX(Ipp16u, pSrcDst, srcDstStep, x * 4 + c, y);
        *d = SFS(SAT_16U, (double)*d * value[c]);
    }
    return ippStsNoError;
}

/* pSrcDst = pSrcDst / pSrc; a zero divisor stores an infinity or NaN and returns a warning. */
IppStatus ippiDiv_32f_C1IR(const Ipp32f *pSrc, int srcStep, Ipp32f *pSrcDst, int srcDstStep, IppiSize roi)
{
    int zero = 0;
    CHECK_IMAGE(pSrc, srcStep, roi, Ipp32f, 1);
    CHECK_IMAGE(pSrcDst, srcDstStep, roi, Ipp32f, 1);
    FOR_ROI(roi) {
        Ipp32f a = PIX(const Ipp32f, pSrc, srcStep, x, y);
        zero |= a == 0;
        PIX(Ipp32f, pSrcDst, srcDstStep, x, y) /= a;
    }
    return zero ? ippStsDivByZero : ippStsNoError;
}

IppStatus ippiAddWeighted_16u32f_C1IR(const Ipp16u *pSrc, int srcStep, Ipp32f *pSrcDst, int srcDstStep, IppiSize roi, Ipp32f alpha)
{
    CHECK_IMAGE(pSrc, srcStep, roi, Ipp16u, 1);
    CHECK_IMAGE(pSrcDst, srcDstStep, roi, Ipp32f, 1);
    FOR_ROI(roi) {
        Ipp32f *d = &PIX(Ipp32f, pSrcDst, srcDstStep, x, y);
        *d = *d * (1 - alpha) + PIX(const Ipp16u, pSrc, srcStep, x, y) * alpha;
    }
    return ippStsNoError;
}

/* pDst = pSrc2 - pSrc1, and pDst = pSrc1 & pSrc2. */
#define TWO_SOURCES(name, T, expr) \
    IppStatus name(const T *pSrc1, int src1Step, const T *pSrc2, int src2Step, T *pDst, int dstStep, IppiSize roi) \
    { \
        CHECK_IMAGE(pSrc1, src1Step, roi, T, 1); \
        CHECK_IMAGE(pSrc2, src2Step, roi, T, 1); \
        CHECK_IMAGE(pDst, dstStep, roi, T, 1); \
        FOR_ROI(roi) { \
            T a = PIX(const T, pSrc1, src1Step, x, y), b = PIX(const T, pSrc2, src2Step, x, y); \
            PIX(T, pDst, dstStep, x, y) = (T)(expr); \
        } \
        return ippStsNoError; \
    }
TWO_SOURCES(ippiSub_32f_C1R, Ipp32f, b - a)
TWO_SOURCES(ippiAnd_8u_C1R, Ipp8u, a & b)

/* Gaussian noise from a generator seeded by *pSeed; the advanced seed is written back. */
static double next_uniform(Ipp32u *state)
{
    *state = *state * 1664525u + 1013904223u;
    return ((*state >> 8) + 0.5) / 16777216.0;
}
static double next_gauss(Ipp32u *state)
{
    double u1 = next_uniform(state), u2 = next_uniform(state);
    return sqrt(-2 * log(u1)) * cos(2 * M_PI * u2);
}
#define ADD_RAND_GAUSS(S, T, SAT) \
    IppStatus ippiAddRandGauss_##S##_C1IR(T *pSrcDst, int srcDstStep, IppiSize roi, T mean, T stdev, Ipp32u *pSeed) \
    { \
        CHECK_PTR(pSeed); \
        CHECK_IMAGE(pSrcDst, srcDstStep, roi, T, 1); \
        FOR_ROI(roi) { \
            T *d = &PIX(T, pSrcDst, srcDstStep, x, y); \
            *d = SAT(*d + mean + stdev * next_gauss(pSeed)); \
        } \
        return ippStsNoError; \
    }
ADD_RAND_GAUSS(16u, Ipp16u, SAT_16U)
ADD_RAND_GAUSS(32f, Ipp32f, SAT_32F)

/* Conversions: widening is exact, 16u to 8u saturates, float rounds by roundMode and saturates. */
MAP_IMAGE(ippiConvert_8u16u_C1R, Ipp8u, Ipp16u, 1, 1, 1, v)
MAP_IMAGE(ippiConvert_8u16u_C4R, Ipp8u, Ipp16u, 4, 4, 4, v)
MAP_IMAGE(ippiConvert_16u8u_C1R, Ipp16u, Ipp8u, 1, 1, 1, v > 255 ? 255 : v)
MAP_IMAGE(ippiConvert_16u8u_C4R, Ipp16u, Ipp8u, 4, 4, 4, v > 255 ? 255 : v)
MAP_IMAGE(ippiConvert_16u32f_C1R, Ipp16u, Ipp32f, 1, 1, 1, v)
MAP_IMAGE(ippiConvert_16s32f_C1R, Ipp16s, Ipp32f, 1, 1, 1, v)
MAP_IMAGE(ippiConvert_32f8u_C1R, Ipp32f, Ipp8u, 1, 1, 1, clampd(round_mode(v, roundMode), 0, 255), int roundMode)
MAP_IMAGE(ippiConvert_32f16u_C1R, Ipp32f, Ipp16u, 1, 1, 1, clampd(round_mode(v, roundMode), 0, 65535), int roundMode)
MAP_IMAGE(ippiConvert_32f16s_C1R, Ipp32f, Ipp16s, 1, 1, 1, clampd(round_mode(v, roundMode), -32768, 32767), int roundMode)

/* Scale maps the source type's full range onto 0..255. */
MAP_IMAGE(ippiScale_16u8u_C1R, Ipp16u, Ipp8u, 1, 1, 1, SAT_8U(v * 255.0 / 65535.0), int hint)
MAP_IMAGE(ippiScale_32s8u_C1R, Ipp32s, Ipp8u, 1, 1, 1, SAT_8U(((double)v - INT32_MIN) * 255.0 / 4294967295.0), int hint)

/* ScaleC: src * mVal + aVal, rounded and saturated. */
static MAP_IMAGE(scale_32f16s, Ipp32f, Ipp16s, 1, 1, 1, SAT_16S(v * mVal + aVal), double mVal, double aVal)
static MAP_IMAGE(scale_16s32f, Ipp16s, Ipp32f, 1, 1, 1, v * mVal + aVal, double mVal, double aVal)
static MAP_IMAGE(scale_32f8u, Ipp32f, Ipp8u, 1, 1, 1, SAT_8U(v * mVal + aVal), double mVal, double aVal)
IppStatus ippiScaleC_32f16s_C1R(const Ipp32f *pSrc, int srcStep, double mVal, double aVal, Ipp16s *pDst, int dstStep, IppiSize roi, int hint)
{ (void)hint; return scale_32f16s(pSrc, srcStep, pDst, dstStep, roi, mVal, aVal); }
IppStatus ippiScaleC_16s32f_C1R(const Ipp16s *pSrc, int srcStep, double mVal, double aVal, Ipp32f *pDst, int dstStep, IppiSize roi, int hint)
{ (void)hint; return scale_16s32f(pSrc, srcStep, pDst, dstStep, roi, mVal, aVal); }
IppStatus ippiScaleC_32f8u_C1R(const Ipp32f *pSrc, int srcStep, double mVal, double aVal, Ipp8u *pDst, int dstStep, IppiSize roi, int hint)
{ (void)hint; return scale_32f8u(pSrc, srcStep, pDst, dstStep, roi, mVal, aVal); }

/* Copies: a source pixel of sch items and a destination pixel of dch items, n items copied. */
MAP_IMAGE(ippiCopy_8u_C1R, Ipp8u, Ipp8u, 1, 1, 1, v)
MAP_IMAGE(ippiCopy_16s_C1R, Ipp16s, Ipp16s, 1, 1, 1, v)
MAP_IMAGE(ippiCopy_16u_C1R, Ipp16u, Ipp16u, 1, 1, 1, v)
MAP_IMAGE(ippiCopy_32f_C1R, Ipp32f, Ipp32f, 1, 1, 1, v)
MAP_IMAGE(ippiCopy_8u_C4R, Ipp8u, Ipp8u, 4, 4, 4, v)
MAP_IMAGE(ippiCopy_8u_AC4R, Ipp8u, Ipp8u, 4, 4, 3, v)
MAP_IMAGE(ippiCopy_16u_AC4R, Ipp16u, Ipp16u, 4, 4, 3, v)
MAP_IMAGE(ippiCopy_16u_AC4C3R, Ipp16u, Ipp16u, 4, 3, 3, v)
MAP_IMAGE(ippiCopy_16u_C3AC4R, Ipp16u, Ipp16u, 3, 4, 3, v)
MAP_IMAGE(ippiCopy_8u_C1C4R, Ipp8u, Ipp8u, 1, 4, 1, v)
MAP_IMAGE(ippiCopy_8u_C4CR, Ipp8u, Ipp8u, 4, 4, 1, v)
MAP_IMAGE(ippiCopy_16u_C4CR, Ipp16u, Ipp16u, 4, 4, 1, v)
MAP_IMAGE(ippiCopy_32f_C3CR, Ipp32f, Ipp32f, 3, 3, 1, v)

/* Masked copy and set: only where the mask byte is non-zero. */
#define COPY_MASKED(S, T) \
    IppStatus ippiCopy_##S##_C1MR(const T *pSrc, int srcStep, T *pDst, int dstStep, IppiSize roi, const Ipp8u *pMask, int maskStep) \
    { \
        CHECK_IMAGE(pSrc, srcStep, roi, T, 1); \
        CHECK_IMAGE(pDst, dstStep, roi, T, 1); \
        CHECK_IMAGE(pMask, maskStep, roi, Ipp8u, 1); \
        FOR_ROI(roi) if (PIX(const Ipp8u, pMask, maskStep, x, y)) PIX(T, pDst, dstStep, x, y) = PIX(const T, pSrc, srcStep, x, y); \
        return ippStsNoError; \
    }
COPY_MASKED(8u, Ipp8u)
COPY_MASKED(16u, Ipp16u)
COPY_MASKED(16s, Ipp16s)
COPY_MASKED(32s, Ipp32s)
COPY_MASKED(32f, Ipp32f)

IppStatus ippiSet_32f_C1MR(Ipp32f value, Ipp32f *pDst, int dstStep, IppiSize roi, const Ipp8u *pMask, int maskStep)
{
    CHECK_IMAGE(pDst, dstStep, roi, Ipp32f, 1);
    CHECK_IMAGE(pMask, maskStep, roi, Ipp8u, 1);
    FOR_ROI(roi) if (PIX(const Ipp8u, pMask, maskStep, x, y)) PIX(Ipp32f, pDst, dstStep, x, y) = value;
    return ippStsNoError;
}

/*
 * The source sits at (left, top) of the larger destination and its edge pixels repeat outward.
 * In place, pSrc is the source inside the destination buffer, and only the border is written.
 */
#define REPLICATE_BORDER(S, T) \
    static IppStatus replicate_##S(const T *pSrc, int srcStep, IppiSize srcRoi, T *pDst, int dstStep, \
                                   IppiSize dstRoi, int top, int left, int borderOnly) \
    { \
        CHECK_IMAGE(pSrc, srcStep, srcRoi, T, 1); \
        CHECK_IMAGE(pDst, dstStep, dstRoi, T, 1); \
        if (top < 0 || left < 0 || dstRoi.width < srcRoi.width + left || dstRoi.height < srcRoi.height + top) \
            return ippStsSizeErr; \
        FOR_ROI(dstRoi) { \
            int sx = x - left, sy = y - top; \
            if (borderOnly && sx >= 0 && sx < srcRoi.width && sy >= 0 && sy < srcRoi.height) continue; \
            PIX(T, pDst, dstStep, x, y) = \
                PIX(const T, pSrc, srcStep, clampi(sx, 0, srcRoi.width - 1), clampi(sy, 0, srcRoi.height - 1)); \
        } \
        return ippStsNoError; \
    } \
    IppStatus ippiCopyReplicateBorder_##S##_C1R(const T *pSrc, int srcStep, IppiSize srcRoi, T *pDst, int dstStep, \
                                                IppiSize dstRoi, int top, int left) \
    { return replicate_##S(pSrc, srcStep, srcRoi, pDst, dstStep, dstRoi, top, left, 0); }
REPLICATE_BORDER(8u, Ipp8u)
REPLICATE_BORDER(16s, Ipp16s)
REPLICATE_BORDER(16u, Ipp16u)
REPLICATE_BORDER(32f, Ipp32f)
IppStatus ippiCopyReplicateBorder_32f_C1IR(Ipp32f *pSrc, int srcDstStep, IppiSize srcRoi, IppiSize dstRoi, int top, int left)
{
    CHECK_PTR(pSrc);
    return replicate_32f(pSrc, srcDstStep, srcRoi, ROW(Ipp32f, pSrc, srcDstStep, -top) - left, srcDstStep, dstRoi, top, left, 1);
}

/* Destination channel i takes source channel dstOrder[i]; for C3C4 an entry of 3 takes val. */
static IppStatus swap_channels(const Ipp8u *pSrc, int srcStep, int sch, Ipp8u *pDst, int dstStep, int dch,
                               IppiSize roi, const int *order, int n, Ipp8u val)
{
    CHECK_PTR(order);
    CHECK_IMAGE(pSrc, srcStep, roi, Ipp8u, sch);
    CHECK_IMAGE(pDst, dstStep, roi, Ipp8u, dch);
    for (int c = 0; c < n; c++)
        if (order[c] < 0 || order[c] > (dch > sch ? sch : sch - 1)) return ippStsChannelOrderErr;
    FOR_ROI(roi) {
        const Ipp8u *s = &PIX(const Ipp8u, pSrc, srcStep, x * sch, y);
        Ipp8u pixel[4], *d = &PIX(Ipp8u, pDst, dstStep, x * dch, y);
        for (int c = 0; c < n; c++) pixel[c] = order[c] == sch ? val : s[order[c]];
        memcpy(d, pixel, (size_t)n);
    }
    return ippStsNoError;
}
IppStatus ippiSwapChannels_8u_AC4R(const Ipp8u *pSrc, int srcStep, Ipp8u *pDst, int dstStep, IppiSize roi, const int *dstOrder)
{ return swap_channels(pSrc, srcStep, 4, pDst, dstStep, 4, roi, dstOrder, 3, 0); }
IppStatus ippiSwapChannels_8u_C3C4R(const Ipp8u *pSrc, int srcStep, Ipp8u *pDst, int dstStep, IppiSize roi, const int *dstOrder, Ipp8u val)
{ return swap_channels(pSrc, srcStep, 3, pDst, dstStep, 4, roi, dstOrder, 4, val); }
IppStatus ippiSwapChannels_8u_C4IR(Ipp8u *pSrcDst, int srcDstStep, IppiSize roi, const int *dstOrder)
{ return swap_channels(pSrcDst, srcDstStep, 4, pSrcDst, srcDstStep, 4, roi, dstOrder, 4, 0); }

/* Horizontal (0) reverses the rows, Vertical (1) the columns, Both (2) both. */
IppStatus ippiMirror_32f_C1R(const Ipp32f *pSrc, int srcStep, Ipp32f *pDst, int dstStep, IppiSize roi, int flip)
{
    CHECK_IMAGE(pSrc, srcStep, roi, Ipp32f, 1);
    CHECK_IMAGE(pDst, dstStep, roi, Ipp32f, 1);
    if (flip < 0 || flip > 2) return ippStsMirrorFlipErr;
    FOR_ROI(roi) {
        int sx = flip != 0 ? roi.width - 1 - x : x, sy = flip != 1 ? roi.height - 1 - y : y;
        PIX(Ipp32f, pDst, dstStep, x, y) = PIX(const Ipp32f, pSrc, srcStep, sx, sy);
    }
    return ippStsNoError;
}
IppStatus ippiMirror_32f_C1IR(Ipp32f *pSrcDst, int srcDstStep, IppiSize roi, int flip)
{
    Ipp32f *copy;
    IppStatus status;
    CHECK_IMAGE(pSrcDst, srcDstStep, roi, Ipp32f, 1);
    if (!(copy = malloc((size_t)roi.width * roi.height * sizeof *copy))) return ippStsMemAllocErr;
    ippiCopy_32f_C1R(pSrcDst, srcDstStep, copy, roi.width * (int)sizeof *copy, roi);
    status = ippiMirror_32f_C1R(copy, roi.width * (int)sizeof *copy, pSrcDst, srcDstStep, roi, flip);
    free(copy);
    return status;
}

/* CompareC writes 255 where the IppCmpOp comparison with value holds, else 0. */
static int compare(double v, double value, int op)
{
    switch (op) {
    case 0: return v < value;
    case 1: return v <= value;
    case 2: return v == value;
    case 3: return v >= value;
    default: return v > value;
    }
}
static MAP_IMAGE(compare_16s, Ipp16s, Ipp8u, 1, 1, 1, compare(v, value, op) ? 255 : 0, Ipp16s value, int op)
static MAP_IMAGE(compare_32f, Ipp32f, Ipp8u, 1, 1, 1, compare(v, value, op) ? 255 : 0, Ipp32f value, int op)
IppStatus ippiCompareC_16s_C1R(const Ipp16s *pSrc, int srcStep, Ipp16s value, Ipp8u *pDst, int dstStep, IppiSize roi, int op)
{ return op < 0 || op > 4 ? ippStsNotSupportedModeErr : compare_16s(pSrc, srcStep, pDst, dstStep, roi, value, op); }
IppStatus ippiCompareC_32f_C1R(const Ipp32f *pSrc, int srcStep, Ipp32f value, Ipp8u *pDst, int dstStep, IppiSize roi, int op)
{ return op < 0 || op > 4 ? ippStsNotSupportedModeErr : compare_32f(pSrc, srcStep, pDst, dstStep, roi, value, op); }

/* Thresholds. */
static MAP_IMAGE(threshold_16u, Ipp16u, Ipp16u, 1, 1, 1, (op == 0 ? v < t : v > t) ? t : v, Ipp16u t, int op)
IppStatus ippiThreshold_16u_C1IR(Ipp16u *pSrcDst, int srcDstStep, IppiSize roi, Ipp16u threshold, int op)
{
    if (op != 0 && op != 4) return ippStsNotSupportedModeErr; /* LessThan or GreaterThan */
    return threshold_16u(pSrcDst, srcDstStep, pSrcDst, srcDstStep, roi, threshold, op);
}
MAP_IMAGE(ippiThreshold_GT_32f_C1R, Ipp32f, Ipp32f, 1, 1, 1, v > t ? t : v, Ipp32f t)
IppStatus ippiThreshold_GT_32f_C1IR(Ipp32f *pSrcDst, int srcDstStep, IppiSize roi, Ipp32f threshold)
{ return ippiThreshold_GT_32f_C1R(pSrcDst, srcDstStep, pSrcDst, srcDstStep, roi, threshold); }
MAP_IMAGE(ippiThreshold_GTVal_16s_C1R, Ipp16s, Ipp16s, 1, 1, 1, v > t ? value : v, Ipp16s t, Ipp16s value)
static MAP_IMAGE(threshold_ltval_32f, Ipp32f, Ipp32f, 1, 1, 1, v < t ? value : v, Ipp32f t, Ipp32f value)
IppStatus ippiThreshold_LTVal_32f_C1IR(Ipp32f *pSrcDst, int srcDstStep, IppiSize roi, Ipp32f threshold, Ipp32f value)
{ return threshold_ltval_32f(pSrcDst, srcDstStep, pSrcDst, srcDstStep, roi, threshold, value); }
MAP_IMAGE(ippiThreshold_LTValGTVal_16s_C1R, Ipp16s, Ipp16s, 1, 1, 1, v < tLT ? vLT : v > tGT ? vGT : v,
          Ipp16s tLT, Ipp16s vLT, Ipp16s tGT, Ipp16s vGT)
MAP_IMAGE(ippiThreshold_LTValGTVal_16u_C1R, Ipp16u, Ipp16u, 1, 1, 1, v < tLT ? vLT : v > tGT ? vGT : v,
          Ipp16u tLT, Ipp16u vLT, Ipp16u tGT, Ipp16u vGT)
static MAP_IMAGE(threshold_ltgt_32f, Ipp32f, Ipp32f, 1, 1, 1, v < tLT ? vLT : v > tGT ? vGT : v,
                 Ipp32f tLT, Ipp32f vLT, Ipp32f tGT, Ipp32f vGT)
IppStatus ippiThreshold_LTValGTVal_32f_C1IR(Ipp32f *pSrcDst, int srcDstStep, IppiSize roi, Ipp32f tLT, Ipp32f vLT, Ipp32f tGT, Ipp32f vGT)
{ return threshold_ltgt_32f(pSrcDst, srcDstStep, pSrcDst, srcDstStep, roi, tLT, vLT, tGT, vGT); }
