/*
 * Checks saturating integer pixel arithmetic with a scale factor, float arithmetic, scaling
 * between depths, seeded Gaussian noise and error statuses. A scale factor n divides the exact
 * result by 2 to the power n, halves round to the even neighbour, and results outside the type's
 * range clamp to its limits. The cases are chained, so each expected array depends on the output
 * of the call before it.
 */
using System;
using NORVOLOR.Intel.IPP;
using Xunit;

namespace NORVOLOR.Intel.Tests
{
    /// <summary>
    /// Images here are two rows of three pixels with a row step of four items, so the last item of
    /// each row lies outside the ROI and must stay as it was.
    /// </summary>
    public unsafe class PixelArithmeticTests
    {
        private static readonly IppiSize Roi = new IppiSize(3, 2);

        [Fact]
        public void ScaledSaturatedArithmeticKeepsOutsideTheRoi()
        {
            ushort[] src = { 100, 40000, 20, 9, 300, 65000, 0x1234, 9 };
            ushort[] dst = { 50, 40000, 10, 7, 300, 1000, 1, 7 };
            fixed (ushort* s = src, d = dst)
            {
                // Scale factor 1 halves the sums: (100+50)/2=75 and (65000+1000)/2=33000, while
                // (4660+1)/2=2330.5 rounds to the even 2330; indices 3 and 7 stay 7.
                ImageProcessing.Add_C1R(s, 8, d, 8, Roi, 1);
                Assert.Equal(new ushort[] { 75, 40000, 15, 7, 300, 33000, 2330, 7 }, dst);
                // Without scaling the sums saturate: 40000+40000 and 65000+33000 both clamp to
                // 65535.
                ImageProcessing.Add_C1R(s, 8, d, 8, Roi, 0);
                Assert.Equal(new ushort[] { 175, 65535, 35, 7, 600, 65535, 6990, 7 }, dst);
                // The source is subtracted from the destination: 175-100=75 and 65535-40000=25535.
                ImageProcessing.Sub_C1R(s, 8, d, 8, Roi, 0);
                Assert.Equal(new ushort[] { 75, 25535, 15, 7, 300, 535, 2330, 7 }, dst);
                // 15-20 clamps to 0. The scaled AddC then rounds (280+1)/2=140.5 and (0+1)/2=0.5
                // to the even 140 and 0, and (2310+1)/2 to 1156.
                ImageProcessing.SubC_C1R(20, d, 8, Roi, 0);
                ImageProcessing.AddC_C1R(1, d, 8, Roi, 1);
                Assert.Equal(new ushort[] { 28, 12758, 0, 7, 140, 258, 1156, 7 }, dst);
                // The shift works in place on src: 0x12340 does not fit in 16 bits and drops its
                // top bit, leaving 0x2340.
                ImageProcessing.LShift_C1R(4, s, 8, Roi);
                Assert.Equal((ushort)0x2340, src[6]);
            }

            short[] a = { 20, -30000, 5, 1 };
            short[] b = { 10, 30000, 5, 1 };
            fixed (short* pa = a, pb = b)
            {
                // 30000-(-30000)=60000 clamps to 32767, and the fourth item lies outside the 3x1
                // ROI.
                ImageProcessing.Sub_C1R(pa, 8, pb, 8, new IppiSize(3, 1), 0);
                Assert.Equal(new short[] { -10, 32767, 0, 1 }, b);
                // Subtracting -11 adds 11 before halving: (-10+11)/2=0.5 rounds to 0 and 11/2=5.5
                // rounds to 6.
                ImageProcessing.SubC_C1R(-11, pb, 8, new IppiSize(3, 1), 1);
                Assert.Equal(new short[] { 0, 16389, 6, 1 }, b);
            }

            // Four channels: 300 * 300 at scale factor 2 is 22500; AC4 leaves the alpha.
            ushort[] c4 = { 300, 1, 2, 3 };
            ushort[] d4 = { 300, 10, 20, 30 };
            ushort[] values = { 2, 3, 4 };
            fixed (ushort* s = c4, d = d4, v = values)
            {
                // Scale factor 2 divides by 4: 10/4=2.5 and 90/4=22.5 round to the even 2 and 22.
                ImageProcessing.Mul_C4R(s, 8, d, 8, new IppiSize(1, 1), 2);
                Assert.Equal(new ushort[] { 22500, 2, 10, 22 }, d4);
                ImageProcessing.Add_AC4R(s, 8, d, 8, new IppiSize(1, 1), 0);
                Assert.Equal(new ushort[] { 22800, 3, 12, 22 }, d4);
                ImageProcessing.Add_C4R(s, 8, d, 8, new IppiSize(1, 1), 0);
                Assert.Equal(new ushort[] { 23100, 4, 14, 25 }, d4);
                // Each colour channel is multiplied by its own constant: 23100*2/2, 4*3/2=6 and
                // 14*4/2=28.
                ImageProcessing.MulC_AC4R(v, d, 8, new IppiSize(1, 1), 1);
                Assert.Equal(new ushort[] { 23100, 6, 28, 25 }, d4);
            }
        }

        [Fact]
        public void FloatArithmeticAndScaling()
        {
            float[] a = { 1, 2, 4, -1, 8, 0.5f, 2, -1 };
            float[] b = { 3, 3, 3, -1, 3, 3, 3, -1 };
            float[] r = new float[8];
            fixed (float* pa = a, pb = b, pr = r)
            {
                // The result is the second source minus the first (3-1=2, 3-8=-5), and items of r
                // outside the ROI keep their 0.
                ImageProcessing.Sub(pa, 16, pb, 16, pr, 16, Roi);
                Assert.Equal(new float[] { 2, 1, -1, 0, -5, 2.5f, 1, 0 }, r);
                // Mul, MulC and AddC work in place on b, which is then divided by a:
                // (3*1*2+1)/1=7, (3*4*2+1)/4=6.25 and (3*0.5*2+1)/0.5=8.
                ImageProcessing.Mul(pa, 16, pb, 16, Roi);
                ImageProcessing.MulC(2, pb, 16, Roi);
                ImageProcessing.AddC_C1R(1, pb, 16, Roi);
                ImageProcessing.Divide(pa, 16, pb, 16, Roi);
                Assert.Equal(new float[] { 7, 6.5f, 6.25f, -1, 6.125f, 8, 6.5f, -1 }, b);
            }

            ushort[] frame = { 400 };
            float[] average = { 100 };
            fixed (ushort* f = frame) fixed (float* avg = average)
                ImageProcessing.AddWeighted(f, 2, avg, 4, new IppiSize(1, 1), 0.25f);
            Assert.Equal(175f, average[0]);

            ushort[] u = { 0, 32768, 65535 };
            int[] i = { int.MinValue, 0, int.MaxValue };
            byte[] scaled = new byte[3];
            fixed (ushort* pu = u) fixed (int* pi = i) fixed (byte* ps = scaled)
            {
                // The full source range is mapped onto 0 to 255, so the midpoints 32768 and, in
                // the int case, 0 land on 128.
                ImageProcessing.Scale_C1R(pu, 6, ps, 3, new IppiSize(3, 1), IppHintAlgorithm.None);
                Assert.Equal(new byte[] { 0, 128, 255 }, scaled);
                ImageProcessing.Scale_C1R(pi, 12, ps, 3, new IppiSize(3, 1), IppHintAlgorithm.Fast);
                Assert.Equal(new byte[] { 0, 128, 255 }, scaled);
            }

            float[] f32 = { 1.5f, 100, -400 };
            short[] s16 = new short[3];
            byte[] u8 = new byte[3];
            float[] back = new float[3];
            fixed (float* pf = f32, pback = back) fixed (short* ps = s16) fixed (byte* pb = u8)
            {
                // ScaleC multiplies and then adds: -400*100 clamps to -32768, 1.5*0.5+10=10.75
                // rounds to 11, and -190 clamps to 0.
                ImageProcessing.ScaleC_C1R(pf, 12, 100, 0, ps, 6, new IppiSize(3, 1), IppHintAlgorithm.None);
                Assert.Equal(new short[] { 150, 10000, -32768 }, s16);
                ImageProcessing.ScaleC_C1R(pf, 12, 0.5, 10, pb, 3, new IppiSize(3, 1), IppHintAlgorithm.None);
                Assert.Equal(new byte[] { 11, 60, 0 }, u8);
                // Reading the shorts back gives -32768*0.5+1=-16383.
                ImageProcessing.ScaleC_C1R(ps, 6, 0.5, 1, pback, 12, new IppiSize(3, 1), IppHintAlgorithm.None);
                Assert.Equal(new float[] { 76, 5001, -16383 }, back);
            }
        }

        [Fact]
        public void RandomGaussianNoiseFollowsItsSeedAndMean()
        {
            const int size = 64;
            var roi = new IppiSize(size, size);
            float[] first = new float[size * size], second = new float[size * size];
            ushort[] flat = new ushort[size * size];
            Array.Fill(flat, (ushort)1000);
            uint seed1 = 7, seed2 = 7;
            fixed (float* p1 = first, p2 = second) fixed (ushort* pu = flat)
            {
                // The same seed of 7 produces identical noise and advances both seeds to the same
                // new value.
                ImageProcessing.AddRandGauss_Direct_C1R(p1, size * 4, roi, 0f, 1f, &seed1);
                ImageProcessing.AddRandGauss_Direct_C1R(p2, size * 4, roi, 0f, 1f, &seed2);
                Assert.Equal(first, second);
                Assert.Equal(seed1, seed2);
                Assert.NotEqual(7u, seed1);
                // The next call continues the sequence rather than repeating it.
                ImageProcessing.AddRandGauss_Direct_C1R(p2, size * 4, roi, 0f, 1f, &seed2);
                // Repeating the sequence would make second[0] exactly twice first[0].
                Assert.NotEqual(2 * first[0], second[0]);

                // Noise with mean 50 and deviation 10 added to a flat 1000 image should put the
                // 64x64 mean near 1050.
                ImageProcessing.AddRandGauss_Direct_C1R(pu, size * 2, roi, 50, 10, &seed1);
                double mean;
                ImageProcessing.Mean_C1R(pu, size * 2, roi, &mean);
                Assert.InRange(mean, 1049, 1051);
            }
        }

        [Fact]
        public void ZeroWidthRoiIsSizeError()
        {
            float[] f = new float[4];
            fixed (float* p = f)
            {
                float* pf = p;
                // A width of 0 gives SizeError, and a step of 8 bytes, shorter than the 16 needed
                // for four floats, gives StepError.
                var e = Assert.Throws<IppException>(() => ImageProcessing.MulC(2, pf, 16, new IppiSize(0, 1)));
                Assert.Equal(IppStatus.SizeError, e.IppResult);
                e = Assert.Throws<IppException>(() => ImageProcessing.MulC(2, pf, 8, new IppiSize(4, 1)));
                Assert.Equal(IppStatus.StepError, e.IppResult);
            }
        }
    }
}
