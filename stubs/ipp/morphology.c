/*
 * Stand-in for the native IPP library: morphology (dilate, erode, open) and distance transforms.
 * Replaces that part of NORVOLOR.Native.IPP.dll. The spec keeps the mask, whose non-zero bytes
 * are the neighbours, centred at ((width - 1) / 2, (height - 1) / 2).
 */
#include "ipp.h"
#include <float.h>

typedef struct {
    IppiSize roi, mask;
    Ipp8u neighbours[];
} morph_spec;

/* The buffer holds the padded roi as doubles, then one eroded roi for opening. */
static int morph_buffer_size(IppiSize roi, IppiSize mask)
{
    return padded_size(roi, mask) + roi.width * roi.height;
}

static IppStatus morph_get_size(IppiSize roi, IppiSize mask, int *pSpecSize, int *pBufferSize)
{
    CHECK_PTR(pSpecSize); CHECK_PTR(pBufferSize);
    CHECK_ROI(roi); CHECK_ROI(mask);
    *pSpecSize = (int)sizeof(morph_spec) + mask.width * mask.height;
    *pBufferSize = morph_buffer_size(roi, mask);
    return ippStsNoError;
}

static IppStatus morph_init(IppiSize roi, const Ipp8u *pMask, IppiSize mask, morph_spec *pSpec)
{
    int n = mask.width * mask.height, any = 0;
    CHECK_PTR(pMask); CHECK_PTR(pSpec);
    CHECK_ROI(roi); CHECK_ROI(mask);
    for (int i = 0; i < n; i++) any |= pMask[i];
    if (!any) return ippStsBadArgErr; /* a mask without neighbours */
    pSpec->roi = roi;
    pSpec->mask = mask;
    memcpy(pSpec->neighbours, pMask, (size_t)n);
    return ippStsNoError;
}

/* The maximum (dilate) or minimum (erode) over the neighbours; borders Replicated or Const. */
static IppStatus morph(const Ipp8u *pSrc, int srcStep, Ipp8u *pDst, int dstStep, IppiSize roi, int border, Ipp8u borderValue,
                       const morph_spec *spec, Ipp8u *pBuffer, int dilate)
{
    CHECK_PTR(spec); CHECK_PTR(pBuffer);
    CHECK_IMAGE(pDst, dstStep, roi, Ipp8u, 1);
    if (border != ippBorderRepl && border != ippBorderConst) return ippStsBorderErr;
    if (roi.width > spec->roi.width || roi.height > spec->roi.height) return ippStsSizeErr;
    IppiSize m = spec->mask;
    window win = { (m.width - 1) / 2, (m.height - 1) / 2, m.width, m.height };
    int paddedWidth = roi.width + m.width - 1;
    double *padded = (double *)pBuffer;
    IppStatus status = pad_image(pSrc, srcStep, ipp8u, roi, win, border, borderValue, padded);
    if (status != ippStsNoError) return status;
    FOR_ROI(roi) {
        double best = dilate ? 0 : 255;
        for (int j = 0; j < m.height; j++)
            for (int i = 0; i < m.width; i++)
                if (spec->neighbours[j * m.width + i]) {
                    double v = padded[(y + j) * paddedWidth + x + i];
                    best = dilate ? fmax(best, v) : fmin(best, v);
                }
        PIX(Ipp8u, pDst, dstStep, x, y) = (Ipp8u)best;
    }
    return ippStsNoError;
}

IppStatus ippiMorphologyBorderGetSize_8u_C1R(IppiSize roi, IppiSize mask, int *pSpecSize, int *pBufferSize)
{ return morph_get_size(roi, mask, pSpecSize, pBufferSize); }
IppStatus ippiMorphologyBorderInit_8u_C1R(IppiSize roi, const Ipp8u *pMask, IppiSize mask, morph_spec *pSpec, Ipp8u *pBuffer)
{ (void)pBuffer; return morph_init(roi, pMask, mask, pSpec); }
IppStatus ippiDilateBorder_8u_C1R(const Ipp8u *pSrc, int srcStep, Ipp8u *pDst, int dstStep, IppiSize roi, int borderType,
                                  Ipp8u borderValue, const morph_spec *pSpec, Ipp8u *pBuffer)
{ return morph(pSrc, srcStep, pDst, dstStep, roi, borderType, borderValue, pSpec, pBuffer, 1); }
IppStatus ippiErodeBorder_8u_C1R(const Ipp8u *pSrc, int srcStep, Ipp8u *pDst, int dstStep, IppiSize roi, int borderType,
                                 Ipp8u borderValue, const morph_spec *pSpec, Ipp8u *pBuffer)
{ return morph(pSrc, srcStep, pDst, dstStep, roi, borderType, borderValue, pSpec, pBuffer, 0); }

IppStatus ippiMorphAdvGetSize_8u_C1R(IppiSize roi, IppiSize mask, int *pSpecSize, int *pBufferSize)
{ return morph_get_size(roi, mask, pSpecSize, pBufferSize); }
IppStatus ippiMorphAdvInit_8u_C1R(IppiSize roi, const Ipp8u *pMask, IppiSize mask, morph_spec *pSpec, Ipp8u *pBuffer)
{ (void)pBuffer; return morph_init(roi, pMask, mask, pSpec); }
/* Opening: erosion into the end of the buffer, then dilation of that with the same mask. */
IppStatus ippiMorphOpenBorder_8u_C1R(const Ipp8u *pSrc, int srcStep, Ipp8u *pDst, int dstStep, IppiSize roi, int borderType,
                                     Ipp8u borderValue, const morph_spec *pSpec, Ipp8u *pBuffer)
{
    IppStatus status;
    CHECK_PTR(pSpec); CHECK_PTR(pBuffer);
    CHECK_ROI(roi);
    Ipp8u *eroded = pBuffer + morph_buffer_size(roi, pSpec->mask) - roi.width * roi.height;
    if ((status = morph(pSrc, srcStep, eroded, roi.width, roi, borderType, borderValue, pSpec, pBuffer, 0)) != ippStsNoError)
        return status;
    return morph(eroded, roi.width, pDst, dstStep, roi, borderType, borderValue, pSpec, pBuffer, 1);
}

/*
 * Chamfer distance from each non-zero pixel to the nearest zero pixel: pMetrics[0] per edge step,
 * pMetrics[1] per diagonal step, in a forward and a backward pass. Zero pixels get 0.
 */
IppStatus ippiDistanceTransform_3x3_8u32f_C1R(const Ipp8u *pSrc, int srcStep, Ipp32f *pDst, int dstStep, IppiSize roi, const Ipp32f *pMetrics)
{
    static const int dx[4] = { -1, 0, 1, -1 }, dy[4] = { 0, -1, -1, -1 }; /* the neighbours seen before a pixel */
    CHECK_PTR(pMetrics);
    CHECK_IMAGE(pSrc, srcStep, roi, Ipp8u, 1);
    CHECK_IMAGE(pDst, dstStep, roi, Ipp32f, 1);
    FOR_ROI(roi) PIX(Ipp32f, pDst, dstStep, x, y) = PIX(const Ipp8u, pSrc, srcStep, x, y) ? FLT_MAX : 0;
    for (int pass = 0; pass < 2; pass++)
        for (int n = 0; n < roi.width * roi.height; n++) {
            int x = n % roi.width, y = n / roi.width, sign = pass ? -1 : 1;
            if (pass) { x = roi.width - 1 - x; y = roi.height - 1 - y; }
            Ipp32f *d = &PIX(Ipp32f, pDst, dstStep, x, y);
            for (int k = 0; k < 4; k++) {
                int nx = x + sign * dx[k], ny = y + sign * dy[k];
                if (nx < 0 || ny < 0 || nx >= roi.width || ny >= roi.height) continue;
                *d = fminf(*d, PIX(Ipp32f, pDst, dstStep, nx, ny) + pMetrics[dx[k] && dy[k] ? 1 : 0]);
            }
        }
    return ippStsNoError;
}

/*
 * Exact Euclidean distance to the nearest zero pixel by the separable squared-distance method:
 * a lower envelope of parabolas along each column, then along each row. The buffer holds the
 * squared column distances, then the line arrays of the envelope.
 */
#define FAR 1e20 /* the squared distance of a pixel with no zero pixel in its column */
static double parabola_meet(const double *f, int q, int p)
{
    return ((f[q] + (double)q * q) - (f[p] + (double)p * p)) / (2.0 * (q - p));
}
static void distance_line(const double *f, int n, double *d, int *v, double *z)
{
    int k = 0;
    v[0] = 0; z[0] = -INFINITY; z[1] = INFINITY;
    for (int q = 1; q < n; q++) {
        double s = parabola_meet(f, q, v[k]);
        while (s <= z[k]) s = parabola_meet(f, q, v[--k]);
        k++; v[k] = q; z[k] = s; z[k + 1] = INFINITY;
    }
    for (int q = 0, j = 0; q < n; q++) {
        while (z[j + 1] < q) j++;
        d[q] = (double)(q - v[j]) * (q - v[j]) + f[v[j]];
    }
}

IppStatus ippiTrueDistanceTransformGetBufferSize_8u32f_C1R(IppiSize roi, int *pBufferSize)
{
    int n;
    CHECK_PTR(pBufferSize);
    CHECK_ROI(roi);
    n = roi.width > roi.height ? roi.width : roi.height;
    *pBufferSize = (roi.width * roi.height + 3 * n + 1) * (int)sizeof(double) + n * (int)sizeof(int);
    return ippStsNoError;
}

IppStatus ippiTrueDistanceTransform_8u32f_C1R(const Ipp8u *pSrc, int srcStep, Ipp32f *pDst, int dstStep, IppiSize roi, Ipp8u *pBuffer)
{
    CHECK_PTR(pBuffer);
    CHECK_IMAGE(pSrc, srcStep, roi, Ipp8u, 1);
    CHECK_IMAGE(pDst, dstStep, roi, Ipp32f, 1);
    int w = roi.width, h = roi.height, n = w > h ? w : h;
    double *grid = (double *)pBuffer, *f = grid + w * h, *d = f + n, *z = d + n;
    int *v = (int *)(z + n + 1);
    for (int x = 0; x < w; x++) {
        for (int y = 0; y < h; y++) f[y] = PIX(const Ipp8u, pSrc, srcStep, x, y) ? FAR : 0;
        distance_line(f, h, d, v, z);
        for (int y = 0; y < h; y++) grid[y * w + x] = d[y];
    }
    for (int y = 0; y < h; y++) {
        distance_line(grid + y * w, w, d, v, z);
        for (int x = 0; x < w; x++) PIX(Ipp32f, pDst, dstStep, x, y) = (Ipp32f)sqrt(d[x]);
    }
    return ippStsNoError;
}
