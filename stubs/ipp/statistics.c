/*
 * Stand-in for the native IPP library: image statistics of ImageProcessing and ComputerVision
 * (sum, mean, deviation, min/max and their indices, counts in range). Replaces that part of
 * NORVOLOR.Native.IPP.dll. Results are computed in double; indices are relative to the ROI.
 */
#include "ipp.h"

/* The sum, mean and population standard deviation of a single-channel roi. */
enum { SUM, MEAN, DEVIATION };
#define MOMENTS(S, T) \
    static IppStatus moments_##S(const T *pSrc, int step, IppiSize roi, double m[3]) \
    { \
        double squares = 0, n = (double)roi.width * roi.height; \
        CHECK_IMAGE(pSrc, step, roi, T, 1); \
        m[SUM] = 0; \
        FOR_ROI(roi) { \
            double v = PIX(const T, pSrc, step, x, y); \
            m[SUM] += v; \
            squares += v * v; \
        } \
        m[MEAN] = m[SUM] / n; \
        m[DEVIATION] = sqrt(fmax(0, squares / n - m[MEAN] * m[MEAN])); \
        return ippStsNoError; \
    }
MOMENTS(8u, Ipp8u)
MOMENTS(16u, Ipp16u)
MOMENTS(16s, Ipp16s)
MOMENTS(32f, Ipp32f)

/* Hands on one moment to *out. */
#define MOMENT(S, pSrc, step, roi, which, out) \
    do { \
        double m[3]; \
        IppStatus status; \
        CHECK_PTR(out); \
        if ((status = moments_##S(pSrc, step, roi, m)) == ippStsNoError) *(out) = m[which]; \
        return status; \
    } while (0)

IppStatus ippiSum_8u_C1R(const Ipp8u *pSrc, int step, IppiSize roi, double *pSum) { MOMENT(8u, pSrc, step, roi, SUM, pSum); }
IppStatus ippiSum_16u_C1R(const Ipp16u *pSrc, int step, IppiSize roi, double *pSum) { MOMENT(16u, pSrc, step, roi, SUM, pSum); }
IppStatus ippiSum_16s_C1R(const Ipp16s *pSrc, int step, IppiSize roi, double *pSum) { MOMENT(16s, pSrc, step, roi, SUM, pSum); }
IppStatus ippiMean_16u_C1R(const Ipp16u *pSrc, int step, IppiSize roi, double *pMean) { MOMENT(16u, pSrc, step, roi, MEAN, pMean); }
IppStatus ippiMean_16s_C1R(const Ipp16s *pSrc, int step, IppiSize roi, double *pMean, int hint)
{
    (void)hint;
    MOMENT(16s, pSrc, step, roi, MEAN, pMean);
}

#define MEAN_STDDEV(S, T) \
    IppStatus ippiMean_StdDev_##S##_C1R(const T *pSrc, int step, IppiSize roi, double *pMean, double *pStdDev) \
    { \
        double m[3]; \
        IppStatus status; \
        CHECK_PTR(pMean); CHECK_PTR(pStdDev); \
        if ((status = moments_##S(pSrc, step, roi, m)) != ippStsNoError) return status; \
        *pMean = m[MEAN]; \
        *pStdDev = m[DEVIATION]; \
        return ippStsNoError; \
    }
MEAN_STDDEV(8u, Ipp8u)
MEAN_STDDEV(16u, Ipp16u)
MEAN_STDDEV(32f, Ipp32f)

/* Minimum and maximum with the first position of each. */
#define MIN_MAX(S, T) \
    static IppStatus min_max_##S(const T *pSrc, int step, IppiSize roi, T *pMin, T *pMax, IppiPoint *minAt, IppiPoint *maxAt) \
    { \
        CHECK_IMAGE(pSrc, step, roi, T, 1); \
        *pMin = *pMax = pSrc[0]; \
        *minAt = *maxAt = (IppiPoint){ 0, 0 }; \
        FOR_ROI(roi) { \
            T v = PIX(const T, pSrc, step, x, y); \
            if (v < *pMin) { *pMin = v; *minAt = (IppiPoint){ x, y }; } \
            if (v > *pMax) { *pMax = v; *maxAt = (IppiPoint){ x, y }; } \
        } \
        return ippStsNoError; \
    } \
    IppStatus ippiMinMax_##S##_C1R(const T *pSrc, int step, IppiSize roi, T *pMin, T *pMax) \
    { \
        IppiPoint minAt, maxAt; \
        CHECK_PTR(pMin); CHECK_PTR(pMax); \
        return min_max_##S(pSrc, step, roi, pMin, pMax, &minAt, &maxAt); \
    }
MIN_MAX(8u, Ipp8u)
MIN_MAX(16u, Ipp16u)
MIN_MAX(16s, Ipp16s)
MIN_MAX(32f, Ipp32f)

IppStatus ippiMinMaxIndx_32f_C1R(const Ipp32f *pSrc, int step, IppiSize roi, Ipp32f *pMinVal, Ipp32f *pMaxVal,
                                 IppiPoint *pMinIndex, IppiPoint *pMaxIndex)
{
    CHECK_PTR(pMinVal); CHECK_PTR(pMaxVal); CHECK_PTR(pMinIndex); CHECK_PTR(pMaxIndex);
    return min_max_32f(pSrc, step, roi, pMinVal, pMaxVal, pMinIndex, pMaxIndex);
}

IppStatus ippiMaxIndx_32f_C1R(const Ipp32f *pSrc, int step, IppiSize roi, Ipp32f *pMax, int *pIndexX, int *pIndexY)
{
    Ipp32f min;
    IppiPoint minAt, maxAt;
    IppStatus status;
    CHECK_PTR(pMax); CHECK_PTR(pIndexX); CHECK_PTR(pIndexY);
    if ((status = min_max_32f(pSrc, step, roi, &min, pMax, &minAt, &maxAt)) != ippStsNoError) return status;
    *pIndexX = maxAt.x;
    *pIndexY = maxAt.y;
    return ippStsNoError;
}

/* Counts the pixels within the inclusive bounds. */
#define COUNT_IN_RANGE(S, T) \
    IppStatus ippiCountInRange_##S##_C1R(const T *pSrc, int step, IppiSize roi, int *counts, T lower, T upper) \
    { \
        CHECK_PTR(counts); \
        CHECK_IMAGE(pSrc, step, roi, T, 1); \
        *counts = 0; \
        FOR_ROI(roi) { \
            T v = PIX(const T, pSrc, step, x, y); \
            *counts += v >= lower && v <= upper; \
        } \
        return ippStsNoError; \
    }
COUNT_IN_RANGE(8u, Ipp8u)
COUNT_IN_RANGE(32f, Ipp32f)
