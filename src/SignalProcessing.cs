namespace NORVOLOR.Intel.IPP
{
    using System;
    using System.Runtime.CompilerServices;
    using NORVOLOR.Intel.IPP.Native;
 
    /// <summary>
    /// Thin wrappers over the native vector routines; every call that returns a status goes through
    /// IppUtils.VerifyIppStatus, so a failing status surfaces as whatever that method raises
    /// instead of being returned.
    /// </summary>
    public static unsafe class SignalProcessing
    {
        /// <summary>
        /// Runs IppUtils.Init once before any wrapper here can reach the native library.
        /// </summary>
        static SignalProcessing() 
        {
            IppUtils.Init();
        }

        // IppStatus ippsDFTFwd_CToC_64f(const Ipp64f* pSrcRe, const Ipp64f* pSrcIm, Ipp64f* pDstRe,Ipp64f* pDstIm, const IppsDFTSpec_C_64f* pDFTSpec, Ipp8u* pBuffer);
        public static void DFTFwd_CToC(double* pSrcRe, double* pSrcIm, double* pDstRe, double* pDstIm, DFTSpecHandle_C_64f dftSpec)
        {
            UnsafeNativeMethods.IppsDFTSpec_C_64f* pSpecC = null;
 
            // Marks the following try/finally as a constrained region so the finally is
            // prepared ahead of time and the release of the reference is not skipped by a late
            // out-of-memory or thread abort.
            RuntimeHelpers.PrepareConstrainedRegions();
            // Set only when DangerousAddRef succeeds; the finally checks it so a failed AddRef is
            // never paired with a Release.
            bool refAdded = false;
 
            try
            {
                // Holds a reference on the handle for the native call so a concurrent Dispose or
                // finalizer cannot free the spec while the transform is using it.
                dftSpec.DangerousAddRef(ref refAdded);
                var handle = dftSpec.DangerousGetHandle();
                pSpecC = (UnsafeNativeMethods.IppsDFTSpec_C_64f*)handle.ToPointer();
                // The spec's own WorkBuffer is passed as scratch space, so two threads running
                // transforms with the same spec object share one buffer.
                IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsDFTFwd_CToC_64f(pSrcRe, pSrcIm, pDstRe, pDstIm, pSpecC, dftSpec.WorkBuffer));
            }
            finally
            {
                if (refAdded)
                {
                    dftSpec.DangerousRelease();
                }
            }
        }

        // IppStatus ippsFFTFwd_CToC_64f(const Ipp64f* pSrcRe,const Ipp64f* pSrcIm,Ipp64f* pDstRe,Ipp64f* pDstIm,const IppsFFTSpec_C_64f* pFFTSpec,Ipp8u* pBuffer);
        public static void FFTFwd_CToC(double* pSrcRe, double* pSrcIm, double* pDstRe, double* pDstIm, FFTSpecHandle_C_64f fftSpec)
        {
            UnsafeNativeMethods.IppsFFTSpec_C_64f* pSpecC = null;
            RuntimeHelpers.PrepareConstrainedRegions();
            // Same AddRef and Release pairing as the DFT wrapper, keeping the FFT spec alive for
            // the whole native call.
            bool refAdded = false;
            try
            {
                fftSpec.DangerousAddRef(ref refAdded);
                var handle = fftSpec.DangerousGetHandle();
                pSpecC = (UnsafeNativeMethods.IppsFFTSpec_C_64f*)handle.ToPointer();
                IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsFFTFwd_CToC_64f(pSrcRe, pSrcIm, pDstRe, pDstIm, pSpecC, fftSpec.WorkBuffer));
            }
            finally
            {
                if (refAdded)
                {
                    fftSpec.DangerousRelease();
                }
            }
        }

        // IppStatus ippsErf_32f_A24(const Ipp32f* pSrc, Ipp32f* pDst, int len);
        public static void Erf(float* pSrc, float* pDst, int length)
        {
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsErf_32f_A24(pSrc, pDst, length));
        }

        /// <summary>
        /// Scalar convenience form: runs the vector routine on a single element by taking the
        /// address of the local argument and result.
        /// </summary>
        public static float Erf(float value)
        {
            var result = 0.0f;
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsErf_32f_A24(&value, &result, 1));
            return result;
        }

        // IppStatus ippsErf_64f_A53(const Ipp64f* pSrc, Ipp64f* pDst, int len);
        public static void Erf(double* pSrc, double* pDst, int length)
        {
             IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsErf_64f_A53(pSrc, pDst, length));
        }

        /// <summary>
        /// Double precision scalar form, again a vector call of length one on stack locals.
        /// </summary>
        public static double Erf(double value)
        {
            double result = 0.0;
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsErf_64f_A53(&value, &result, 1));
            return result;
        }

        //IppStatus ippsConvolve_64f(const Ipp64f* pSrc1, int src1Len, const Ipp64f* pSrc2, int src2Len, Ipp64f* pDst, IppAlgType algType, Ipp8u* pBuffer);
        public static void Convolve(double* pSrc1, int src1Length, double* pSrc2, int src2Length, double* pDst, IppAlgType algType, byte* pBuffer)
        {
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsConvolve_64f(pSrc1, src1Length, pSrc2, src2Length, pDst, algType, pBuffer));
        }

        //IppStatus ippsConvolveGetBufferSize(int src1Len, int src2Len, IppDataType dataType, IppAlgType algType, int* pSize);
        public static int ConvolveGetBufferSize(int src1Length, int src2Length, IppAlgType ippAlgType)
        {
            var size = 0;
            // The algorithm type passed here should match the one later given to Convolve, since
            // the buffer size depends on it.
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsConvolveGetBufferSize(src1Length, src2Length, IppDataType.Ipp64f, ippAlgType, &size));
            return size;
        }

        public static double DotProduct(double* pSrc1, double* pSrc2, int length)
        {
            //IppStatus ippsDotProd_64f(const Ipp64f* pSrc1, const Ipp64f* pSrc2, int len, Ipp64f* pDp);
            var result = 0.0;
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsDotProd_64f(pSrc1, pSrc2, length, &result));
            return result;
        }

        //IppStatus ippsNormalize_32f(const Ipp32f* pSrc, Ipp32f* pDst, int len, Ipp32f vSub, Ipp32f vDiv);
        public static void Normalize(float* pSrc, float* pDst, int len, float vSub, float vDiv)
        {
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsNormalize_32f(pSrc, pDst, len, vSub, vDiv));
        }

        //IppStatus ippsSortIndexAscend_32f_I(Ipp32f*  pSrcDst, int* pDstIdx, int len);
        public static void SortIndexAscent(float* pSrcDst, int* pDstIdx, int len)
        {
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsSortIndexAscend_32f_I(pSrcDst, pDstIdx, len));
        }

        //IppStatus ippsZero_8u(Ipp8u* pDst, int len);
        public static void Zero(byte* x, int length)
        {
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsZero_8u(x, length));
        }

        //IppStatus ippsZero_16s(Ipp16s* pDst, int len);
        public static void Zero(short* x, int length)
        {
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsZero_16s(x, length));
        }

        //IppStatus ippsZero_32s(Ipp32s* pDst, int len);
        public static void Zero(int* x, int length)
        {
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsZero_32s(x, length));
        }

        //IppStatus ippsZero_64s(Ipp64s* pDst, int len);
        public static void Zero(long* x, int length)
        {
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsZero_64s(x, length));
        }

        //IppStatus ippsZero_32f(Ipp32f* pDst, int len);
        public static void Zero(float* x, int length)
        {
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsZero_32f(x, length));
        }

        //IppStatus ippsZero_64f(Ipp64f* pDst, int len);
        public static void Zero(double* x, int length)
        {
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsZero_64f(x, length));
        }

        //IppStatus ippsPowx_32f_A24(const Ipp32f* pSrc, Ipp32f exponent,  Ipp32f* pDst,  int len);
        public static void Powerx(float* pSrc, float exponent, float* pDst, int dataLength)
        {
             IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsPowx_32f_A24(pSrc, exponent, pDst, dataLength));
        }

        // IppStatus ippsPowx_32f_A11(const Ipp32f* pSrc, Ipp32f exponent,  Ipp32f* pDst,  int len);
        public static void Powerx_A11(float* pSrc, float exponent, float* pDst, int dataLength)
        {
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsPowx_32f_A11(pSrc, exponent, pDst, dataLength));
        }

        //IppStatus ippsThreshold_GTVal_32f(const Ipp32f* pSrc, Ipp32f* pDst, int len, Ipp32f val, Ipp32f aVal);
        public static void Threshold_GTValue(float* pSrc, float* pDst, int dataLength, float threshold, float replaceValue)
        {
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsThreshold_GTVal_32f(pSrc, pDst, dataLength, threshold, replaceValue));
        }

        //IppStatus ippsThreshold_LTValGTVal_32f_I(Ipp32f* pSrcDst, int len, Ipp32f valT1, Ipp32f val1, Ipp32f valT2, Ipp32f val2);
        public static void Threshold_LTValGTVal(float* pSrcDst, int dataLength, float thresholdLower, float valueLower, float thresholdHigher, float valueHigher)
        {
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsThreshold_LTValGTVal_32f_I(pSrcDst, dataLength, thresholdLower, valueLower, thresholdHigher, valueHigher));
        }

        // IppStatus ippsThreshold_LT_64f_I(Ipp64f* pSrcDst, int len,  Ipp64f val);
        public static void Threshold_LT(double* pSrcDst, int dataLength, double threshold)
        {
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsThreshold_LT_64f_I(pSrcDst, dataLength, threshold));
        }

        //IppStatus ippsThreshold_LT_64f(const Ipp64f* pSrc, Ipp64f* pDst, int len,  Ipp64f val);
        public static void Threshold_LT(double* pSrc, double* pDst, int dataLength, double threshold)
        {
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsThreshold_LT_64f(pSrc, pDst, dataLength, threshold));
        }

        //IppStatus ippsThreshold_GT_32f_I(Ipp32f* pSrcDst, int len, Ipp32f val);
        public static void Threshold_GT(float* pSrcDst, int dataLength, float threshold)
        {
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsThreshold_GT_32f_I(pSrcDst, dataLength, threshold));
        }

        //IppStatus ippsAddC_32f(const Ipp32f* pSrc, Ipp32f val, Ipp32f* pDst, int len);
        public static void AddConstant(float* pSrc, float value, float* pDst, int dataLength)
        {
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsAddC_32f(pSrc, value, pDst, dataLength));
        }

        //IppStatus ippsAddC_32f_I(Ipp32f val, Ipp32f* pSrcDst, int len);
        public static void AddConstant(float value, float* pSrcDst, int dataLength)
        {
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsAddC_32f_I(value, pSrcDst, dataLength));
        }

        /// <param name="pSrc">*this[i] = this[i] + pSrc[i]</param>
        //IppStatus ippsAdd_32f_I(const Ipp32f* pSrc, Ipp32f* pSrcDst,  int len);
        public static void Add(float* pSrc, float* pSrcDst, int dataLength)
        {
             IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsAdd_32f_I(pSrc, pSrcDst, dataLength));
        }

        // IppStatus ippsConvert_32s32f(const Ipp32s* pSrc, Ipp32f* pDst, int len);
        public static void Convert(int* pSrc, float* pDst, int dataLength)
        {
             IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsConvert_32s32f(pSrc, pDst, dataLength));
        }

        // IppStatus ippsConvert_16u32f(const Ipp16u* pSrc, Ipp32f* pDst, int len);
        public static void Convert(ushort* pSrc, float* pDst, int dataLength)
        {
             IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsConvert_16u32f(pSrc, pDst, dataLength));
        }

        //IppStatus ippsConvert_32f16u_Sfs(const Ipp32f* pSrc, Ipp16u* pDst, int len,  IppRoundMode rndMode, int scaleFactor);
        public static void Convert(float* pSrc, ushort* pDst, int dataLength, IppRoundMode rndMode, int scaleFactor)
        {
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsConvert_32f16u_Sfs(pSrc, pDst, dataLength, rndMode, scaleFactor));
        }

        /// <param name="rndMode">
        /// IPP_ROUND_NEAREST_EVEN -- ippRndNear
        /// IPP_ROUND_TOWARD_ZERO  -- ippRndZero
        /// IPP_ROUND_FINANCIAL    -- ippRndFinancial
        /// </param>
        //IppStatus ippsConvert_32f8u_Sfs(const Ipp32f* pSrc, Ipp8u* pDst, int len,  IppRoundMode rndMode, int scaleFactor);
        public static void Convert(float* pSrc, byte* pDst, int dataLength, IppRoundMode rndMode, int scaleFactor)
        {
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsConvert_32f8u_Sfs(pSrc, pDst, dataLength, rndMode, scaleFactor));
        }

        //IppStatus ippsConvert_32s64f(const Ipp32s* pSrc, Ipp64f* pDst, int len);
        public static void Convert(int* pSrc, double* pDst, int dataLength)
        {
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsConvert_32s64f(pSrc, pDst, dataLength));
        }

        // IppStatus ippsConvert_64s64f(const Ipp64s* pSrc, Ipp64f* pDst, int len);
        public static void Convert(long* pSrc, double* pDst, uint dataLength)
        {
            // Takes a uint length, unlike the other overloads, so the caller cannot pass a
            // negative count.
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsConvert_64s64f(pSrc, pDst, dataLength));
        }

        //IppStatus ippsCopy_8u(const Ipp8u* pSrc, Ipp8u* pDst, int len);
        public static void Copy(byte* pSrc, byte* pDst, int dataLength)
        {
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsCopy_8u(pSrc, pDst, dataLength));
        }

        //IppStatus ippsCopy_16s(const Ipp16s* pSrc, Ipp16s* pDst, int len);
        public static void Copy(short* pSrc, short* pDst, int dataLength)
        {
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsCopy_16s(pSrc, pDst, dataLength));
        }

        //IppStatus ippsCopy_32s(const Ipp32s* pSrc, Ipp32s* pDst, int len);
        public static void Copy(int* pSrc, int* pDst, int dataLength)
        {
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsCopy_32s(pSrc, pDst, dataLength));
        }

        //IppStatus ippsCopy_64s(const Ipp64s* pSrc, Ipp64s* pDst, int len);
        public static void Copy(long* pSrc, long* pDst, int dataLength)
        {
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsCopy_64s(pSrc, pDst, dataLength));
        }

        /// --------------------------------------------------------------------
        /// <summary>
        /// Copy Float Array to Float Array.
        /// </summary>
        /// <param name="pSrc">
        /// Source float array.
        /// </param>
        /// <param name="pDst">
        /// Destination float array.
        /// </param>
        /// <param name="dataLength">
        /// Length of the data array.
        /// </param>
        //IppStatus ippsCopy_32f(const Ipp32f* pSrc, Ipp32f* pDst, int len);
        public static void Copy(float* pSrc, float* pDst, int dataLength)
        {
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsCopy_32f(pSrc, pDst, dataLength));
        }

        //IppStatus ippsCopy_64f(const Ipp64f* pSrc, Ipp64f* pDst, int len);
        public static void Copy(double* pSrc, double* pDst, int dataLength)
        {
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsCopy_64f(pSrc, pDst, dataLength));
        }

        //IppStatus ippsDivC_32f_I(Ipp32f val, Ipp32f* pSrcDst, int len);
        public static void DivideByConstant(float value, float* pSrcDst, int dataLength)
        {
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsDivC_32f_I(value, pSrcDst, dataLength));
        }

        public static void Divide(float* pSrc, float* pSrcDst, int dataLength)
        {
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsDiv_32f_I(pSrc, pSrcDst, dataLength));
        }

        // IppStatus ippsDiv_64f_I(const Ipp64f* pSrc, Ipp64f* pSrcDst, int len);
        public static void Divide(double* pSrc, double* pSrcDst, int dataLength)
        {
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsDiv_64f_I(pSrc, pSrcDst, dataLength));
        }

        //IppStatus  ippsMean_32f(const Ipp32f*  pSrc,  int len, Ipp32f*  pMean, IppHintAlgorithm hint);
        public static float Mean(float* pSrc, int dataLength, IppHintAlgorithm hint = IppHintAlgorithm.None)
        {
            var result = 0.0f;
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsMean_32f(pSrc, dataLength, &result, hint));
            return result;
        }        

        //IppStatus ippsMinAbs_64f(const Ipp64f*  pSrc,  int len, Ipp64f*  pMin);
        public static double MinAbs(double* pSrc, int dataLength)
        {
            var result = 0.0;
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsMinAbs_64f(pSrc, dataLength, &result));
            return result;
        }

        //IppStatus ippsMove_8u(const Ipp8u* pSrc, Ipp8u* pDst, int len);
        public static void Move(byte* pSrc, byte* pDst, int dataLength)
        {
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsMove_8u(pSrc, pDst, dataLength));
        }

        //IppStatus ippsMove_16s(const Ipp16s* pSrc, Ipp16s* pDst, int len);
        public static void Move(short* pSrc, short* pDst, int dataLength)
        {
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsMove_16s(pSrc, pDst, dataLength));
        }

        //IppStatus ippsMove_32s(const Ipp32s* pSrc, Ipp32s* pDst, int len);
        public static void Move(int* pSrc, int* pDst, int dataLength)
        {
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsMove_32s(pSrc, pDst, dataLength));
        }

        //IppStatus ippsMove_64s(const Ipp64s* pSrc, Ipp64s* pDst, int len);
        public static void Move(long* pSrc, long* pDst, int dataLength)
        {
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsMove_64s(pSrc, pDst, dataLength));
        }

        // IppStatus ippsMove_32f(const Ipp32f* pSrc, Ipp32f* pDst, int len);
        public static void Move(float* pSrc, float* pDst, int dataLength)
        {
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsMove_32f(pSrc, pDst, dataLength));
        }

        //IppStatus ippsMove_64f(const Ipp64f* pSrc, Ipp64f* pDst, int len);
        public static void Move(double* pSrc, double* pDst, int dataLength)
        {
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsMove_64f(pSrc, pDst, dataLength));
        }

        //IppStatus ippsMul_32f(const Ipp32f* pSrc1, const Ipp32f* pSrc2, Ipp32f* pDst, int len);
        public static void Multiply(float *pSrc1, float* pSrc2, float *pDst, int dataLength)
        {
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsMul_32f(pSrc1, pSrc2, pDst, dataLength));
        }

        //IppStatus ippsMul_32f_I(const Ipp32f* pSrc, Ipp32f* pSrcDst, int len);
        public static void Multiply(float* pSrc, float* pSrcDst, int dataLength)
        {
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsMul_32f_I(pSrc, pSrcDst, dataLength));
        }

        //IppStatus ippsMulC_32f_I(Ipp32f val, Ipp32f* pSrcDst, int len);
        public static void Multiply(float value, float *pSrcDst, int dataLength)
        {
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsMulC_32f_I(value, pSrcDst, dataLength));
        }

        //IppStatus ippsReplaceNAN_32f_I(Ipp32f* pSrcDst, int len, Ipp32f val);
        public static void ReplaceNaN(float* pSrcDst, int dataLength, float replaceValue)
        {
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsReplaceNAN_32f_I(pSrcDst, dataLength, replaceValue));
        }

        //IppStatus ippsSqr_32f_I(Ipp32f*  pSrcDst, int len);
        public static void Square(float* pSrcDst, int dataLength)
        {
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsSqr_32f_I(pSrcDst, dataLength));
        }

        //IppStatus ippsSet_8u(Ipp8u val, Ipp8u* pDst, int len);
        public static void Set(byte value, byte* pDst, int dataLength)
        {
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsSet_8u(value, pDst, dataLength));
        }

        //IppStatus ippsSet_16s(Ipp16s val, Ipp16s* pDst, int len);
        public static void Set(short value, short* pDst, int dataLength)
        {
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsSet_16s(value, pDst, dataLength));
        }

        //IppStatus ippsSet_32s(Ipp32s val, Ipp32s* pDst, int len);
        public static void Set(int value, int* pDst, int dataLength)
        {
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsSet_32s(value, pDst, dataLength));
        }

        //IppStatus ippsSet_64s(Ipp64s val, Ipp64s* pDst, int len);
        public static void Set(long value, long* pDst, int dataLength)
        {
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsSet_64s(value, pDst, dataLength));
        }

        // IppStatus ippsSet_32f(Ipp32f val, Ipp32f* pDst, int len);
        public static void Set(float value, float* pDst, int dataLength)
        {
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsSet_32f(value, pDst, dataLength));
        }

        //IppStatus ippsSet_64f(Ipp64f val, Ipp64f* pDst, int len);
        public static void Set(double value, double* pDst, int dataLength)
        {
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsSet_64f(value, pDst, dataLength));
        }

        //IppStatus ippsSqr_64f(const Ipp64f* pSrc, Ipp64f* pDst,  int len);
        public static void Square(double* pSrc, double* pDst, int dataLength)
        {
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsSqr_64f(pSrc, pDst, dataLength));
        }

        //IppStatus ippsSqrt_32f_I(Ipp32f* pSrcDst,  int len);
        public static void SquareRoot(float* pSrcDst, int dataLength)
        {
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsSqrt_32f_I(pSrcDst, dataLength));
        }

        public static void SubtractConstant(float value, float* pSrcDst, int dataLength)
        {
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsSubC_32f_I(value, pSrcDst, dataLength));
        } 

        // IppStatus ippsSubC_32f(const Ipp32f* pSrc, Ipp32f val, Ipp32f* pDst, int len);
        public static void SubtractConstant(float* pSrc, float value, float* pDst, int dataLength)
        {
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsSubC_32f(pSrc, value, pDst, dataLength));
        }

        //IppStatus ippsSum_32f(Ippfloat* pSrc, int dataLength, float* result);
        public static float Sum(float* pSrc, int dataLength)
        {
            var result = 0.0f;
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsSum_32f(pSrc, dataLength, &result));
            return result;
        }

        //IppStatus ippsSum_32s_Sfs(Ippint* pSrc, int dataLength, int* result);
        public static int Sum(int* pSrc, int dataLength)
        {
            // Scale factor 0 leaves the integer sum unscaled.
            var result = 0;
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsSum_32s_Sfs(pSrc, dataLength, &result, 0));
            return result;
        }

        //IppStatus ippsSum_64f(Ippdouble* pSrc, int dataLength, Ippdouble* result);
        public static double Sum(double* pSrc, int dataLength)
        {
            double result = 0.0;
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsSum_64f(pSrc, dataLength, &result));
            return result;
        }

        /// <summary>
        /// Writes the k largest values of the source array into pDst.
        /// </summary>
        /// <param name="pSrc">Source array.</param>
        /// <param name="dataLength">Length of the source array.</param>
        /// <param name="pDst">Receives the k largest values.</param>
        /// <param name="k">Number of values to extract.</param>
        public static void TopK(float* pSrc, int dataLength, float* pDst, int k)
        {
            long size;
            IppTopKMode topKMode = IppTopKMode.IppTopKAuto;
            // Asks the library how much scratch memory TopK needs for this length, k and element
            // type.
            IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsTopKGetBufferSize(dataLength, k, IppDataType.Ipp32f, topKMode, &size));

            // The 64-bit size is narrowed to int for the allocator; a size above int.MaxValue
            // would wrap.
            var pTopKBuffer = UnsafeNativeMethods.ippsMalloc_8u((int)size);
            // One 64-bit index slot per requested value.
            var pIndexArray = UnsafeNativeMethods.ippsMalloc_64s(k);

            try
            {
                // If either allocation returns null the method returns without writing pDst and
                // without signalling an error.
                if (pTopKBuffer != null && pIndexArray != null)
                {
                    // Initialises the destination values and index slots before selection starts.
                    IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsTopKInit_32f(pDst, pIndexArray, k));
                    // The arguments 0 and 4 are handed to the native call unchanged.
                    IppUtils.VerifyIppStatus(UnsafeNativeMethods.ippsTopK_32f(pSrc, 0, 4, dataLength, pDst, pIndexArray, k, topKMode, pTopKBuffer));
                }
            }
            finally
            {
                // Runs even when allocation partly failed; ippsFree is given whatever pointer came
                // back, null included.
                UnsafeNativeMethods.ippsFree(pTopKBuffer);
                UnsafeNativeMethods.ippsFree(pIndexArray);
            }
        }

        //IppAPI(Ipp8u*, ippsMalloc_8u, (int len))
        public static byte* MallocByte(int length)
        {
            var value = UnsafeNativeMethods.ippsMalloc_8u(length);
            if (value == null)
            {
                throw new OutOfMemoryException();
            }
            return value;
        }

        //IppAPI(Ipp16u*, ippsMalloc_16u, (int len))
        public static ushort* MallocUshort(int length)
        {
            var value = UnsafeNativeMethods.ippsMalloc_16u(length);
            if (value == null)
            {
                throw new OutOfMemoryException();
            }
            return value;
        }

        //IppAPI(Ipp32f*, ippsMalloc_32f, (int len))
        public static float* MallocFloat(int length)
        {
            var value = UnsafeNativeMethods.ippsMalloc_32f(length);
            if (value == null)
            {
                throw new OutOfMemoryException();
            }
            return value;
        }

        //IppAPI(Ipp64f*, ippsMalloc_64f, (int len))
        public static double* MallocDouble(int length)
        {
            var value = UnsafeNativeMethods.ippsMalloc_64f(length);
            if (value == null)
            {
                throw new OutOfMemoryException();
            }
            return value;
        }

        //IppAPI(void, ippsFree, (void* ptr))
        public static void Free(void* buffer)
        {
            UnsafeNativeMethods.ippsFree(buffer);
        }
    }
}
