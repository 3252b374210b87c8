/*
 * Exercises the one-dimensional signal wrappers on pinned managed arrays. It covers filling,
 * copying and overlapping moves for each element type; in-place and out-of-place arithmetic;
 * rounding and saturating conversions; reductions; and the error function. It also covers
 * convolution with a separately allocated work buffer, sorting and top-k, normalization, a
 * polynomial fit through the MKL matrix functions, and how failing status codes surface as
 * IppException. Many steps reuse one destination, so each expected array follows from the one
 * before it. Length arguments count elements, not bytes.
 */
using System;
using NORVOLOR.Intel.IPP;
using NORVOLOR.Intel.MKL;
using Xunit;

namespace NORVOLOR.Intel.Tests
{
    public unsafe class SignalProcessingTests
    {
        [Fact]
        public void ZeroSetCopyAndMoveEachType()
        {
            byte[] b = new byte[4], b2 = new byte[4];
            short[] s = new short[4], s2 = new short[4];
            int[] i = new int[4], i2 = new int[4];
            long[] l = new long[4], l2 = new long[4];
            float[] f = new float[4], f2 = new float[4];
            double[] d = new double[4], d2 = new double[4];
            // Set fills all four elements and Copy takes them into the second array. Zero then
            // clears only the first two, leaving the copy intact.
            fixed (byte* pb = b, pb2 = b2) { SignalProcessing.Set((byte)7, pb, 4); SignalProcessing.Copy(pb, pb2, 4); SignalProcessing.Zero(pb, 2); }
            fixed (short* ps = s, ps2 = s2) { SignalProcessing.Set((short)-7, ps, 4); SignalProcessing.Copy(ps, ps2, 4); SignalProcessing.Zero(ps, 2); }
            fixed (int* pi = i, pi2 = i2) { SignalProcessing.Set(70000, pi, 4); SignalProcessing.Copy(pi, pi2, 4); SignalProcessing.Zero(pi, 2); }
            fixed (long* pl = l, pl2 = l2) { SignalProcessing.Set(1L << 40, pl, 4); SignalProcessing.Copy(pl, pl2, 4); SignalProcessing.Zero(pl, 2); }
            fixed (float* pf = f, pf2 = f2) { SignalProcessing.Set(0.5f, pf, 4); SignalProcessing.Copy(pf, pf2, 4); SignalProcessing.Zero(pf, 2); }
            fixed (double* pd = d, pd2 = d2) { SignalProcessing.Set(0.25, pd, 4); SignalProcessing.Copy(pd, pd2, 4); SignalProcessing.Zero(pd, 2); }
            Assert.Equal(new byte[] { 0, 0, 7, 7 }, b); Assert.Equal(new byte[] { 7, 7, 7, 7 }, b2);
            Assert.Equal(new short[] { 0, 0, -7, -7 }, s); Assert.Equal(new short[] { -7, -7, -7, -7 }, s2);
            Assert.Equal(new[] { 0, 0, 70000, 70000 }, i); Assert.Equal(new[] { 70000, 70000, 70000, 70000 }, i2);
            Assert.Equal(new[] { 0, 0, 1L << 40, 1L << 40 }, l); Assert.Equal(new[] { 1L << 40, 1L << 40, 1L << 40, 1L << 40 }, l2);
            Assert.Equal(new[] { 0, 0, 0.5f, 0.5f }, f); Assert.Equal(new[] { 0.5f, 0.5f, 0.5f, 0.5f }, f2);
            Assert.Equal(new[] { 0, 0, 0.25, 0.25 }, d); Assert.Equal(new[] { 0.25, 0.25, 0.25, 0.25 }, d2);

            // Move shifts overlapping ranges both ways.
            byte[] mb = { 1, 2, 3, 4, 5 };
            short[] ms = { 1, 2, 3, 4, 5 };
            int[] mi = { 1, 2, 3, 4, 5 };
            long[] ml = { 1, 2, 3, 4, 5 };
            float[] mf = { 1, 2, 3, 4, 5 };
            double[] md = { 1, 2, 3, 4, 5 };
            // The source pointer comes first. Moving from p to p+1 shifts right and repeats the
            // first element; moving from p+1 to p shifts left and repeats the last. Both give the
            // expected result despite the overlap.
            fixed (byte* p = mb) SignalProcessing.Move(p, p + 1, 4);
            fixed (short* p = ms) SignalProcessing.Move(p + 1, p, 4);
            fixed (int* p = mi) SignalProcessing.Move(p, p + 1, 4);
            fixed (long* p = ml) SignalProcessing.Move(p + 1, p, 4);
            fixed (float* p = mf) SignalProcessing.Move(p, p + 1, 4);
            fixed (double* p = md) SignalProcessing.Move(p + 1, p, 4);
            Assert.Equal(new byte[] { 1, 1, 2, 3, 4 }, mb);
            Assert.Equal(new short[] { 2, 3, 4, 5, 5 }, ms);
            Assert.Equal(new[] { 1, 1, 2, 3, 4 }, mi);
            Assert.Equal(new long[] { 2, 3, 4, 5, 5 }, ml);
            Assert.Equal(new float[] { 1, 1, 2, 3, 4 }, mf);
            Assert.Equal(new double[] { 2, 3, 4, 5, 5 }, md);
        }

        [Fact]
        public void ArithmeticAndThresholds()
        {
            float[] a = { 1, 4, 9, 16 };
            float[] b = { 2, 2, 3, 4 };
            float[] r = new float[4];
            fixed (float* pa = a, pb = b, pr = r)
            {
                // The forms given both a source and a destination write a fresh result; the forms
                // given only one pointer update it in place.
                SignalProcessing.AddConstant(pa, 1, pr, 4);
                Assert.Equal(new float[] { 2, 5, 10, 17 }, r);
                SignalProcessing.SubtractConstant(pa, 1, pr, 4);
                Assert.Equal(new float[] { 0, 3, 8, 15 }, r);
                SignalProcessing.Multiply(pa, pb, pr, 4);
                Assert.Equal(new float[] { 2, 8, 27, 64 }, r);
                // In place, r is multiplied by b: 2*2, 8*2, 27*3 and 64*4.
                SignalProcessing.Multiply(pb, pr, 4);
                Assert.Equal(new float[] { 4, 16, 81, 256 }, r);
                // The first pointer is the divisor, so r/b gives back 2, 8, 27, 64.
                SignalProcessing.Divide(pb, pr, 4);
                Assert.Equal(new float[] { 2, 8, 27, 64 }, r);
                // Traced for 27: times 0.5 is 13.5, plus 1 is 14.5, minus 2 is 12.5, and halved is
                // 6.25.
                SignalProcessing.Multiply(0.5f, pr, 4);
                SignalProcessing.AddConstant(1f, pr, 4);
                SignalProcessing.SubtractConstant(2f, pr, 4);
                SignalProcessing.DivideByConstant(2f, pr, 4);
                Assert.Equal(new float[] { 0, 1.5f, 6.25f, 15.5f }, r);
                SignalProcessing.Add(pa, pr, 4);
                Assert.Equal(new float[] { 1, 5.5f, 15.25f, 31.5f }, r);
                // a raised to the power 0.5 gives the square roots of 1,4,9,16; the next call
                // cubes b to get 8,8,27,64.
                SignalProcessing.Powerx(pa, 0.5f, pr, 4);
                Assert.Equal(new float[] { 1, 2, 3, 4 }, r);
                SignalProcessing.Powerx_A11(pb, 3f, pr, 4);
                Assert.Equal(new float[] { 8, 8, 27, 64 }, r);
                SignalProcessing.SquareRoot(pr, 4);
                SignalProcessing.Square(pr, 4);
                // The root-then-square round trip is compared only within 1e-4.
                Assert.Equal(new float[] { 8, 8, 27, 64 }, r, new Tolerance(1e-4));

                // Only values above 5 are replaced by -1, which here are 9 and 16.
                SignalProcessing.Threshold_GTValue(pa, pr, 4, 5, -1);
                Assert.Equal(new float[] { 1, 4, -1, -1 }, r);
                // In place on a, values below 2 become 0 and values above 10 become 99, so 1 goes
                // to 0 and 16 to 99. The next cap at 5 lowers both 9 and 99 to 5.
                SignalProcessing.Threshold_LTValGTVal(pa, 4, 2, 0, 10, 99);
                Assert.Equal(new float[] { 0, 4, 9, 99 }, a);
                SignalProcessing.Threshold_GT(pa, 4, 5);
                Assert.Equal(new float[] { 0, 4, 5, 5 }, a);
            }

            double[] d = { -2, 0.5, 3 };
            double[] e = { 4, 2, 1 };
            double[] dr = new double[3];
            fixed (double* pd = d, pe = e, pdr = dr)
            {
                SignalProcessing.Square(pd, pdr, 3);
                Assert.Equal(new double[] { 4, 0.25, 9 }, dr);
                // dr is divided by e: 4/4, 0.25/2 and 9/1.
                SignalProcessing.Divide(pe, pdr, 3);
                Assert.Equal(new double[] { 1, 0.125, 9 }, dr);
                // Values below 1 are raised to 1. The in-place form with level 0 then raises only
                // -2.
                SignalProcessing.Threshold_LT(pd, pdr, 3, 1);
                Assert.Equal(new double[] { 1, 1, 3 }, dr);
                SignalProcessing.Threshold_LT(pd, 3, 0);
                Assert.Equal(new double[] { 0, 0.5, 3 }, d);
            }
        }

        [Fact]
        public void ConversionsRoundScaleAndSaturate()
        {
            // The .5 ties separate the rounding modes. 300 and 70000.4 overflow the byte range,
            // and the negative values fall below every unsigned range.
            float[] f = { 2.5f, 3.5f, -2.5f, 300f, -3f, 70000.4f };
            byte[] b = new byte[6];
            ushort[] u = new ushort[6];
            fixed (float* pf = f)
            fixed (byte* pb = b)
            fixed (ushort* pu = u)
            {
                // Zero truncates 2.5 and 3.5 to 2 and 3; Near rounds halves to even, giving 2 and
                // 4.
                SignalProcessing.Convert(pf, pb, 2, IppRoundMode.Zero, 0);
                Assert.Equal(new byte[] { 2, 3 }, new[] { b[0], b[1] });
                SignalProcessing.Convert(pf, pb, 2, IppRoundMode.Near, 0);
                Assert.Equal(new byte[] { 2, 4 }, new[] { b[0], b[1] });
                // Financial rounds halves away from zero, so 2.5 becomes 3. Then -2.5 and -3
                // saturate to 0, and 300 and 70000.4 saturate to 255.
                SignalProcessing.Convert(pf, pb, 6, IppRoundMode.Financial, 0);
                Assert.Equal(new byte[] { 3, 4, 0, 255, 0, 255 }, b);
                // Scale factor 1 halves before rounding: 300 becomes 150.
                SignalProcessing.Convert(pf, pu, 6, IppRoundMode.Near, 1);
                // 2.5/2=1.25 gives 1 and 3.5/2=1.75 gives 2. -1.25 saturates to 0, and 70000.4/2
                // gives 35000, which now fits the 16-bit range.
                Assert.Equal(new ushort[] { 1, 2, 0, 150, 0, 35000 }, u);
                // Without scaling, 70000 exceeds 65535 and saturates.
                SignalProcessing.Convert(pf, pu, 6, IppRoundMode.Zero, 0);
                Assert.Equal(new ushort[] { 2, 3, 0, 300, 0, 65535 }, u);
            }

            int[] i = { -5, 70000 };
            ushort[] us = { 1, 65535 };
            long[] l = { -(1L << 40), 3 };
            float[] rf = new float[2];
            double[] rd = new double[2];
            fixed (int* pi = i) fixed (ushort* pu = us) fixed (long* pl = l) fixed (float* prf = rf) fixed (double* prd = rd)
            {
                // Every value here is exactly representable, including -2^40 as a double, so exact
                // equality holds.
                SignalProcessing.Convert(pi, prf, 2);
                Assert.Equal(new float[] { -5, 70000 }, rf);
                SignalProcessing.Convert(pu, prf, 2);
                Assert.Equal(new float[] { 1, 65535 }, rf);
                SignalProcessing.Convert(pi, prd, 2);
                Assert.Equal(new double[] { -5, 70000 }, rd);
                // The 2u argument selects the overload that takes an unsigned length.
                SignalProcessing.Convert(pl, prd, 2u);
                Assert.Equal(new double[] { -(1L << 40), 3 }, rd);
            }
        }

        [Fact]
        public void Statistics()
        {
            float[] f = { 1, 2, 3, 6 };
            int[] i = { int.MaxValue, 1, -5 };
            double[] d = { -3, 0.5, -0.25, 2 };
            double[] e = { 1, 2, 4, 0.5 };
            fixed (float* pf = f) fixed (int* pi = i) fixed (double* pd = d, pe = e)
            {
                Assert.Equal(3f, SignalProcessing.Mean(pf, 4));
                Assert.Equal(12f, SignalProcessing.Sum(pf, 4));
                // A running sum that saturated at int.MaxValue would end at MaxValue-5. The
                // expected MaxValue-4 is the exact total of MaxValue+1-5.
                Assert.Equal(int.MaxValue - 4, SignalProcessing.Sum(pi, 3));
                Assert.Equal(-0.75, SignalProcessing.Sum(pd, 4));
                // The smallest magnitude is that of -0.25, which is below 0.5.
                Assert.Equal(0.25, SignalProcessing.MinAbs(pd, 4));
                // The products are -3*1, 0.5*2, -0.25*4 and 2*0.5, which sum to -2.
                Assert.Equal(-3 + 1 - 1 + 1, SignalProcessing.DotProduct(pd, pe, 4));
            }
        }

        [Fact]
        public void ErfOfKnownValues()
        {
            Assert.Equal(0f, SignalProcessing.Erf(0f));
            // The digits argument compares after rounding to four decimals; erf(1) is about
            // 0.8427.
            Assert.Equal(0.8427, SignalProcessing.Erf(1.0), 4);
            Assert.Equal(0.8427f, SignalProcessing.Erf(1f), 4);
            float[] f = { -1, 0, 2 };
            double[] d = { -1, 0, 2 };
            // Source and destination are the same pointer, so the results overwrite the inputs.
            // Erf is odd, so -1 gives the negative of erf(1).
            fixed (float* pf = f) SignalProcessing.Erf(pf, pf, 3);
            fixed (double* pd = d) SignalProcessing.Erf(pd, pd, 3);
            Assert.Equal(new[] { -0.8427, 0, 0.9953 }, d, new Tolerance(1e-4));
            Assert.Equal(new[] { -0.8427f, 0, 0.9953f }, f, new Tolerance(1e-4));
        }

        [Fact]
        public void ConvolveOfTwoShortSequences()
        {
            double[] x = { 1, 2, 3 };
            double[] h = { 0, 1, 0.5 };
            double[] y = new double[5];
            // The buffer size depends on both lengths and the algorithm. The native buffer is
            // released in finally even if Convolve throws.
            int size = SignalProcessing.ConvolveGetBufferSize(3, 3, IppAlgType.IppAlgDirect);
            byte* buffer = SignalProcessing.MallocByte(size);
            try
            {
                // Full linear convolution gives 3+3-1=5 outputs. For example,
                // y[2]=1*0.5+2*1+3*0=2.5 and y[4]=3*0.5=1.5.
                fixed (double* px = x, ph = h, py = y)
                    SignalProcessing.Convolve(px, 3, ph, 3, py, IppAlgType.IppAlgDirect, buffer);
            }
            finally
            {
                SignalProcessing.Free(buffer);
            }
            Assert.Equal(new[] { 0, 1, 2.5, 4, 1.5 }, y);
        }

        [Fact]
        public void SortIndexAscentAndTopKOfTheSameData()
        {
            float[] data = { 3, 1, 4, 1.5f, 9, 2.5f, 1 };
            // The sort works on a clone, so TopK still reads data in its original order.
            float[] sorted = (float[])data.Clone();
            int[] index = new int[7];
            float[] top = new float[3];
            // Values all below zero: the destination must start below every one of them.
            float[] negative = { -3, -1, -2 }, topNegative = new float[2];
            fixed (float* ps = sorted, pd = data, pt = top, pn = negative, ptn = topNegative)
            fixed (int* pi = index)
            {
                // Sorts in place and writes each element's original position. The two 1 values
                // keep their input order, index 1 before index 6.
                SignalProcessing.SortIndexAscent(ps, pi, 7);
                // TopK writes the three largest values in descending order: 9, 4, 3.
                SignalProcessing.TopK(pd, 7, pt, 3);
                SignalProcessing.TopK(pn, 3, ptn, 2);
            }
            Assert.Equal(new float[] { 1, 1, 1.5f, 2.5f, 3, 4, 9 }, sorted);
            Assert.Equal(new[] { 1, 6, 3, 5, 0, 2, 4 }, index);
            Assert.Equal(new float[] { 9, 4, 3 }, top);
            Assert.Equal(new float[] { -1, -2 }, topNegative);
        }

        [Fact]
        public void NormalizeAndReplaceNaN()
        {
            float[] f = { 30, 10, float.NaN };
            float[] r = new float[3];
            fixed (float* pf = f, pr = r)
            {
                // Each value becomes (x-10)/2, so 30 gives 10 and 10 gives 0. NaN stays NaN until
                // ReplaceNaN sets it to -1.
                SignalProcessing.Normalize(pf, pr, 3, 10, 2);
                SignalProcessing.ReplaceNaN(pr, 3, -1);
                // The pointers are copied to plain locals because fixed locals can't be captured
                // by the lambda. A divisor of 0 is rejected as DivByZeroError.
                float* src = pf, dst = pr;
                var e = Assert.Throws<IppException>(() => SignalProcessing.Normalize(src, dst, 3, 10, 0));
                Assert.Equal(IppStatus.DivByZeroError, e.IppResult);
            }
            Assert.Equal(new float[] { 10, 0, -1 }, r);
        }

        [Fact]
        public void PolyFitRecoversTwoCurves()
        {
            float[] x = { -1, 0, 1, 2, 3 };
            // Column-major right-hand sides: 1 + 2x + 3x^2, then 4 - x.
            float[] ys = new float[10];
            // The first column starts at ys[0] and the second at ys[5].
            for (int i = 0; i < 5; i++)
            {
                ys[i] = 1 + 2 * x[i] + 3 * x[i] * x[i];
                ys[5 + i] = 4 - x[i];
            }
            // The work buffer holds 5*3+1 floats, sized from the five points and the three
            // coefficients, plus one.
            float[] buffer = new float[5 * 3 + 1];
            fixed (float* px = x, py = ys, pb = buffer)
            {
                // With 5 points, 2 columns and a last count of 3, the fit succeeds and writes each
                // column's coefficients, constant term first, over the start of that column. A
                // last count of 1, or only 2 points, returns false.
                Assert.True(MatrixFunctions.PolyFit(px, py, 5, 2, 3, pb));
                Assert.False(MatrixFunctions.PolyFit(px, py, 5, 2, 1, pb));
                Assert.False(MatrixFunctions.PolyFit(px, py, 2, 2, 3, pb));
            }
            // These checks run after both rejected calls, so those calls must leave the fitted
            // values unchanged. The straight line gets 0 for its x^2 term.
            Assert.Equal(new float[] { 1, 2, 3 }, ys[..3], new Tolerance(1e-4));
            Assert.Equal(new float[] { 4, -1, 0 }, ys[5..8], new Tolerance(1e-4));
        }

        [Fact]
        public void ZeroLengthIsSizeError()
        {
            float[] f = new float[1];
            fixed (float* pf = f)
            {
                float* p = pf;
                // A zero length fails with SizeError, and the message is the same text that
                // GetMessageForIppStatus returns.
                var e = Assert.Throws<IppException>(() => SignalProcessing.Sum(p, 0));
                Assert.Equal(IppStatus.SizeError, e.IppResult);
                Assert.Equal(IppUtils.GetMessageForIppStatus(IppStatus.SizeError), e.Message);
                e = Assert.Throws<IppException>(() => SignalProcessing.Copy(p, p, 0));
                Assert.Equal(IppStatus.SizeError, e.IppResult);
                // A null source is reported as NullPtrError, not as a size problem.
                e = Assert.Throws<IppException>(() => SignalProcessing.Sum((float*)null, 1));
                Assert.Equal(IppStatus.NullPtrError, e.IppResult);
            }
        }
    }
}
