/*
 * Stand-in for the native IPP library: histograms, look-up tables and palettes. Replaces that
 * part of NORVOLOR.Native.IPP.dll.
 */
#include "ipp.h"

/* Index k with level[k] <= v < level[k + 1], or -1 when v lies outside the levels. */
static int find_level(const double *level, int n, double v)
{
    int lo = 0, hi = n - 1;
    if (!(v >= level[0] && v < level[n - 1])) return -1;
    while (hi - lo > 1) {
        int mid = (lo + hi) / 2;
        if (v < level[mid]) hi = mid; else lo = mid;
    }
    return lo;
}

/* Histogram spec: channels, levels per channel, then every channel's levels in turn. */
typedef struct {
    int channels;
    int nLevels[4];
    double levels[];
} histogram_spec;

static IppStatus check_levels(const int *nLevels, int numChannels, int error)
{
    CHECK_PTR(nLevels);
    if (numChannels < 1 || numChannels > 4) return ippStsNumChannelsErr;
    for (int c = 0; c < numChannels; c++)
        if (nLevels[c] < 2) return error;
    return ippStsNoError;
}

/* The histogram is counted straight from the levels, so no work buffer is needed. */
IppStatus ippiHistogramGetBufferSize(int dataType, IppiSize roi, const int *nLevels, int numChannels, int uniform,
                                     int *pSpecSize, int *pBufferSize)
{
    IppStatus status;
    (void)dataType; (void)uniform;
    CHECK_PTR(pSpecSize); CHECK_PTR(pBufferSize);
    CHECK_ROI(roi);
    if ((status = check_levels(nLevels, numChannels, ippStsHistoNofLevelsErr)) != ippStsNoError) return status;
    *pSpecSize = (int)sizeof(histogram_spec);
    for (int c = 0; c < numChannels; c++) *pSpecSize += nLevels[c] * (int)sizeof(double);
    *pBufferSize = 0;
    return ippStsNoError;
}

static IppStatus histogram_init(const float *const *pLevels, const float *lower, const float *upper, const int *nLevels,
                                int numChannels, histogram_spec *pSpec)
{
    IppStatus status;
    CHECK_PTR(pSpec);
    if ((status = check_levels(nLevels, numChannels, ippStsHistoNofLevelsErr)) != ippStsNoError) return status;
    pSpec->channels = numChannels;
    double *level = pSpec->levels;
    for (int c = 0; c < numChannels; c++) {
        int n = pSpec->nLevels[c] = nLevels[c];
        if (pLevels) CHECK_PTR(pLevels[c]);
        for (int i = 0; i < n; i++)
            level[i] = pLevels ? pLevels[c][i] : lower[c] + (double)i * (upper[c] - lower[c]) / (n - 1);
        level += n;
    }
    return ippStsNoError;
}
/* Uniform levels: nLevels[c] evenly from lowerLevel[c] to upperLevel[c]. */
IppStatus ippiHistogramUniformInit(int dataType, const float *lowerLevel, const float *upperLevel, const int *nLevels,
                                   int numChannels, histogram_spec *pSpec)
{
    (void)dataType;
    CHECK_PTR(lowerLevel); CHECK_PTR(upperLevel);
    return histogram_init(NULL, lowerLevel, upperLevel, nLevels, numChannels, pSpec);
}
IppStatus ippiHistogramInit(int dataType, const float *const *pLevels, const int *nLevels, int numChannels, histogram_spec *pSpec)
{
    (void)dataType;
    CHECK_PTR(pLevels);
    return histogram_init(pLevels, NULL, NULL, nLevels, numChannels, pSpec);
}

IppStatus ippiHistogramGetLevels(const histogram_spec *pSpec, float *const *pLevels)
{
    CHECK_PTR(pSpec); CHECK_PTR(pLevels);
    const double *level = pSpec->levels;
    for (int c = 0; c < pSpec->channels; c++) {
        CHECK_PTR(pLevels[c]);
        for (int i = 0; i < pSpec->nLevels[c]; i++) pLevels[c][i] = (float)level[i];
        level += pSpec->nLevels[c];
    }
    return ippStsNoError;
}

/* Counts every channel of the roi into its own nLevels - 1 bins. */
static IppStatus histogram(const void *pSrc, int srcStep, IppiSize roi, Ipp32u *const *pHist, const histogram_spec *spec, int type, int ch)
{
    CHECK_PTR(spec); CHECK_PTR(pHist);
    CHECK_IMAGE(pSrc, srcStep, roi, char, ch * item_size(type));
    if (spec->channels != ch) return ippStsNumChannelsErr;
    const double *level = spec->levels;
    for (int c = 0; c < ch; c++) {
        int n = spec->nLevels[c];
        CHECK_PTR(pHist[c]);
        memset(pHist[c], 0, (size_t)(n - 1) * sizeof(Ipp32u));
        FOR_ROI(roi) {
            int k = find_level(level, n, load_item(ITEM(pSrc, srcStep, type, ch, x, y, c), type));
            if (k >= 0) pHist[c][k]++;
        }
        level += n;
    }
    return ippStsNoError;
}
#define HISTOGRAM_C1(S, T, type) \
    IppStatus ippiHistogram_##S##_C1R(const T *pSrc, int srcStep, IppiSize roi, Ipp32u *pHist, const histogram_spec *pSpec, \
                                      Ipp8u *pBuffer) \
    { (void)pBuffer; return histogram(pSrc, srcStep, roi, &pHist, pSpec, type, 1); }
HISTOGRAM_C1(8u, Ipp8u, ipp8u)
HISTOGRAM_C1(16s, Ipp16s, ipp16s)
HISTOGRAM_C1(16u, Ipp16u, ipp16u)
HISTOGRAM_C1(32f, Ipp32f, ipp32f)
IppStatus ippiHistogram_8u_C4R(const Ipp8u *pSrc, int srcStep, IppiSize roi, Ipp32u *const *pHist, const histogram_spec *pSpec, Ipp8u *pBuffer)
{ (void)pBuffer; return histogram(pSrc, srcStep, roi, pHist, pSpec, ipp8u, 4); }

/*
 * LUT spec: for each channel, copies of its levels and values. A value v with
 * level[k] <= v < level[k + 1] becomes value[k] (nearest), the line between the two points
 * (linear) or the cubic through the four neighbouring points (cubic); others stay as they are.
 */
typedef struct {
    int interpolation;
    int channels;
    int nLevels[4];
    double data[]; /* per channel: levels, then values */
} lut_spec;

static IppStatus check_lut(int interpolation, int channels, const int *nLevels)
{
    if (interpolation != NearestNeighbor && interpolation != Linear && interpolation != Cubic) return ippStsInterpolationErr;
    return check_levels(nLevels, channels, ippStsLUTNofLevelsErr);
}

IppStatus ippiLUT_GetSize(int interpolation, int dataType, Ipp32u channels, IppiSize roi, const int *nLevels, int *pSpecSize)
{
    IppStatus status;
    (void)dataType;
    CHECK_PTR(pSpecSize);
    CHECK_ROI(roi);
    if ((status = check_lut(interpolation, (int)channels, nLevels)) != ippStsNoError) return status;
    *pSpecSize = (int)sizeof(lut_spec);
    for (Ipp32u c = 0; c < channels; c++) *pSpecSize += 2 * nLevels[c] * (int)sizeof(double);
    return ippStsNoError;
}

static IppStatus lut_init(int interpolation, Ipp32u channels, IppiSize roi, const void *const *pValues, const void *const *pLevels,
                          const int *nLevels, lut_spec *pSpec, int itemType)
{
    IppStatus status;
    CHECK_PTR(pValues); CHECK_PTR(pLevels); CHECK_PTR(pSpec);
    CHECK_ROI(roi);
    if ((status = check_lut(interpolation, (int)channels, nLevels)) != ippStsNoError) return status;
    pSpec->interpolation = interpolation;
    pSpec->channels = (int)channels;
    double *data = pSpec->data;
    for (Ipp32u c = 0; c < channels; c++) {
        int n = pSpec->nLevels[c] = nLevels[c];
        CHECK_PTR(pLevels[c]); CHECK_PTR(pValues[c]);
        for (int i = 0; i < n; i++) {
            data[i] = itemType == ipp32f ? ((const Ipp32f *)pLevels[c])[i] : ((const Ipp32s *)pLevels[c])[i];
            data[n + i] = itemType == ipp32f ? ((const Ipp32f *)pValues[c])[i] : ((const Ipp32s *)pValues[c])[i];
        }
        data += 2 * n;
    }
    return ippStsNoError;
}
#define LUT_INIT(S, V, itemType) \
    IppStatus ippiLUT_Init_##S(int interpolation, Ipp32u channels, IppiSize roi, const V *const *pValues, \
                               const V *const *pLevels, const int *nLevels, lut_spec *pSpec) \
    { return lut_init(interpolation, channels, roi, (const void *const *)pValues, (const void *const *)pLevels, nLevels, pSpec, itemType); }
LUT_INIT(8u, Ipp32s, ipp32s)
LUT_INIT(16s, Ipp32s, ipp32s)
LUT_INIT(16u, Ipp32s, ipp32s)
LUT_INIT(32f, Ipp32f, ipp32f)

/* The cubic through the (up to) four levels around interval k, by Lagrange's formula. */
static double cubic_through(const double *level, const double *value, int n, int k, double v)
{
    int first = k - 1 < 0 ? 0 : k - 1, last = first + 3 > n - 1 ? n - 1 : first + 3;
    double sum = 0;
    if (last - first < 3 && last - 3 >= 0) first = last - 3;
    for (int i = first; i <= last; i++) {
        double term = value[i];
        for (int j = first; j <= last; j++)
            if (j != i) term *= (v - level[j]) / (level[i] - level[j]);
        sum += term;
    }
    return sum;
}

static IppStatus lut(void *pSrcDst, int step, IppiSize roi, const lut_spec *spec, int type)
{
    CHECK_PTR(spec);
    CHECK_IMAGE(pSrcDst, step, roi, char, spec->channels * item_size(type));
    const double *data = spec->data;
    for (int c = 0; c < spec->channels; c++) {
        int n = spec->nLevels[c];
        const double *level = data, *value = data + n;
        FOR_ROI(roi) {
            void *p = ITEM(pSrcDst, step, type, spec->channels, x, y, c);
            double v = load_item(p, type);
            int k = find_level(level, n, v);
            if (k < 0) continue;
            if (spec->interpolation == Linear)
                v = value[k] + (v - level[k]) * (value[k + 1] - value[k]) / (level[k + 1] - level[k]);
            else if (spec->interpolation == Cubic)
                v = cubic_through(level, value, n, k, v);
            else
                v = value[k];
            store_item(p, type, v);
        }
        data += 2 * n;
    }
    return ippStsNoError;
}
IppStatus ippiLUT_8u_C1IR(Ipp8u *pSrcDst, int step, IppiSize roi, const lut_spec *pSpec) { return lut(pSrcDst, step, roi, pSpec, ipp8u); }
IppStatus ippiLUT_16s_C1IR(Ipp16s *pSrcDst, int step, IppiSize roi, const lut_spec *pSpec) { return lut(pSrcDst, step, roi, pSpec, ipp16s); }
IppStatus ippiLUT_16u_C1IR(Ipp16u *pSrcDst, int step, IppiSize roi, const lut_spec *pSpec) { return lut(pSrcDst, step, roi, pSpec, ipp16u); }
IppStatus ippiLUT_32f_C1IR(Ipp32f *pSrcDst, int step, IppiSize roi, const lut_spec *pSpec) { return lut(pSrcDst, step, roi, pSpec, ipp32f); }

/* Palette: dst = table[src], indexed by the low nBitSize bits of src. */
#define PALETTE(name, S, D, maxBits) \
    IppStatus name(const S *pSrc, int srcStep, D *pDst, int dstStep, IppiSize roi, const D *pTable, int nBitSize) \
    { \
        CHECK_PTR(pTable); \
        CHECK_IMAGE(pSrc, srcStep, roi, S, 1); \
        CHECK_IMAGE(pDst, dstStep, roi, D, 1); \
        if (nBitSize < 1 || nBitSize > (maxBits)) return ippStsOutOfRangeErr; \
        FOR_ROI(roi) PIX(D, pDst, dstStep, x, y) = pTable[PIX(const S, pSrc, srcStep, x, y) & ((1u << nBitSize) - 1)]; \
        return ippStsNoError; \
    }
PALETTE(ippiLUTPalette_8u32u_C1R, Ipp8u, Ipp32u, 8)
PALETTE(ippiLUTPalette_16u_C1R, Ipp16u, Ipp16u, 16)
PALETTE(ippiLUTPalette_16u32u_C1R, Ipp16u, Ipp32u, 16)

/* Each of the first three channels through its own table; the fourth is left untouched. */
IppStatus ippiLUTPalette_8u_AC4R(const Ipp8u *pSrc, int srcStep, Ipp8u *pDst, int dstStep, IppiSize roi, const Ipp8u *const *pTable, int nBitSize)
{
    CHECK_PTR(pTable);
    CHECK_IMAGE(pSrc, srcStep, roi, Ipp8u, 4);
    CHECK_IMAGE(pDst, dstStep, roi, Ipp8u, 4);
    if (nBitSize < 1 || nBitSize > 8) return ippStsOutOfRangeErr;
    for (int c = 0; c < 3; c++) CHECK_PTR(pTable[c]);
    FOR_ROI(roi) for (int c = 0; c < 3; c++)
        PIX(Ipp8u, pDst, dstStep, x * 4 + c, y) = pTable[c][PIX(const Ipp8u, pSrc, srcStep, x * 4 + c, y) & ((1u << nBitSize) - 1)];
    return ippStsNoError;
}
