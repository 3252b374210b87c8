/*
 * Stand-in for the native IPP library (NORVOLOR.Native.IPP.dll), which cannot be had here.
 * This project's own C, built into libNORVOLOR.Native.IPP.dll.so so that the DllImports of
 * src/Native/UnsafeNativeMethods.cs find it on Linux. It implements only the entry points the
 * wrappers call, written from those declarations and their comments.
 * This header holds the shared types, status codes and helpers; each area has a file of its own.
 */
#ifndef NORVOLOR_IPP_STUB_H
#define NORVOLOR_IPP_STUB_H

#include <math.h>
#include <stddef.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

typedef uint8_t Ipp8u;
typedef uint16_t Ipp16u;
typedef int16_t Ipp16s;
typedef uint32_t Ipp32u;
typedef int32_t Ipp32s;
typedef int64_t Ipp64s;
typedef float Ipp32f;
typedef double Ipp64f;
typedef int IppStatus;

typedef struct { int width, height; } IppiSize;
typedef struct { int x, y; } IppiPoint;
typedef struct { int x, y, width, height; } IppiRect;
typedef struct { float re, im; } Ipp32fc;

/* Status codes: the values of src/IppStatus.cs. */
enum {
    ippStsNoError = 0,
    ippStsDivByZero = 2,
    ippStsErr = -2,
    ippStsBadArgErr = -5,
    ippStsSizeErr = -6,
    ippStsNullPtrErr = -8,
    ippStsMemAllocErr = -9,
    ippStsDivByZeroErr = -10,
    ippStsOutOfRangeErr = -11,
    ippStsNotSupportedModeErr = -14,
    ippStsStepErr = -16,
    ippStsFftOrderErr = -17,
    ippStsFftFlagErr = -18,
    ippStsMirrorFlipErr = -22,
    ippStsInterpolationErr = -23,
    ippStsMaskSizeErr = -33,
    ippStsDivisorErr = -51,
    ippStsNumChannelsErr = -53,
    ippStsChannelOrderErr = -60,
    ippStsLUTNofLevelsErr = -106,
    ippStsHistoNofLevelsErr = -107,
    ippStsLzoBrokenStreamErr = -214,
    ippStsBorderErr = -225
};

/* Enumerations passed by value, with the values of their C# counterparts. */
enum { ippRndZero = 0, ippRndNear = 1, ippRndFinancial = 2 };
enum { ipp8u = 1, ipp16u = 5, ipp16s = 7, ipp32s = 11, ipp32f = 13 };
enum { ippBorderRepl = 1, ippBorderMirror = 3, ippBorderConst = 6 };
enum { NearestNeighbor = 1, Linear = 2, Cubic = 4, SuperSampling = 8 }; /* IppiInterpolationTypes */

/* Row y of an image whose rows are step bytes apart. */
#define ROW(T, p, step, y) ((T *)((char *)(p) + (ptrdiff_t)(y) * (step)))

/* Argument checks shared by the image calls: null pointer, roi below 1, step below one row. */
#define CHECK_PTR(p) do { if (!(p)) return ippStsNullPtrErr; } while (0)
#define CHECK_ROI(r) do { if ((r).width < 1 || (r).height < 1) return ippStsSizeErr; } while (0)
#define CHECK_STEP(step, r, T, ch) \
    do { if ((step) < (r).width * (int)sizeof(T) * (ch)) return ippStsStepErr; } while (0)
#define CHECK_LEN(p, n) do { CHECK_PTR(p); if ((n) < 1) return ippStsSizeErr; } while (0)
#define CHECK_IMAGE(p, step, r, T, ch) do { CHECK_PTR(p); CHECK_ROI(r); CHECK_STEP(step, r, T, ch); } while (0)

/* Visits pixel x of row y over a roi; PIX is item x of row y of an image. */
#define FOR_ROI(r) for (int y = 0; y < (r).height; y++) for (int x = 0; x < (r).width; x++)
#define PIX(T, p, step, x, y) (ROW(T, p, step, y)[x])

/*
 * name(pSrc, srcStep, pDst, dstStep, roi, ...): for the first n items of each pixel, with v the
 * source item, the destination item becomes expr. A source pixel holds sch items, a destination
 * pixel dch. The extra parameters follow roi.
 */
#define MAP_IMAGE(name, S, D, sch, dch, n, expr, ...) \
    IppStatus name(const S *pSrc, int srcStep, D *pDst, int dstStep, IppiSize roi, ##__VA_ARGS__) \
    { \
        CHECK_IMAGE(pSrc, srcStep, roi, S, sch); \
        CHECK_IMAGE(pDst, dstStep, roi, D, dch); \
        FOR_ROI(roi) for (int c = 0; c < (n); c++) { \
            S v = PIX(const S, pSrc, srcStep, x * (sch) + c, y); \
            PIX(D, pDst, dstStep, x * (dch) + c, y) = (D)(expr); \
        } \
        return ippStsNoError; \
    }

static inline double clampd(double v, double lo, double hi) { return v < lo ? lo : v > hi ? hi : v; }
static inline int clampi(int v, int lo, int hi) { return v < lo ? lo : v > hi ? hi : v; }

/* Rounds by IppRoundMode: Zero truncates, Near goes to nearest even, Financial half away from zero. */
static inline double round_mode(double v, int mode)
{
    return mode == ippRndZero ? trunc(v) : mode == ippRndFinancial ? round(v) : nearbyint(v);
}

/* Rounds to nearest even, then saturates to the integer type's range. */
#define SAT_8U(v) ((Ipp8u)clampd(nearbyint(v), 0, 255))
#define SAT_16U(v) ((Ipp16u)clampd(nearbyint(v), 0, 65535))
#define SAT_16S(v) ((Ipp16s)clampd(nearbyint(v), -32768, 32767))
#define SAT_32F(v) ((Ipp32f)(v))

/* Item access by type code (ipp8u, ipp16u, ipp16s, ipp32f): size, value, and rounded saturated store. */
static inline int item_size(int type) { return type == ipp8u ? 1 : type == ipp32f ? 4 : 2; }
static inline double load_item(const void *p, int type)
{
    return type == ipp8u ? *(const Ipp8u *)p : type == ipp16u ? *(const Ipp16u *)p
         : type == ipp16s ? *(const Ipp16s *)p : *(const Ipp32f *)p;
}
static inline void store_item(void *p, int type, double v)
{
    if (type == ipp8u) *(Ipp8u *)p = SAT_8U(v);
    else if (type == ipp16u) *(Ipp16u *)p = SAT_16U(v);
    else if (type == ipp16s) *(Ipp16s *)p = SAT_16S(v);
    else *(Ipp32f *)p = (Ipp32f)v;
}
/* Item c of pixel (x, y) in an image of ch items a pixel. */
#define ITEM(p, step, type, ch, x, y, c) (ROW(char, p, step, y) + ((ptrdiff_t)(x) * (ch) + (c)) * item_size(type))

/* A window of width x height whose anchor pixel sits at (x, y) within it. */
typedef struct { int x, y, width, height; } window;
/* Bytes of the padded copy of a roi for a width x height window, and the copy itself (filters.c). */
static inline int padded_size(IppiSize roi, IppiSize mask)
{
    return (roi.width + mask.width - 1) * (roi.height + mask.height - 1) * (int)sizeof(double);
}
__attribute__((visibility("hidden"))) IppStatus pad_image(const void *pSrc, int step, int type, IppiSize roi, window win,
                                                          int border, double value, double *out);

/* 64-byte aligned block of bytes, null for a non-positive length; freed with free(). */
__attribute__((visibility("hidden"))) void *ipp_stub_alloc(int64_t bytes);

#endif
