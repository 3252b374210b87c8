/*
 * Stand-in for the native IPP library: image filters (general kernel, median, Gaussian,
 * low-pass, window sum). Replaces that part of NORVOLOR.Native.IPP.dll. Each filter copies the
 * roi with its border into the work buffer as doubles, then works over windows of that copy.
 */
#include "ipp.h"

/* The border types the filters take. */
static int known_border(int border) { return border == ippBorderRepl || border == ippBorderMirror || border == ippBorderConst; }

static int border_index(int i, int n, int border)
{
    if (border == ippBorderMirror) i = i < 0 ? -i : i >= n ? 2 * (n - 1) - i : i;
    return clampi(i, 0, n - 1);
}

/*
 * Copies the roi into out as doubles, (roi.width + win.width - 1) a row, with the border a
 * window anchored at (win.x, win.y) needs: Replicated repeats the edge, Mirror reflects without
 * repeating it, Const uses value; another border type is BorderError.
 */
IppStatus pad_image(const void *pSrc, int step, int type, IppiSize roi, window win, int border, double value, double *out)
{
    int w = roi.width + win.width - 1, h = roi.height + win.height - 1;
    CHECK_IMAGE(pSrc, step, roi, char, item_size(type));
    CHECK_PTR(out);
    if (!known_border(border)) return ippStsBorderErr;
    for (int y = 0; y < h; y++)
        for (int x = 0; x < w; x++) {
            int sx = x - win.x, sy = y - win.y;
            int outside = sx < 0 || sy < 0 || sx >= roi.width || sy >= roi.height;
            out[y * w + x] = border == ippBorderConst && outside ? value
                : load_item(ITEM(pSrc, step, type, 1, border_index(sx, roi.width, border), border_index(sy, roi.height, border), 0), type);
        }
    return ippStsNoError;
}

/* A window centred at ((width - 1) / 2, (height - 1) / 2). */
static window centred(IppiSize mask) { return (window){ (mask.width - 1) / 2, (mask.height - 1) / 2, mask.width, mask.height }; }

/* Sum of weight[j * width + i] * padded pixel over the window at (x, y); a null weight sums. */
static double window_sum(const double *padded, int paddedWidth, int x, int y, window win, const double *weight)
{
    double sum = 0;
    for (int j = 0; j < win.height; j++)
        for (int i = 0; i < win.width; i++)
            sum += (weight ? weight[j * win.width + i] : 1) * padded[(y + j) * paddedWidth + x + i];
    return sum;
}

/*
 * General kernel: convolution with the kernel centred at ((width - 1) / 2, (height - 1) / 2).
 * The spec keeps the kernel reversed, so the filter runs as a correlation; the integer form
 * divides the sum by the divisor and rounds by the round mode.
 */
typedef struct {
    IppiSize size;
    double divisor;
    int roundMode;
    double kernel[];
} filter_spec;

IppStatus ippiFilterBorderGetSize(IppiSize kernelSize, IppiSize dstRoiSize, int dataType, int kernelType, int numChannels,
                                  int *pSpecSize, int *pBufferSize)
{
    (void)dataType; (void)kernelType;
    CHECK_PTR(pSpecSize); CHECK_PTR(pBufferSize);
    CHECK_ROI(kernelSize); CHECK_ROI(dstRoiSize);
    if (numChannels != 1) return ippStsNumChannelsErr;
    *pSpecSize = (int)sizeof(filter_spec) + kernelSize.width * kernelSize.height * (int)sizeof(double);
    *pBufferSize = padded_size(dstRoiSize, kernelSize);
    return ippStsNoError;
}

static IppStatus filter_init(const void *pKernel, int type, IppiSize kernelSize, double divisor, int numChannels, int roundMode,
                           filter_spec *pSpec)
{
    int n = kernelSize.width * kernelSize.height;
    CHECK_PTR(pKernel); CHECK_PTR(pSpec);
    CHECK_ROI(kernelSize);
    if (numChannels != 1) return ippStsNumChannelsErr;
    if (divisor == 0) return ippStsDivisorErr;
    pSpec->size = kernelSize;
    pSpec->divisor = divisor;
    pSpec->roundMode = roundMode;
    for (int i = 0; i < n; i++) pSpec->kernel[i] = load_item((const char *)pKernel + (n - 1 - i) * item_size(type), type);
    return ippStsNoError;
}
IppStatus ippiFilterBorderInit_16s(const Ipp16s *pKernel, IppiSize kernelSize, int divisor, int dataType, int numChannels,
                                   int roundMode, filter_spec *pSpec)
{
    (void)dataType;
    return filter_init(pKernel, ipp16s, kernelSize, divisor, numChannels, roundMode, pSpec);
}
IppStatus ippiFilterBorderInit_32f(const Ipp32f *pKernel, IppiSize kernelSize, int dataType, int numChannels, int roundMode,
                                   filter_spec *pSpec)
{
    (void)dataType;
    return filter_init(pKernel, ipp32f, kernelSize, 1, numChannels, roundMode, pSpec);
}

static IppStatus filter_border(const void *pSrc, int srcStep, void *pDst, int dstStep, IppiSize roi, int border,
                               double borderValue, const filter_spec *spec, Ipp8u *pBuffer, int type)
{
    CHECK_PTR(spec); CHECK_PTR(pBuffer);
    CHECK_IMAGE(pDst, dstStep, roi, char, item_size(type));
    /* the reversed kernel's centre is the mirror image of the kernel's */
    window win = { spec->size.width / 2, spec->size.height / 2, spec->size.width, spec->size.height };
    double *padded = (double *)pBuffer;
    IppStatus status = pad_image(pSrc, srcStep, type, roi, win, border, borderValue, padded);
    if (status != ippStsNoError) return status;
    FOR_ROI(roi) {
        double v = window_sum(padded, roi.width + win.width - 1, x, y, win, spec->kernel) / spec->divisor;
        store_item(ITEM(pDst, dstStep, type, 1, x, y, 0), type, type == ipp32f ? v : round_mode(v, spec->roundMode));
    }
    return ippStsNoError;
}
IppStatus ippiFilterBorder_16s_C1R(const Ipp16s *pSrc, int srcStep, Ipp16s *pDst, int dstStep, IppiSize dstRoiSize, int border,
                                   const Ipp16s *borderValue, const filter_spec *pSpec, Ipp8u *pBuffer)
{ return filter_border(pSrc, srcStep, pDst, dstStep, dstRoiSize, border, borderValue ? *borderValue : 0, pSpec, pBuffer, ipp16s); }
IppStatus ippiFilterBorder_32f_C1R(const Ipp32f *pSrc, int srcStep, Ipp32f *pDst, int dstStep, IppiSize dstRoiSize, int border,
                                   const Ipp32f *borderValue, const filter_spec *pSpec, Ipp8u *pBuffer)
{ return filter_border(pSrc, srcStep, pDst, dstStep, dstRoiSize, border, borderValue ? *borderValue : 0, pSpec, pBuffer, ipp32f); }

/* Median over an odd mask; the buffer holds the padded roi, then the window being sorted. */
IppStatus ippiFilterMedianBorderGetBufferSize(IppiSize roi, IppiSize mask, int dataType, int numChannels, int *pBufferSize)
{
    (void)dataType;
    CHECK_PTR(pBufferSize);
    CHECK_ROI(roi); CHECK_ROI(mask);
    if (mask.width % 2 == 0 || mask.height % 2 == 0) return ippStsMaskSizeErr;
    if (numChannels != 1) return ippStsNumChannelsErr;
    *pBufferSize = padded_size(roi, mask) + mask.width * mask.height * (int)sizeof(double);
    return ippStsNoError;
}
static int compare_doubles(const void *a, const void *b)
{
    double x = *(const double *)a, y = *(const double *)b;
    return x < y ? -1 : x > y;
}
static IppStatus median(const void *pSrc, int srcStep, void *pDst, int dstStep, IppiSize roi, IppiSize mask, int border,
                        double borderValue, Ipp8u *pBuffer, int type)
{
    CHECK_PTR(pBuffer);
    CHECK_ROI(mask);
    CHECK_IMAGE(pDst, dstStep, roi, char, item_size(type));
    if (mask.width % 2 == 0 || mask.height % 2 == 0) return ippStsMaskSizeErr;
    window win = centred(mask);
    int paddedWidth = roi.width + mask.width - 1, n = mask.width * mask.height;
    double *padded = (double *)pBuffer, *values = (double *)(pBuffer + padded_size(roi, mask));
    IppStatus status = pad_image(pSrc, srcStep, type, roi, win, border, borderValue, padded);
    if (status != ippStsNoError) return status;
    FOR_ROI(roi) {
        for (int j = 0; j < mask.height; j++)
            memcpy(values + j * mask.width, padded + (y + j) * paddedWidth + x, (size_t)mask.width * sizeof(double));
        qsort(values, (size_t)n, sizeof(double), compare_doubles);
        store_item(ITEM(pDst, dstStep, type, 1, x, y, 0), type, values[n / 2]);
    }
    return ippStsNoError;
}
#define MEDIAN(S, T, type) \
    IppStatus ippiFilterMedianBorder_##S##_C1R(const T *pSrc, int srcStep, T *pDst, int dstStep, IppiSize roi, IppiSize mask, \
                                               int border, T borderValue, Ipp8u *pBuffer) \
    { return median(pSrc, srcStep, pDst, dstStep, roi, mask, border, borderValue, pBuffer, type); }
MEDIAN(8u, Ipp8u, ipp8u)
MEDIAN(16s, Ipp16s, ipp16s)
MEDIAN(32f, Ipp32f, ipp32f)

/*
 * Gaussian: the spec keeps the normalised one-dimensional kernel and the border; the filter runs
 * rows then columns. The buffer holds the padded roi, then the row pass over its full height.
 */
typedef struct {
    int size;
    int border;
    double kernel[];
} gaussian_spec;

IppStatus ippiFilterGaussianGetBufferSize(IppiSize roi, int kernelSize, int dataType, int numChannels, int *pSpecSize, int *pBufferSize)
{
    (void)dataType;
    CHECK_PTR(pSpecSize); CHECK_PTR(pBufferSize);
    CHECK_ROI(roi);
    if (kernelSize < 3 || kernelSize % 2 == 0) return ippStsMaskSizeErr;
    if (numChannels != 1) return ippStsNumChannelsErr;
    *pSpecSize = (int)sizeof(gaussian_spec) + kernelSize * (int)sizeof(double);
    *pBufferSize = padded_size(roi, (IppiSize){ kernelSize, kernelSize }) + roi.width * (roi.height + kernelSize - 1) * (int)sizeof(double);
    return ippStsNoError;
}

IppStatus ippiFilterGaussianInit(IppiSize roi, int kernelSize, float sigma, int borderType, int dataType, int numChannels,
                                 gaussian_spec *pSpec, Ipp8u *pBuffer)
{
    double sum = 0;
    (void)dataType; (void)pBuffer;
    CHECK_PTR(pSpec);
    CHECK_ROI(roi);
    if (kernelSize < 3 || kernelSize % 2 == 0) return ippStsMaskSizeErr;
    if (!(sigma > 0)) return ippStsBadArgErr;
    if (numChannels != 1) return ippStsNumChannelsErr;
    if (!known_border(borderType)) return ippStsBorderErr;
    pSpec->size = kernelSize;
    pSpec->border = borderType;
    for (int i = 0; i < kernelSize; i++) {
        double d = i - kernelSize / 2;
        sum += pSpec->kernel[i] = exp(-d * d / (2.0 * sigma * sigma));
    }
    for (int i = 0; i < kernelSize; i++) pSpec->kernel[i] /= sum;
    return ippStsNoError;
}

static IppStatus gaussian(const void *pSrc, int srcStep, void *pDst, int dstStep, IppiSize roi, int border, double borderValue,
                          const gaussian_spec *spec, Ipp8u *pBuffer, int type)
{
    CHECK_PTR(spec); CHECK_PTR(pBuffer);
    CHECK_IMAGE(pDst, dstStep, roi, char, item_size(type));
    int k = spec->size, paddedWidth = roi.width + k - 1;
    IppiSize mask = { k, k };
    window row = { k / 2, 0, k, 1 }, column = { 0, k / 2, 1, k };
    double *padded = (double *)pBuffer, *rows = (double *)(pBuffer + padded_size(roi, mask));
    IppStatus status = pad_image(pSrc, srcStep, type, roi, centred(mask), border, borderValue, padded);
    if (status != ippStsNoError) return status;
    for (int y = 0; y < roi.height + k - 1; y++)
        for (int x = 0; x < roi.width; x++) rows[y * roi.width + x] = window_sum(padded, paddedWidth, x, y, row, spec->kernel);
    FOR_ROI(roi) store_item(ITEM(pDst, dstStep, type, 1, x, y, 0), type, window_sum(rows, roi.width, x, y, column, spec->kernel));
    return ippStsNoError;
}
IppStatus ippiFilterGaussian_8u_C1R(const Ipp8u *pSrc, int srcStep, Ipp8u *pDst, int dstStep, IppiSize roi, int borderType,
                                    Ipp8u borderValue, const gaussian_spec *pSpec, Ipp8u *pBuffer)
{ return gaussian(pSrc, srcStep, pDst, dstStep, roi, borderType, borderValue, pSpec, pBuffer, ipp8u); }
IppStatus ippiFilterGaussian_32f_C1R(const Ipp32f *pSrc, int srcStep, Ipp32f *pDst, int dstStep, IppiSize roi, int borderType,
                                     Ipp32f borderValue, const gaussian_spec *pSpec, Ipp8u *pBuffer)
{ return gaussian(pSrc, srcStep, pDst, dstStep, roi, borderType, borderValue, pSpec, pBuffer, ipp32f); }

/* Low-pass: the mean over a 3x3 or 5x5 window (IppiMaskSize 33 or 55). */
static int lowpass_mask(int mask, IppiSize *size)
{
    if (mask != 33 && mask != 55) return 0;
    *size = (IppiSize){ mask / 10, mask % 10 };
    return 1;
}
static IppStatus lowpass_buffer_size(IppiSize roi, int mask, int *pBufferSize)
{
    IppiSize size;
    CHECK_PTR(pBufferSize);
    CHECK_ROI(roi);
    if (!lowpass_mask(mask, &size)) return ippStsMaskSizeErr;
    *pBufferSize = padded_size(roi, size);
    return ippStsNoError;
}
IppStatus ippiFilterLowpassGetBufferSize_8u_C1R(IppiSize roi, int mask, int *pBufferSize) { return lowpass_buffer_size(roi, mask, pBufferSize); }
IppStatus ippiFilterLowpassGetBufferSize_32f_C1R(IppiSize roi, int mask, int *pBufferSize) { return lowpass_buffer_size(roi, mask, pBufferSize); }

/* The sum (or, for a mean, the sum over the window's area) of a centred window at every pixel. */
static IppStatus window_filter(const void *pSrc, int srcStep, void *pDst, int dstStep, IppiSize roi, IppiSize mask, int border,
                               double borderValue, Ipp8u *pBuffer, int type, int mean)
{
    CHECK_PTR(pBuffer);
    CHECK_IMAGE(pDst, dstStep, roi, char, item_size(type));
    window win = centred(mask);
    double *padded = (double *)pBuffer, area = mean ? mask.width * mask.height : 1;
    IppStatus status = pad_image(pSrc, srcStep, type, roi, win, border, borderValue, padded);
    if (status != ippStsNoError) return status;
    FOR_ROI(roi)
        store_item(ITEM(pDst, dstStep, type, 1, x, y, 0), type, window_sum(padded, roi.width + mask.width - 1, x, y, win, NULL) / area);
    return ippStsNoError;
}
#define LOWPASS(S, T, type) \
    IppStatus ippiFilterLowpassBorder_##S##_C1R(const T *pSrc, int srcStep, T *pDst, int dstStep, IppiSize roi, int mask, \
                                                int borderType, T borderValue, Ipp8u *pBuffer) \
    { \
        IppiSize size; \
        if (!lowpass_mask(mask, &size)) return ippStsMaskSizeErr; \
        return window_filter(pSrc, srcStep, pDst, dstStep, roi, size, borderType, borderValue, pBuffer, type, 1); \
    }
LOWPASS(8u, Ipp8u, ipp8u)
LOWPASS(32f, Ipp32f, ipp32f)

IppStatus ippiSumWindowGetBufferSize(IppiSize roi, IppiSize maskSize, int dataType, int numChannels, int *pBufferSize)
{
    (void)dataType;
    CHECK_PTR(pBufferSize);
    CHECK_ROI(roi); CHECK_ROI(maskSize);
    if (numChannels != 1) return ippStsNumChannelsErr;
    *pBufferSize = padded_size(roi, maskSize);
    return ippStsNoError;
}
IppStatus ippiSumWindow_32f_C1R(const Ipp32f *pSrc, int srcStep, Ipp32f *pDst, int dstStep, IppiSize roi, IppiSize maskSize,
                                int borderType, const Ipp32f *borderValue, Ipp8u *pBuffer)
{
    CHECK_ROI(maskSize);
    return window_filter(pSrc, srcStep, pDst, dstStep, roi, maskSize, borderType, borderValue ? *borderValue : 0, pBuffer, ipp32f, 0);
}
