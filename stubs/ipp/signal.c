/*
 * Stand-in for the native IPP library: the vector (ipps) calls of SignalProcessing, but the
 * Fourier transforms and LZO. Replaces that part of NORVOLOR.Native.IPP.dll.
 * A null pointer returns NullPtrError and a length below 1 SizeError.
 */
#include "ipp.h"

/* Zero, Set, Copy and Move (which allows overlap) for one element type. */
#define FILL_COPY(S, T) \
    IppStatus ippsZero_##S(T *pDst, int len) \
    { CHECK_LEN(pDst, len); memset(pDst, 0, (size_t)len * sizeof(T)); return ippStsNoError; } \
    IppStatus ippsSet_##S(T val, T *pDst, int len) \
    { CHECK_LEN(pDst, len); for (int i = 0; i < len; i++) pDst[i] = val; return ippStsNoError; } \
    IppStatus ippsCopy_##S(const T *pSrc, T *pDst, int len) \
    { CHECK_PTR(pSrc); CHECK_LEN(pDst, len); memcpy(pDst, pSrc, (size_t)len * sizeof(T)); return ippStsNoError; } \
    IppStatus ippsMove_##S(const T *pSrc, T *pDst, int len) \
    { CHECK_PTR(pSrc); CHECK_LEN(pDst, len); memmove(pDst, pSrc, (size_t)len * sizeof(T)); return ippStsNoError; }

FILL_COPY(8u, Ipp8u)
FILL_COPY(16s, Ipp16s)
FILL_COPY(32s, Ipp32s)
FILL_COPY(64s, Ipp64s)
FILL_COPY(32f, Ipp32f)
FILL_COPY(64f, Ipp64f)

/* dst[i] = expr, where x is src[i] (and y is pSrc2[i] where there is a second source). */
#define MAP(T, D, src, dst, len, expr) \
    do { CHECK_PTR(src); CHECK_LEN(dst, len); \
         for (int i = 0; i < (len); i++) { T x = (src)[i]; (dst)[i] = (D)(expr); } } while (0)

IppStatus ippsErf_32f_A24(const Ipp32f *a, Ipp32f *r, int n) { MAP(Ipp32f, Ipp32f, a, r, n, erff(x)); return ippStsNoError; }
IppStatus ippsErf_64f_A53(const Ipp64f *a, Ipp64f *r, int n) { MAP(Ipp64f, Ipp64f, a, r, n, erf(x)); return ippStsNoError; }

IppStatus ippsPowx_32f_A24(const Ipp32f *pSrc, Ipp32f e, Ipp32f *pDst, int len) { MAP(Ipp32f, Ipp32f, pSrc, pDst, len, powf(x, e)); return ippStsNoError; }
IppStatus ippsPowx_32f_A11(const Ipp32f *pSrc, Ipp32f e, Ipp32f *pDst, int len) { MAP(Ipp32f, Ipp32f, pSrc, pDst, len, powf(x, e)); return ippStsNoError; }

IppStatus ippsThreshold_GTVal_32f(const Ipp32f *pSrc, Ipp32f *pDst, int len, Ipp32f t, Ipp32f v)
{ MAP(Ipp32f, Ipp32f, pSrc, pDst, len, x > t ? v : x); return ippStsNoError; }
IppStatus ippsThreshold_LTValGTVal_32f_I(Ipp32f *pSrcDst, int len, Ipp32f tLT, Ipp32f vLT, Ipp32f tGT, Ipp32f vGT)
{ MAP(Ipp32f, Ipp32f, pSrcDst, pSrcDst, len, x < tLT ? vLT : x > tGT ? vGT : x); return ippStsNoError; }
IppStatus ippsThreshold_LT_64f(const Ipp64f *pSrc, Ipp64f *pDst, int len, Ipp64f t)
{ MAP(Ipp64f, Ipp64f, pSrc, pDst, len, x < t ? t : x); return ippStsNoError; }
IppStatus ippsThreshold_LT_64f_I(Ipp64f *pSrcDst, int len, Ipp64f t) { return ippsThreshold_LT_64f(pSrcDst, pSrcDst, len, t); }
IppStatus ippsThreshold_GT_32f_I(Ipp32f *pSrcDst, int len, Ipp32f t)
{ MAP(Ipp32f, Ipp32f, pSrcDst, pSrcDst, len, x > t ? t : x); return ippStsNoError; }

IppStatus ippsAddC_32f(const Ipp32f *pSrc, Ipp32f val, Ipp32f *pDst, int len) { MAP(Ipp32f, Ipp32f, pSrc, pDst, len, x + val); return ippStsNoError; }
IppStatus ippsAddC_32f_I(Ipp32f val, Ipp32f *pSrcDst, int len) { return ippsAddC_32f(pSrcDst, val, pSrcDst, len); }
IppStatus ippsSubC_32f(const Ipp32f *pSrc, Ipp32f val, Ipp32f *pDst, int len) { MAP(Ipp32f, Ipp32f, pSrc, pDst, len, x - val); return ippStsNoError; }
IppStatus ippsSubC_32f_I(Ipp32f val, Ipp32f *pSrcDst, int len) { return ippsSubC_32f(pSrcDst, val, pSrcDst, len); }
IppStatus ippsMulC_32f_I(Ipp32f val, Ipp32f *pSrcDst, int len) { MAP(Ipp32f, Ipp32f, pSrcDst, pSrcDst, len, x * val); return ippStsNoError; }
IppStatus ippsDivC_32f_I(Ipp32f val, Ipp32f *pSrcDst, int len)
{
    if (val == 0) return ippStsDivByZeroErr;
    MAP(Ipp32f, Ipp32f, pSrcDst, pSrcDst, len, x / val);
    return ippStsNoError;
}
IppStatus ippsNormalize_32f(const Ipp32f *pSrc, Ipp32f *pDst, int len, Ipp32f vSub, Ipp32f vDiv)
{
    if (vDiv == 0) return ippStsDivByZeroErr;
    MAP(Ipp32f, Ipp32f, pSrc, pDst, len, (x - vSub) / vDiv);
    return ippStsNoError;
}

IppStatus ippsMul_32f(const Ipp32f *pSrc1, const Ipp32f *pSrc2, Ipp32f *pDst, int len)
{
    CHECK_PTR(pSrc2);
    MAP(Ipp32f, Ipp32f, pSrc1, pDst, len, x * pSrc2[i]);
    return ippStsNoError;
}
IppStatus ippsMul_32f_I(const Ipp32f *pSrc, Ipp32f *pSrcDst, int len) { return ippsMul_32f(pSrc, pSrcDst, pSrcDst, len); }
IppStatus ippsAdd_32f_I(const Ipp32f *pSrc, Ipp32f *pSrcDst, int len)
{
    CHECK_PTR(pSrc);
    MAP(Ipp32f, Ipp32f, pSrcDst, pSrcDst, len, x + pSrc[i]);
    return ippStsNoError;
}

/* pSrcDst[i] = pSrcDst[i] / pSrc[i]; a zero divisor gives an infinity or NaN and a warning. */
#define DIV_I(S, T) \
    IppStatus ippsDiv_##S##_I(const T *pSrc, T *pSrcDst, int len) \
    { \
        int zero = 0; \
        CHECK_PTR(pSrc); \
        MAP(T, T, pSrcDst, pSrcDst, len, (zero |= pSrc[i] == 0, x / pSrc[i])); \
        return zero ? ippStsDivByZero : ippStsNoError; \
    }
DIV_I(32f, Ipp32f)
DIV_I(64f, Ipp64f)

IppStatus ippsSqr_32f_I(Ipp32f *pSrcDst, int len) { MAP(Ipp32f, Ipp32f, pSrcDst, pSrcDst, len, x * x); return ippStsNoError; }
IppStatus ippsSqr_64f(const Ipp64f *pSrc, Ipp64f *pDst, int len) { MAP(Ipp64f, Ipp64f, pSrc, pDst, len, x * x); return ippStsNoError; }
IppStatus ippsSqrt_32f_I(Ipp32f *pSrcDst, int len) { MAP(Ipp32f, Ipp32f, pSrcDst, pSrcDst, len, sqrtf(x)); return ippStsNoError; }
IppStatus ippsReplaceNAN_32f_I(Ipp32f *pSrcDst, int len, Ipp32f val)
{ MAP(Ipp32f, Ipp32f, pSrcDst, pSrcDst, len, isnan(x) ? val : x); return ippStsNoError; }

IppStatus ippsConvert_32s32f(const Ipp32s *pSrc, Ipp32f *pDst, int len) { MAP(Ipp32s, Ipp32f, pSrc, pDst, len, x); return ippStsNoError; }
IppStatus ippsConvert_16u32f(const Ipp16u *pSrc, Ipp32f *pDst, int len) { MAP(Ipp16u, Ipp32f, pSrc, pDst, len, x); return ippStsNoError; }
IppStatus ippsConvert_32s64f(const Ipp32s *pSrc, Ipp64f *pDst, int len) { MAP(Ipp32s, Ipp64f, pSrc, pDst, len, x); return ippStsNoError; }
IppStatus ippsConvert_64s64f(const Ipp64s *pSrc, Ipp64f *pDst, Ipp32u len)
{
    if (len > INT32_MAX) return ippStsSizeErr;
    MAP(Ipp64s, Ipp64f, pSrc, pDst, (int)len, x);
    return ippStsNoError;
}
/* Scales by 2^-scaleFactor, rounds by the round mode and saturates. */
IppStatus ippsConvert_32f16u_Sfs(const Ipp32f *pSrc, Ipp16u *pDst, int len, int rndMode, int scaleFactor)
{ MAP(Ipp32f, Ipp16u, pSrc, pDst, len, clampd(round_mode(ldexp(x, -scaleFactor), rndMode), 0, 65535)); return ippStsNoError; }
IppStatus ippsConvert_32f8u_Sfs(const Ipp32f *pSrc, Ipp8u *pDst, int len, int rndMode, int scaleFactor)
{ MAP(Ipp32f, Ipp8u, pSrc, pDst, len, clampd(round_mode(ldexp(x, -scaleFactor), rndMode), 0, 255)); return ippStsNoError; }

/* Sum of len items into a double, the shared body of the reductions. */
#define SUM(src, len, sum) \
    do { CHECK_LEN(src, len); (sum) = 0; for (int i = 0; i < (len); i++) (sum) += (src)[i]; } while (0)

IppStatus ippsSum_32f(const Ipp32f *pSrc, int len, Ipp32f *pSum)
{
    double sum;
    CHECK_PTR(pSum);
    SUM(pSrc, len, sum);
    *pSum = (Ipp32f)sum;
    return ippStsNoError;
}
IppStatus ippsSum_64f(const Ipp64f *pSrc, int len, Ipp64f *pSum)
{
    CHECK_PTR(pSum);
    SUM(pSrc, len, *pSum);
    return ippStsNoError;
}
IppStatus ippsSum_32s_Sfs(const Ipp32s *pSrc, int len, Ipp32s *pSum, int scaleFactor)
{
    int64_t sum;
    CHECK_PTR(pSum);
    SUM(pSrc, len, sum);
    *pSum = (Ipp32s)clampd(nearbyint(ldexp((double)sum, -scaleFactor)), INT32_MIN, INT32_MAX);
    return ippStsNoError;
}
IppStatus ippsMean_32f(const Ipp32f *pSrc, int len, Ipp32f *pMean, int hint)
{
    double sum;
    (void)hint;
    CHECK_PTR(pMean);
    SUM(pSrc, len, sum);
    *pMean = (Ipp32f)(sum / len);
    return ippStsNoError;
}
IppStatus ippsMinAbs_64f(const Ipp64f *pSrc, int len, Ipp64f *pMinAbs)
{
    CHECK_PTR(pMinAbs);
    CHECK_LEN(pSrc, len);
    *pMinAbs = fabs(pSrc[0]);
    for (int i = 1; i < len; i++)
        if (fabs(pSrc[i]) < *pMinAbs) *pMinAbs = fabs(pSrc[i]);
    return ippStsNoError;
}
IppStatus ippsDotProd_64f(const Ipp64f *pSrc1, const Ipp64f *pSrc2, int len, Ipp64f *pDp)
{
    CHECK_PTR(pSrc2);
    CHECK_PTR(pDp);
    CHECK_LEN(pSrc1, len);
    *pDp = 0;
    for (int i = 0; i < len; i++) *pDp += pSrc1[i] * pSrc2[i];
    return ippStsNoError;
}

/* Full linear convolution: the sums gather in the buffer, then go to pDst. */
IppStatus ippsConvolveGetBufferSize(int src1Len, int src2Len, int dataType, int algType, int *pSize)
{
    (void)dataType; (void)algType;
    CHECK_PTR(pSize);
    if (src1Len < 1 || src2Len < 1) return ippStsSizeErr;
    *pSize = (src1Len + src2Len - 1) * (int)sizeof(Ipp64f);
    return ippStsNoError;
}
IppStatus ippsConvolve_64f(const Ipp64f *pSrc1, int src1Len, const Ipp64f *pSrc2, int src2Len, Ipp64f *pDst, int algType, Ipp8u *pBuffer)
{
    Ipp64f *sum = (Ipp64f *)pBuffer;
    (void)algType;
    CHECK_PTR(pSrc2); CHECK_PTR(pDst); CHECK_PTR(pBuffer);
    CHECK_LEN(pSrc1, src1Len);
    if (src2Len < 1) return ippStsSizeErr;
    memset(sum, 0, (size_t)(src1Len + src2Len - 1) * sizeof(Ipp64f));
    for (int i = 0; i < src1Len; i++)
        for (int j = 0; j < src2Len; j++) sum[i + j] += pSrc1[i] * pSrc2[j];
    memcpy(pDst, sum, (size_t)(src1Len + src2Len - 1) * sizeof(Ipp64f));
    return ippStsNoError;
}

/* Ascending sort in place; pDstIdx gets each value's original index, equal values keep order. */
typedef struct { Ipp32f value; int index; } sort_item;
static int compare_items(const void *a, const void *b)
{
    const sort_item *x = a, *y = b;
    if (x->value != y->value) return x->value < y->value ? -1 : 1;
    return x->index - y->index;
}
IppStatus ippsSortIndexAscend_32f_I(Ipp32f *pSrcDst, int *pDstIdx, int len)
{
    sort_item *items;
    CHECK_PTR(pDstIdx);
    CHECK_LEN(pSrcDst, len);
    if (!(items = malloc((size_t)len * sizeof *items))) return ippStsMemAllocErr;
    for (int i = 0; i < len; i++) items[i] = (sort_item){ pSrcDst[i], i };
    qsort(items, (size_t)len, sizeof *items, compare_items);
    for (int i = 0; i < len; i++) { pSrcDst[i] = items[i].value; pDstIdx[i] = items[i].index; }
    free(items);
    return ippStsNoError;
}

/*
 * Top k: the destination holds the k largest values seen so far in descending order, with their
 * source indices. Selection works in place in the destination, so the stand-in needs no scratch;
 * it reports one item's size so that the caller's allocation succeeds.
 */
IppStatus ippsTopKGetBufferSize(int64_t srcLen, int64_t dstLen, int dataType, int hint, int64_t *pBufSize)
{
    (void)dataType; (void)hint;
    CHECK_PTR(pBufSize);
    if (srcLen < 1 || dstLen < 1) return ippStsSizeErr;
    *pBufSize = sizeof(Ipp64s);
    return ippStsNoError;
}
IppStatus ippsTopKInit_32f(Ipp32f *pDstValue, Ipp64s *pDstIndex, int64_t dstLen)
{
    CHECK_PTR(pDstIndex);
    CHECK_LEN(pDstValue, dstLen);
    for (int64_t i = 0; i < dstLen; i++) { pDstValue[i] = -INFINITY; pDstIndex[i] = -1; }
    return ippStsNoError;
}
IppStatus ippsTopK_32f(const Ipp32f *pSrc, int64_t srcIndex, int64_t srcStride, int64_t srcLen,
                       Ipp32f *pDst, Ipp64s *pDstIndex, int64_t dstLen, int hint, Ipp8u *pBuffer)
{
    (void)hint; (void)pBuffer;
    CHECK_PTR(pSrc); CHECK_PTR(pDstIndex);
    CHECK_LEN(pDst, dstLen);
    if (srcLen < 1) return ippStsSizeErr;
    for (int64_t j = 0; j < srcLen; j++) {
        Ipp32f v = *(const Ipp32f *)((const char *)pSrc + j * srcStride);
        int64_t k = dstLen - 1;
        if (!(v > pDst[k])) continue;
        for (; k > 0 && v > pDst[k - 1]; k--) { pDst[k] = pDst[k - 1]; pDstIndex[k] = pDstIndex[k - 1]; }
        pDst[k] = v;
        pDstIndex[k] = srcIndex + j;
    }
    return ippStsNoError;
}
