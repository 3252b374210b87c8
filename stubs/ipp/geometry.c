/*
 * Stand-in for the native IPP library: resize (nearest, linear, super-sampling) and remap.
 * Replaces that part of NORVOLOR.Native.IPP.dll. Pixel centres map as
 * source x = (x + 0.5) * srcWidth / dstWidth - 0.5; integer results round and saturate, and the
 * channels of C4 images stay apart.
 */
#include "ipp.h"

typedef struct {
    IppiSize src, dst;
    int interpolation;
    int hint;
} resize_spec;

/* Catmull-Rom weight of a neighbour at distance t. */
static double cubic_weight(double t)
{
    t = fabs(t);
    return t <= 1 ? (1.5 * t - 2.5) * t * t + 1 : t < 2 ? ((-0.5 * t + 2.5) * t - 4) * t + 2 : 0;
}

/* Samples item c at (sx, sy); neighbours outside the rectangle r repeat its edge pixels. */
static double sample(const void *pSrc, int step, int type, int ch, int c, double sx, double sy, int interpolation, IppiRect r)
{
    int x0 = (int)floor(sx), y0 = (int)floor(sy), first = 0, taps = 2;
    double sum = 0;
    if (interpolation == NearestNeighbor) {
        int nx = clampi((int)floor(sx + 0.5), r.x, r.x + r.width - 1), ny = clampi((int)floor(sy + 0.5), r.y, r.y + r.height - 1);
        return load_item(ITEM(pSrc, step, type, ch, nx, ny, c), type);
    }
    if (interpolation == Cubic) { first = -1; taps = 4; }
    for (int j = first; j < first + taps; j++)
        for (int i = first; i < first + taps; i++) {
            double wx = interpolation == Cubic ? cubic_weight(sx - (x0 + i)) : 1 - fabs(sx - (x0 + i));
            double wy = interpolation == Cubic ? cubic_weight(sy - (y0 + j)) : 1 - fabs(sy - (y0 + j));
            int px = clampi(x0 + i, r.x, r.x + r.width - 1), py = clampi(y0 + j, r.y, r.y + r.height - 1);
            sum += wx * wy * load_item(ITEM(pSrc, step, type, ch, px, py, c), type);
        }
    return sum;
}

/* The mean of item c over the source area [x0, x1) x [y0, y1), partial pixels weighted by cover. */
static double area_mean(const void *pSrc, int step, int type, int ch, int c, double x0, double x1, double y0, double y1)
{
    double sum = 0;
    for (int y = (int)floor(y0); y < y1; y++)
        for (int x = (int)floor(x0); x < x1; x++) {
            double w = (fmin(x + 1, x1) - fmax(x, x0)) * (fmin(y + 1, y1) - fmax(y, y0));
            sum += w * load_item(ITEM(pSrc, step, type, ch, x, y, c), type);
        }
    return sum / ((x1 - x0) * (y1 - y0));
}

static IppStatus resize_init(IppiSize srcSize, IppiSize dstSize, resize_spec *pSpec, int interpolation)
{
    CHECK_PTR(pSpec);
    CHECK_ROI(srcSize);
    CHECK_ROI(dstSize);
    /* super-sampling is for downscaling only */
    if (interpolation == SuperSampling && (dstSize.width > srcSize.width || dstSize.height > srcSize.height)) return ippStsSizeErr;
    *pSpec = (resize_spec){ srcSize, dstSize, interpolation, 0 };
    return ippStsNoError;
}

/*
 * Writes the dstSize tile at dstOffset of the destination the spec was made for. The buffer
 * holds the source x of every destination column, then the source y of every row.
 */
static IppStatus resize(const void *pSrc, int srcStep, void *pDst, int dstStep, IppiPoint offset, IppiSize dstSize,
                        const resize_spec *spec, Ipp8u *pBuffer, int type, int ch, int interpolation)
{
    CHECK_PTR(pSrc); CHECK_PTR(pDst); CHECK_PTR(spec); CHECK_PTR(pBuffer);
    CHECK_ROI(dstSize);
    if (spec->interpolation != interpolation) return ippStsBadArgErr;
    if (offset.x < 0 || offset.y < 0 || offset.x + dstSize.width > spec->dst.width || offset.y + dstSize.height > spec->dst.height)
        return ippStsSizeErr;
    if (srcStep < spec->src.width * ch * item_size(type) || dstStep < dstSize.width * ch * item_size(type)) return ippStsStepErr;
    double fx = (double)spec->src.width / spec->dst.width, fy = (double)spec->src.height / spec->dst.height;
    double *sx = (double *)pBuffer, *sy = sx + spec->dst.width;
    IppiRect whole = { 0, 0, spec->src.width, spec->src.height };
    for (int x = 0; x < spec->dst.width; x++) sx[x] = (x + 0.5) * fx - 0.5;
    for (int y = 0; y < spec->dst.height; y++) sy[y] = (y + 0.5) * fy - 0.5;
    FOR_ROI(dstSize) for (int c = 0; c < ch; c++) {
        int X = x + offset.x, Y = y + offset.y;
        double v = interpolation == SuperSampling
            ? area_mean(pSrc, srcStep, type, ch, c, X * fx, fmin((X + 1) * fx, spec->src.width),
                        Y * fy, fmin((Y + 1) * fy, spec->src.height))
            : sample(pSrc, srcStep, type, ch, c, sx[X], sy[Y], interpolation, whole);
        store_item(ITEM(pDst, dstStep, type, ch, x, y, c), type, v);
    }
    return ippStsNoError;
}

/* Get-size, init and buffer calls for one type; the spec is the same for every interpolation. */
#define RESIZE_SETUP(S) \
    IppStatus ippiResizeGetSize_##S(IppiSize srcSize, IppiSize dstSize, int interpolation, Ipp32u antialiasing, \
                                    int *pSpecSize, int *pInitBufSize) \
    { \
        (void)interpolation; (void)antialiasing; \
        CHECK_PTR(pSpecSize); CHECK_PTR(pInitBufSize); \
        CHECK_ROI(srcSize); CHECK_ROI(dstSize); \
        *pSpecSize = sizeof(resize_spec); \
        *pInitBufSize = 0; \
        return ippStsNoError; \
    } \
    IppStatus ippiResizeGetBufferSize_##S(const resize_spec *pSpec, IppiSize dstSize, Ipp32u numChannels, int *pBufSize) \
    { \
        (void)numChannels; \
        CHECK_PTR(pSpec); CHECK_PTR(pBufSize); \
        CHECK_ROI(dstSize); \
        *pBufSize = (pSpec->dst.width + pSpec->dst.height) * (int)sizeof(double); \
        return ippStsNoError; \
    } \
    IppStatus ippiResizeNearestInit_##S(IppiSize srcSize, IppiSize dstSize, resize_spec *pSpec) \
    { return resize_init(srcSize, dstSize, pSpec, NearestNeighbor); } \
    IppStatus ippiResizeLinearInit_##S(IppiSize srcSize, IppiSize dstSize, resize_spec *pSpec) \
    { return resize_init(srcSize, dstSize, pSpec, Linear); } \
    IppStatus ippiResizeSuperInit_##S(IppiSize srcSize, IppiSize dstSize, resize_spec *pSpec) \
    { return resize_init(srcSize, dstSize, pSpec, SuperSampling); }
RESIZE_SETUP(8u)
RESIZE_SETUP(16s)
RESIZE_SETUP(16u)
RESIZE_SETUP(32f)

IppStatus ippiResizeSetMode(int hint, resize_spec *pSpec)
{
    CHECK_PTR(pSpec);
    pSpec->hint = hint;
    return ippStsNoError;
}

/* The nearest, linear (replicated border only) and super-sampling calls of one type and layout. */
#define RESIZE(S, T, type, C, ch) \
    IppStatus ippiResizeNearest_##S##_##C##R(const T *pSrc, int srcStep, T *pDst, int dstStep, IppiPoint dstOffset, \
                                             IppiSize dstSize, const resize_spec *pSpec, Ipp8u *pBuffer) \
    { return resize(pSrc, srcStep, pDst, dstStep, dstOffset, dstSize, pSpec, pBuffer, type, ch, NearestNeighbor); } \
    IppStatus ippiResizeLinear_##S##_##C##R(const T *pSrc, int srcStep, T *pDst, int dstStep, IppiPoint dstOffset, \
                                            IppiSize dstSize, int border, const T *pBorderValue, \
                                            const resize_spec *pSpec, Ipp8u *pBuffer) \
    { \
        (void)pBorderValue; \
        if (border != ippBorderRepl) return ippStsBorderErr; \
        return resize(pSrc, srcStep, pDst, dstStep, dstOffset, dstSize, pSpec, pBuffer, type, ch, Linear); \
    } \
    IppStatus ippiResizeSuper_##S##_##C##R(const T *pSrc, int srcStep, T *pDst, int dstStep, IppiPoint dstOffset, \
                                           IppiSize dstSize, const resize_spec *pSpec, Ipp8u *pBuffer) \
    { return resize(pSrc, srcStep, pDst, dstStep, dstOffset, dstSize, pSpec, pBuffer, type, ch, SuperSampling); }
RESIZE(8u, Ipp8u, ipp8u, C1, 1)
RESIZE(8u, Ipp8u, ipp8u, C4, 4)
RESIZE(16s, Ipp16s, ipp16s, C1, 1)
RESIZE(16u, Ipp16u, ipp16u, C1, 1)
RESIZE(16u, Ipp16u, ipp16u, C4, 4)
RESIZE(32f, Ipp32f, ipp32f, C1, 1)

/*
 * Remap: each destination pixel reads the source at (xMap, yMap) within srcRoi; a position
 * outside srcRoi leaves that destination pixel as it was.
 */
static IppStatus remap(const void *pSrc, IppiSize srcSize, int srcStep, IppiRect srcRoi, const Ipp32f *pxMap, int xMapStep,
                       const Ipp32f *pyMap, int yMapStep, void *pDst, int dstStep, IppiSize dstRoi, int interpolation, int type)
{
    CHECK_IMAGE(pSrc, srcStep, srcSize, char, item_size(type));
    CHECK_IMAGE(pxMap, xMapStep, dstRoi, Ipp32f, 1);
    CHECK_IMAGE(pyMap, yMapStep, dstRoi, Ipp32f, 1);
    CHECK_IMAGE(pDst, dstStep, dstRoi, char, item_size(type));
    if (interpolation != NearestNeighbor && interpolation != Linear && interpolation != Cubic) return ippStsInterpolationErr;
    CHECK_ROI(srcRoi);
    if (srcRoi.x < 0 || srcRoi.y < 0 || srcRoi.x + srcRoi.width > srcSize.width || srcRoi.y + srcRoi.height > srcSize.height)
        return ippStsSizeErr;
    FOR_ROI(dstRoi) {
        double mx = PIX(const Ipp32f, pxMap, xMapStep, x, y), my = PIX(const Ipp32f, pyMap, yMapStep, x, y);
        if (mx < srcRoi.x || my < srcRoi.y || mx > srcRoi.x + srcRoi.width - 1 || my > srcRoi.y + srcRoi.height - 1) continue;
        store_item(ITEM(pDst, dstStep, type, 1, x, y, 0), type, sample(pSrc, srcStep, type, 1, 0, mx, my, interpolation, srcRoi));
    }
    return ippStsNoError;
}
IppStatus ippiRemap_32f_C1R(const Ipp32f *pSrc, IppiSize srcSize, int srcStep, IppiRect srcRoi, const Ipp32f *pxMap, int xMapStep,
                            const Ipp32f *pyMap, int yMapStep, Ipp32f *pDst, int dstStep, IppiSize dstRoiSize, int interpolation)
{ return remap(pSrc, srcSize, srcStep, srcRoi, pxMap, xMapStep, pyMap, yMapStep, pDst, dstStep, dstRoiSize, interpolation, ipp32f); }
IppStatus ippiRemap_16s_C1R(const Ipp16s *pSrc, IppiSize srcSize, int srcStep, IppiRect srcRoi, const Ipp32f *pxMap, int xMapStep,
                            const Ipp32f *pyMap, int yMapStep, Ipp16s *pDst, int dstStep, IppiSize dstRoiSize, int interpolation)
{ return remap(pSrc, srcSize, srcStep, srcRoi, pxMap, xMapStep, pyMap, yMapStep, pDst, dstStep, dstRoiSize, interpolation, ipp16s); }
