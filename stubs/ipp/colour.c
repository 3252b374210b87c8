/*
 * Stand-in for the native IPP library: the colour conversions of ColorConversion. Replaces that
 * part of NORVOLOR.Native.IPP.dll. Each model follows its standard definition; integer forms map
 * every component's range onto the type's full range, round and saturate. AC4 forms convert the
 * first three channels and leave the destination's fourth untouched.
 */
#include "ipp.h"

typedef void (*colour_fn)(const double in[3], double out[3]);

/* Rec. 709 primaries with the D65 white point, and the inverse matrix. */
static const double rgb_xyz[3][3] = {
    { 0.412453, 0.357580, 0.180423 }, { 0.212671, 0.715160, 0.072169 }, { 0.019334, 0.119193, 0.950227 } };
static const double xyz_rgb[3][3] = {
    { 3.240479, -1.537150, -0.498535 }, { -0.969256, 1.875992, 0.041556 }, { 0.055648, -0.204043, 1.057311 } };
static const double white[3] = { 0.950456, 1.0, 1.088754 };

static void multiply(const double m[3][3], const double in[3], double out[3])
{
    for (int i = 0; i < 3; i++) out[i] = m[i][0] * in[0] + m[i][1] * in[1] + m[i][2] * in[2];
}
static void rgb_to_xyz(const double in[3], double out[3]) { multiply(rgb_xyz, in, out); }
static void xyz_to_rgb(const double in[3], double out[3]) { multiply(xyz_rgb, in, out); }

/* CIE lightness function and its inverse. */
static double lab_f(double t) { return t > 216.0 / 24389 ? cbrt(t) : t * 841.0 / 108 + 4.0 / 29; }
static double lab_f_inv(double f) { return f > 6.0 / 29 ? f * f * f : (f - 4.0 / 29) * 108.0 / 841; }

/* Lab from linear BGR in 0..1, L in 0..100. */
static void bgr_to_lab(const double in[3], double out[3])
{
    double rgb[3] = { in[2], in[1], in[0] }, xyz[3];
    rgb_to_xyz(rgb, xyz);
    double fx = lab_f(xyz[0] / white[0]), fy = lab_f(xyz[1]), fz = lab_f(xyz[2] / white[2]);
    out[0] = 116 * fy - 16;
    out[1] = 500 * (fx - fy);
    out[2] = 200 * (fy - fz);
}
static void lab_to_bgr(const double in[3], double out[3])
{
    double fy = (in[0] + 16) / 116, rgb[3];
    double xyz[3] = { white[0] * lab_f_inv(fy + in[1] / 500), lab_f_inv(fy), white[2] * lab_f_inv(fy - in[2] / 200) };
    xyz_to_rgb(xyz, rgb);
    out[0] = rgb[2]; out[1] = rgb[1]; out[2] = rgb[0];
}

/* LUV from XYZ: L 0..100, u -134..220, v -140..122, each scaled to 0..1. */
static void rgb_to_luv(const double in[3], double out[3])
{
    double xyz[3], d, un = 4 * white[0] / (white[0] + 15 + 3 * white[2]), vn = 9 / (white[0] + 15 + 3 * white[2]);
    rgb_to_xyz(in, xyz);
    d = xyz[0] + 15 * xyz[1] + 3 * xyz[2];
    double L = 116 * lab_f(xyz[1]) - 16;
    double u = d > 0 ? 13 * L * (4 * xyz[0] / d - un) : 0, v = d > 0 ? 13 * L * (9 * xyz[1] / d - vn) : 0;
    out[0] = L / 100; out[1] = (u + 134) / 354; out[2] = (v + 140) / 262;
}
static void luv_to_rgb(const double in[3], double out[3])
{
    double L = in[0] * 100, u = in[1] * 354 - 134, v = in[2] * 262 - 140, xyz[3] = { 0, 0, 0 };
    double un = 4 * white[0] / (white[0] + 15 + 3 * white[2]), vn = 9 / (white[0] + 15 + 3 * white[2]);
    if (L > 0) {
        double up = u / (13 * L) + un, vp = v / (13 * L) + vn;
        xyz[1] = lab_f_inv((L + 16) / 116);
        xyz[0] = xyz[1] * 9 * up / (4 * vp);
        xyz[2] = xyz[1] * (12 - 3 * up - 20 * vp) / (4 * vp);
    }
    xyz_to_rgb(xyz, out);
}

/* Hexcone hue in 0..1 (a sixth per sector), from the largest and smallest component. */
static double hue(const double c[3], double max, double min)
{
    double d = max - min, h;
    if (d == 0) return 0;
    h = max == c[0] ? (c[1] - c[2]) / d : max == c[1] ? 2 + (c[2] - c[0]) / d : 4 + (c[0] - c[1]) / d;
    return (h < 0 ? h + 6 : h) / 6;
}
/* The component of a hexcone colour with chroma spread between min and max, for sector offset n. */
static double hexcone(double h, double min, double max, double n)
{
    double k = fmod(n + h * 6, 6);
    return max - (max - min) * fmax(0, fmin(fmin(k, 4 - k), 1));
}
static void extremes(const double c[3], double *max, double *min)
{
    *max = fmax(c[0], fmax(c[1], c[2]));
    *min = fmin(c[0], fmin(c[1], c[2]));
}

/* HLS: hue, lightness, saturation. */
static void rgb_to_hls(const double in[3], double out[3])
{
    double max, min;
    extremes(in, &max, &min);
    out[0] = hue(in, max, min);
    out[1] = (max + min) / 2;
    out[2] = max == min ? 0 : out[1] <= 0.5 ? (max - min) / (max + min) : (max - min) / (2 - max - min);
}
static void hls_to_rgb(const double in[3], double out[3])
{
    double l = in[1], s = in[2], max = l <= 0.5 ? l * (1 + s) : l + s - l * s, min = 2 * l - max;
    for (int i = 0; i < 3; i++) out[i] = hexcone(in[0], min, max, (double[]){ 5, 3, 1 }[i]);
}

/* HSV: hue, saturation, value. */
static void rgb_to_hsv(const double in[3], double out[3])
{
    double max, min;
    extremes(in, &max, &min);
    out[0] = hue(in, max, min);
    out[1] = max == 0 ? 0 : (max - min) / max;
    out[2] = max;
}
static void hsv_to_rgb(const double in[3], double out[3])
{
    double max = in[2], min = max * (1 - in[1]);
    for (int i = 0; i < 3; i++) out[i] = hexcone(in[0], min, max, (double[]){ 5, 3, 1 }[i]);
}

/* PhotoYCC: luma and the two colour differences, offset and scaled into 0..1. */
static void rgb_to_ycc(const double in[3], double out[3])
{
    double y = 0.299 * in[0] + 0.587 * in[1] + 0.114 * in[2];
    out[0] = y / 1.402;
    out[1] = (111.40 * (in[2] - y) + 156) / 255;
    out[2] = (135.64 * (in[0] - y) + 137) / 255;
}
static void ycc_to_rgb(const double in[3], double out[3])
{
    double y = in[0] * 1.402;
    out[0] = y + (in[2] * 255 - 137) / 135.64;
    out[2] = y + (in[1] * 255 - 156) / 111.40;
    out[1] = (y - 0.299 * out[0] - 0.114 * out[2]) / 0.587;
}

/* Runs f on the first three channels of every pixel, type ipp8u, ipp16u or ipp32f. */
static IppStatus convert(const void *pSrc, int srcStep, void *pDst, int dstStep, IppiSize roi, int type, int ch, colour_fn f)
{
    double scale = type == ipp8u ? 255 : type == ipp16u ? 65535 : 1;
    CHECK_PTR(pSrc); CHECK_PTR(pDst); CHECK_ROI(roi);
    if (srcStep < roi.width * ch * item_size(type) || dstStep < roi.width * ch * item_size(type)) return ippStsStepErr;
    FOR_ROI(roi) {
        double in[3], out[3];
        for (int c = 0; c < 3; c++) in[c] = load_item(ITEM(pSrc, srcStep, type, ch, x, y, c), type) / scale;
        f(in, out);
        for (int c = 0; c < 3; c++) store_item(ITEM(pDst, dstStep, type, ch, x, y, c), type, out[c] * scale);
    }
    return ippStsNoError;
}

#define COLOUR(name, T, type, ch, f) \
    IppStatus name(const T *pSrc, int srcStep, T *pDst, int dstStep, IppiSize roi) \
    { return convert(pSrc, srcStep, pDst, dstStep, roi, type, ch, f); }

COLOUR(ippiBGRToLab_32f_C3R, Ipp32f, ipp32f, 3, bgr_to_lab)
COLOUR(ippiLabToBGR_32f_C3R, Ipp32f, ipp32f, 3, lab_to_bgr)
COLOUR(ippiRGBToHLS_8u_AC4R, Ipp8u, ipp8u, 4, rgb_to_hls)
COLOUR(ippiHLSToRGB_8u_AC4R, Ipp8u, ipp8u, 4, hls_to_rgb)
COLOUR(ippiRGBToHLS_16u_AC4R, Ipp16u, ipp16u, 4, rgb_to_hls)
COLOUR(ippiHLSToRGB_16u_AC4R, Ipp16u, ipp16u, 4, hls_to_rgb)
COLOUR(ippiRGBToHSV_16u_AC4R, Ipp16u, ipp16u, 4, rgb_to_hsv)
COLOUR(ippiHSVToRGB_16u_AC4R, Ipp16u, ipp16u, 4, hsv_to_rgb)
COLOUR(ippiRGBToLUV_16u_AC4R, Ipp16u, ipp16u, 4, rgb_to_luv)
COLOUR(ippiLUVToRGB_16u_AC4R, Ipp16u, ipp16u, 4, luv_to_rgb)
COLOUR(ippiRGBToXYZ_16u_AC4R, Ipp16u, ipp16u, 4, rgb_to_xyz)
COLOUR(ippiXYZToRGB_16u_AC4R, Ipp16u, ipp16u, 4, xyz_to_rgb)
COLOUR(ippiRGBToYCC_16u_AC4R, Ipp16u, ipp16u, 4, rgb_to_ycc)
COLOUR(ippiYCCToRGB_16u_AC4R, Ipp16u, ipp16u, 4, ycc_to_rgb)
