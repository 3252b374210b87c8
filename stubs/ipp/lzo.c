/*
 * Stand-in for the native IPP library: LZO compression (ippsEncodeLZO*, ippsDecodeLZO_8u),
 * handing on to Debian's liblzo2 (LZO1X). Replaces that part of NORVOLOR.Native.IPP.dll.
 */
#include "ipp.h"
#include <lzo/lzo1x.h>

/* The encoder state: what it keeps, followed by the work memory liblzo2's compressor needs. */
typedef struct {
    int method;
    Ipp32u maxInputLen;
    lzo_align_t work[(LZO1X_1_MEM_COMPRESS + sizeof(lzo_align_t) - 1) / sizeof(lzo_align_t)];
} IppLZOState_8u;

/* LZO1XST, LZO1XMT and ZO1X1ST of src/IppLZOMethod.cs all compress to an LZO1X stream. */
static int known_method(int method) { return method >= 0 && method <= 2; }

IppStatus ippsEncodeLZOGetSize(int method, Ipp32u maxInputLen, Ipp32u *pSize)
{
    (void)maxInputLen;
    CHECK_PTR(pSize);
    if (!known_method(method)) return ippStsBadArgErr;
    *pSize = sizeof(IppLZOState_8u);
    return ippStsNoError;
}

IppStatus ippsEncodeLZOInit_8u(int method, Ipp32u maxInputLen, IppLZOState_8u *pState)
{
    CHECK_PTR(pState);
    if (!known_method(method)) return ippStsBadArgErr;
    if (lzo_init() != LZO_E_OK) return ippStsErr;
    pState->method = method;
    pState->maxInputLen = maxInputLen;
    return ippStsNoError;
}

/* *pDstLen is the capacity on entry and the bytes written on return; a result that does not fit
 * returns an error and leaves no cut stream. */
IppStatus ippsEncodeLZO_8u(const Ipp8u *pSrc, Ipp32u srcLen, Ipp8u *pDst, Ipp32u *pDstLen, IppLZOState_8u *pState)
{
    lzo_uint outLen = 0;
    Ipp8u *out;
    IppStatus status = ippStsNoError;
    CHECK_PTR(pSrc); CHECK_PTR(pDst); CHECK_PTR(pDstLen); CHECK_PTR(pState);
    if (srcLen > pState->maxInputLen) return ippStsSizeErr;
    /* liblzo2's bound on the compressed size of srcLen bytes */
    if (!(out = malloc((size_t)srcLen + srcLen / 16 + 64 + 3))) return ippStsMemAllocErr;
    if (lzo1x_1_compress(pSrc, srcLen, out, &outLen, pState->work) != LZO_E_OK) status = ippStsErr;
    else if (outLen > *pDstLen) status = ippStsSizeErr;
    else {
        memcpy(pDst, out, outLen);
        *pDstLen = (Ipp32u)outLen;
    }
    free(out);
    return status;
}

IppStatus ippsDecodeLZO_8u(const Ipp8u *pSrc, Ipp32u srcLen, Ipp8u *pDst, Ipp32u *pDstLen)
{
    lzo_uint outLen;
    int result;
    CHECK_PTR(pSrc); CHECK_PTR(pDst); CHECK_PTR(pDstLen);
    if (srcLen < 1) return ippStsSizeErr;
    outLen = *pDstLen;
    result = lzo1x_decompress_safe(pSrc, srcLen, pDst, &outLen, NULL);
    if (result == LZO_E_OUTPUT_OVERRUN) return ippStsSizeErr;
    if (result != LZO_E_OK) return ippStsLzoBrokenStreamErr;
    *pDstLen = (Ipp32u)outLen;
    return ippStsNoError;
}
