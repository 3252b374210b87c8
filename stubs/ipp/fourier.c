/*
 * Stand-in for the native IPP library: Fourier transforms (1-D on split double arrays, 2-D in
 * place on Ipp32fc images) and normalised cross-correlation. Replaces that part of
 * NORVOLOR.Native.IPP.dll. Forward transforms use exp(-2*pi*i*k*n/N); FFT specs take 2^order
 * points and run a radix-2 transform, DFT specs take any length and sum directly.
 */
#include "ipp.h"

/* Flags of src/FourierFlag.cs. */
enum { DivFwdByN = 1, DivInvByN = 2, DivBySqrtN = 4, NoDivByAny = 8 };

/* The spec: sizes, flag, method, then cos and sin tables for each dimension's length. */
typedef struct {
    int length[2];
    int flag;
    int fast;
    double twiddle[];
} fourier_spec;

static int spec_size(int width, int height) { return (int)sizeof(fourier_spec) + 2 * (width + height) * (int)sizeof(double); }
/* Work buffer: one line of data and one of scratch, real and imaginary parts. */
static int work_size(int width, int height) { return 4 * (width > height ? width : height) * (int)sizeof(double); }

static IppStatus check_setup(int width, int height, int flag)
{
    if (width < 1 || height < 1) return ippStsSizeErr;
    if (flag != DivFwdByN && flag != DivInvByN && flag != DivBySqrtN && flag != NoDivByAny) return ippStsFftFlagErr;
    return ippStsNoError;
}

static IppStatus get_size(int width, int height, int flag, int *pSpecSize, int *pInitSize, int *pBufSize)
{
    IppStatus status = check_setup(width, height, flag);
    CHECK_PTR(pSpecSize); CHECK_PTR(pInitSize); CHECK_PTR(pBufSize);
    if (status != ippStsNoError) return status;
    *pSpecSize = spec_size(width, height);
    *pInitSize = 0; /* the tables are built straight into the spec */
    *pBufSize = work_size(width, height);
    return ippStsNoError;
}

static IppStatus init_spec(int width, int height, int flag, int fast, fourier_spec *spec)
{
    IppStatus status = check_setup(width, height, flag);
    CHECK_PTR(spec);
    if (status != ippStsNoError) return status;
    spec->length[0] = width;
    spec->length[1] = height;
    spec->flag = flag;
    spec->fast = fast;
    double *t = spec->twiddle;
    for (int d = 0; d < 2; d++) {
        int n = spec->length[d];
        for (int k = 0; k < n; k++) {
            t[k] = cos(2 * M_PI * k / n);
            t[n + k] = -sin(2 * M_PI * k / n);
        }
        t += 2 * n;
    }
    return ippStsNoError;
}

static int order_length(int order, int *length)
{
    if (order < 0 || order > 30) return 0;
    *length = 1 << order;
    return 1;
}

/*
 * Transforms one line of n points in place, with the twiddle table t (cos then sin of -2*pi*k/n);
 * the inverse conjugates it. The direct sum uses scratch (2n doubles).
 */
static void transform_line(double *re, double *im, int n, const double *t, int inverse, int fast, double *scratch)
{
    double sign = inverse ? -1 : 1;
    if (fast) {
        for (int i = 1, j = 0; i < n; i++) { /* bit-reversed order */
            int bit = n >> 1;
            for (; j & bit; bit >>= 1) j ^= bit;
            j ^= bit;
            if (i < j) {
                double r = re[i], m = im[i];
                re[i] = re[j]; im[i] = im[j]; re[j] = r; im[j] = m;
            }
        }
        for (int len = 2; len <= n; len <<= 1)
            for (int i = 0; i < n; i += len)
                for (int k = 0; k < len / 2; k++) {
                    double wr = t[k * (n / len)], wi = sign * t[n + k * (n / len)];
                    int a = i + k, b = a + len / 2;
                    double xr = re[b] * wr - im[b] * wi, xi = re[b] * wi + im[b] * wr;
                    re[b] = re[a] - xr; im[b] = im[a] - xi;
                    re[a] += xr; im[a] += xi;
                }
        return;
    }
    for (int k = 0; k < n; k++) {
        double sr = 0, si = 0;
        for (int j = 0; j < n; j++) {
            int w = (int)((int64_t)j * k % n);
            double wr = t[w], wi = sign * t[n + w];
            sr += re[j] * wr - im[j] * wi;
            si += re[j] * wi + im[j] * wr;
        }
        scratch[k] = sr;
        scratch[n + k] = si;
    }
    memcpy(re, scratch, (size_t)n * sizeof(double));
    memcpy(im, scratch + n, (size_t)n * sizeof(double));
}

/* The factor the flag sets for a transform of n points in one direction. */
static double scale_for(int flag, int inverse, double n)
{
    if (flag == DivBySqrtN) return 1 / sqrt(n);
    return flag == (inverse ? DivInvByN : DivFwdByN) ? 1 / n : 1;
}

/* 1-D transform of split arrays: the line is gathered into the work buffer and written back. */
static IppStatus transform_1d(const Ipp64f *pSrcRe, const Ipp64f *pSrcIm, Ipp64f *pDstRe, Ipp64f *pDstIm,
                              const fourier_spec *spec, Ipp8u *pBuffer)
{
    CHECK_PTR(pSrcRe); CHECK_PTR(pSrcIm); CHECK_PTR(pDstRe); CHECK_PTR(pDstIm); CHECK_PTR(spec); CHECK_PTR(pBuffer);
    int n = spec->length[0];
    double *re = (double *)pBuffer, *im = re + n, s = scale_for(spec->flag, 0, n);
    memcpy(re, pSrcRe, (size_t)n * sizeof(double));
    memcpy(im, pSrcIm, (size_t)n * sizeof(double));
    transform_line(re, im, n, spec->twiddle, 0, spec->fast, im + n);
    for (int k = 0; k < n; k++) { pDstRe[k] = re[k] * s; pDstIm[k] = im[k] * s; }
    return ippStsNoError;
}

IppStatus ippsDFTGetSize_C_64f(int length, int flag, int hint, int *pSizeSpec, int *pSizeInit, int *pSizeBuf)
{
    (void)hint;
    return get_size(length, 1, flag, pSizeSpec, pSizeInit, pSizeBuf);
}
IppStatus ippsDFTInit_C_64f(int length, int flag, int hint, fourier_spec *pDFTSpec, int *pMemInit)
{
    (void)hint; (void)pMemInit;
    return init_spec(length, 1, flag, 0, pDFTSpec);
}
IppStatus ippsDFTFwd_CToC_64f(const Ipp64f *pSrcRe, const Ipp64f *pSrcIm, Ipp64f *pDstRe, Ipp64f *pDstIm,
                              const fourier_spec *pDFTSpec, Ipp8u *pBuffer)
{
    return transform_1d(pSrcRe, pSrcIm, pDstRe, pDstIm, pDFTSpec, pBuffer);
}

IppStatus ippsFFTGetSize_C_64f(int order, int flag, int hint, int *pSpecSize, int *pSpecBufferSize, int *pBufferSize)
{
    int n;
    (void)hint;
    IppStatus status;
    if (!order_length(order, &n)) return ippStsFftOrderErr;
    if ((status = get_size(n, 1, flag, pSpecSize, pSpecBufferSize, pBufferSize)) == ippStsNoError) *pSpecSize += 64;
    return status;
}
/* Builds the spec at the first 64-byte boundary past the start of pSpec (GetSize reserves the 64
 * bytes) and returns that pointer, inside pSpec, through ppFFTSpec. */
IppStatus ippsFFTInit_C_64f(fourier_spec **ppFFTSpec, int order, int flag, int hint, int *pSpec, int *pSpecBuffer)
{
    int n;
    IppStatus status;
    (void)hint; (void)pSpecBuffer;
    CHECK_PTR(ppFFTSpec); CHECK_PTR(pSpec);
    fourier_spec *spec = (fourier_spec *)(((uintptr_t)pSpec + 64) & ~(uintptr_t)63);
    if (!order_length(order, &n)) return ippStsFftOrderErr;
    if ((status = init_spec(n, 1, flag, 1, spec)) == ippStsNoError) *ppFFTSpec = spec;
    return status;
}
IppStatus ippsFFTFwd_CToC_64f(const Ipp64f *pSrcRe, const Ipp64f *pSrcIm, Ipp64f *pDstRe, Ipp64f *pDstIm,
                              const fourier_spec *pFFTSpec, Ipp8u *pBuffer)
{
    return transform_1d(pSrcRe, pSrcIm, pDstRe, pDstIm, pFFTSpec, pBuffer);
}

/* 2-D transform in place: every row, then every column, each gathered into the work buffer. */
static IppStatus transform_2d(Ipp32fc *pSrcDst, int step, const fourier_spec *spec, Ipp8u *pBuffer, int inverse)
{
    CHECK_PTR(pSrcDst); CHECK_PTR(spec); CHECK_PTR(pBuffer);
    int w = spec->length[0], h = spec->length[1], n = w > h ? w : h;
    double *re = (double *)pBuffer, *im = re + n, s = scale_for(spec->flag, inverse, (double)w * h);
    if (step < w * (int)sizeof(Ipp32fc)) return ippStsStepErr;
    for (int pass = 0; pass < 2; pass++) {
        int len = spec->length[pass], lines = spec->length[1 - pass];
        const double *t = pass ? spec->twiddle + 2 * w : spec->twiddle;
        for (int line = 0; line < lines; line++) {
            for (int k = 0; k < len; k++) {
                Ipp32fc *p = pass ? &PIX(Ipp32fc, pSrcDst, step, line, k) : &PIX(Ipp32fc, pSrcDst, step, k, line);
                re[k] = p->re; im[k] = p->im;
            }
            transform_line(re, im, len, t, inverse, spec->fast, im + n);
            for (int k = 0; k < len; k++) {
                Ipp32fc *p = pass ? &PIX(Ipp32fc, pSrcDst, step, line, k) : &PIX(Ipp32fc, pSrcDst, step, k, line);
                double f = pass ? s : 1;
                p->re = (float)(re[k] * f); p->im = (float)(im[k] * f);
            }
        }
    }
    return ippStsNoError;
}

IppStatus ippiFFTGetSize_C_32fc(int orderX, int orderY, int flag, int hint, int *pSizeSpec, int *pSizeInit, int *pSizeBuf)
{
    int w, h;
    (void)hint;
    if (!order_length(orderX, &w) || !order_length(orderY, &h)) return ippStsFftOrderErr;
    return get_size(w, h, flag, pSizeSpec, pSizeInit, pSizeBuf);
}
IppStatus ippiFFTInit_C_32fc(int orderX, int orderY, int flag, int hint, fourier_spec *pSpec, int *pMemInit)
{
    int w, h;
    (void)hint; (void)pMemInit;
    if (!order_length(orderX, &w) || !order_length(orderY, &h)) return ippStsFftOrderErr;
    return init_spec(w, h, flag, 1, pSpec);
}
IppStatus ippiFFTFwd_CToC_32fc_C1IR(Ipp32fc *pSrcDst, int srcDstStep, const fourier_spec *pSpec, Ipp8u *pBuffer)
{ return transform_2d(pSrcDst, srcDstStep, pSpec, pBuffer, 0); }
IppStatus ippiFFTInv_CToC_32fc_C1IR(Ipp32fc *pSrcDst, int srcDstStep, const fourier_spec *pSpec, Ipp8u *pBuffer)
{ return transform_2d(pSrcDst, srcDstStep, pSpec, pBuffer, 1); }

IppStatus ippiDFTGetSize_C_32fc(IppiSize roi, int flag, int hint, int *pSizeSpec, int *pSizeInit, int *pSizeBuf)
{
    (void)hint;
    return get_size(roi.width, roi.height, flag, pSizeSpec, pSizeInit, pSizeBuf);
}
IppStatus ippiDFTInit_C_32fc(IppiSize roi, int flag, int hint, fourier_spec *pSpec, int *pMemInit)
{
    (void)hint; (void)pMemInit;
    return init_spec(roi.width, roi.height, flag, 0, pSpec);
}
IppStatus ippiDFTFwd_CToC_32fc_C1IR(Ipp32fc *pSrcDst, int srcDstStep, const fourier_spec *pSpec, Ipp8u *pBuffer)
{ return transform_2d(pSrcDst, srcDstStep, pSpec, pBuffer, 0); }
IppStatus ippiDFTInv_CToC_32fc_C1IR(Ipp32fc *pSrcDst, int srcDstStep, const fourier_spec *pSpec, Ipp8u *pBuffer)
{ return transform_2d(pSrcDst, srcDstStep, pSpec, pBuffer, 1); }

/*
 * Cross-correlation, computed directly. algType packs IppAlgType (low byte), IppiNormOp
 * (None 0, Norm 0x100, NormCoefficient 0x200) and IppiROIShape (Full 0, Valid 0x10000,
 * Same 0x20000). The buffer holds the template as doubles, less its mean for NormCoefficient.
 */
enum { NormNone = 0, Norm = 0x100, NormCoefficient = 0x200, ShapeFull = 0, ShapeValid = 0x10000, ShapeSame = 0x20000 };

static IppStatus correlation_size(IppiSize src, IppiSize tpl, int algType, IppiSize *out)
{
    int shape = algType & 0xFF0000, norm = algType & 0xFF00;
    if ((algType & 0xFF) > 2 || (algType & ~0xFFFFFF) || (norm != NormNone && norm != Norm && norm != NormCoefficient))
        return ippStsNotSupportedModeErr;
    CHECK_ROI(src);
    CHECK_ROI(tpl);
    if (shape == ShapeFull) *out = (IppiSize){ src.width + tpl.width - 1, src.height + tpl.height - 1 };
    else if (shape == ShapeValid) *out = (IppiSize){ src.width - tpl.width + 1, src.height - tpl.height + 1 };
    else if (shape == ShapeSame) *out = src;
    else return ippStsNotSupportedModeErr;
    CHECK_ROI(*out);
    return ippStsNoError;
}

IppStatus ippiCrossCorrNormGetBufferSize(IppiSize srcRoiSize, IppiSize tplRoiSize, int algType, int *pBufferSize)
{
    IppiSize out;
    IppStatus status;
    CHECK_PTR(pBufferSize);
    if ((status = correlation_size(srcRoiSize, tplRoiSize, algType, &out)) != ippStsNoError) return status;
    *pBufferSize = tplRoiSize.width * tplRoiSize.height * (int)sizeof(double);
    return ippStsNoError;
}

IppStatus ippiCrossCorrNorm_32f_C1R(const Ipp32f *pSrc, int srcStep, IppiSize srcRoiSize, const Ipp32f *pTpl, int tplStep,
                                    IppiSize tplRoiSize, Ipp32f *pDst, int dstStep, int algType, Ipp8u *pBuffer)
{
    IppiSize out;
    IppStatus status;
    int shape = algType & 0xFF0000, norm = algType & 0xFF00, tw = tplRoiSize.width, th = tplRoiSize.height;
    double *tpl = (double *)pBuffer, tplMean = 0, tplEnergy = 0, n = (double)tw * th;
    if ((status = correlation_size(srcRoiSize, tplRoiSize, algType, &out)) != ippStsNoError) return status;
    CHECK_PTR(pBuffer);
    CHECK_IMAGE(pSrc, srcStep, srcRoiSize, Ipp32f, 1);
    CHECK_IMAGE(pTpl, tplStep, tplRoiSize, Ipp32f, 1);
    CHECK_IMAGE(pDst, dstStep, out, Ipp32f, 1);
    FOR_ROI(tplRoiSize) tplMean += PIX(const Ipp32f, pTpl, tplStep, x, y) / n;
    FOR_ROI(tplRoiSize) {
        double t = PIX(const Ipp32f, pTpl, tplStep, x, y) - (norm == NormCoefficient ? tplMean : 0);
        tpl[y * tw + x] = t;
        tplEnergy += t * t;
    }
    /* The template's top left corner relative to the image for output (0, 0). */
    int ox = shape == ShapeValid ? 0 : shape == ShapeSame ? -(tw / 2) : -(tw - 1);
    int oy = shape == ShapeValid ? 0 : shape == ShapeSame ? -(th / 2) : -(th - 1);
    FOR_ROI(out) {
        double sum = 0, imageSum = 0, imageEnergy = 0;
        for (int j = 0; j < th; j++)
            for (int i = 0; i < tw; i++) {
                int sx = x + ox + i, sy = y + oy + j; /* outside the image counts as zero */
                double v = sx < 0 || sy < 0 || sx >= srcRoiSize.width || sy >= srcRoiSize.height
                               ? 0 : PIX(const Ipp32f, pSrc, srcStep, sx, sy);
                sum += tpl[j * tw + i] * v;
                imageSum += v;
                imageEnergy += v * v;
            }
        /* Against a mean-free template the image mean drops out of the sum, not of the energy. */
        if (norm == NormCoefficient) imageEnergy -= imageSum * imageSum / n;
        if (norm != NormNone) {
            double d = sqrt(tplEnergy * imageEnergy);
            sum = d > 0 ? sum / d : 0;
        }
        PIX(Ipp32f, pDst, dstStep, x, y) = (Ipp32f)sum;
    }
    return ippStsNoError;
}
