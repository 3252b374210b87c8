/*
 * Checks the image wrappers on small single-channel images held in pinned arrays: per-pixel
 * statistics, bitwise logic, comparison and thresholds. Each call takes a base pointer, a row step
 * in bytes and an ROI size. The same four-item rows are therefore read as a step of 4 for byte
 * data, 8 for 16-bit data and 16 for float data. The padding items set to 99 must never show up in
 * a result. Destination padding must also stay untouched, which shows that the routines keep
 * inside the ROI.
 */
using NORVOLOR.Intel.IPP;
using Xunit;

namespace NORVOLOR.Intel.Tests
{
    public unsafe class PixelStatisticsTests
    {
        // Two rows of three pixels, row step of four items: the fourth item is outside the ROI.
        private static readonly IppiSize Roi = new IppiSize(3, 2);

        [Fact]
        public void StatisticsOfTheRoi()
        {
            // The byte ROI holds 2,0,4 and 4,0,8, giving a sum of 18 and a mean of 3. The ushort
            // array repeats those values. The short array flips some signs, so its sum is 6 and
            // its mean is 1.
            byte[] b = { 2, 0, 4, 99, 4, 0, 8, 99 };
            ushort[] u = { 2, 0, 4, 99, 4, 0, 8, 99 };
            short[] s = { -2, 0, 4, 99, -4, 0, 8, 99 };
            float[] f = { 3, -1, 7, 99, 7, -1, 2, 99 };
            fixed (byte* pb = b) fixed (ushort* pu = u) fixed (short* ps = s) fixed (float* pf = f)
            {
                double mean, dev;
                ImageProcessing.Mean_C1R(pu, 8, Roi, &mean);
                Assert.Equal(3.0, mean);
                ImageProcessing.Mean_C1R(ps, 8, Roi, &mean, IppHintAlgorithm.Accurate);
                Assert.Equal(1.0, mean);
                ComputerVision.Mean_StdDev_C1R(pb, 4, Roi, &mean, &dev);
                Assert.Equal(3.0, mean);
                // This is the population deviation: the squares sum to 4+16+16+64=100, so the
                // variance is 100/6 minus the squared mean 9, about 1.667.
                Assert.Equal(System.Math.Sqrt(100.0 / 6 - 9), dev, 10);
                ComputerVision.Mean_StdDev_C1R(pu, 8, Roi, &mean, &dev);
                Assert.Equal(System.Math.Sqrt(100.0 / 6 - 9), dev, 10);
                // Only the first row's 3 and -1 are read. Their mean is 1, and each lies 2 from
                // it, so the population deviation is exactly 2.
                ComputerVision.Mean_StdDev_C1R(pf, 16, new IppiSize(2, 1), &mean, &dev);
                Assert.Equal(1.0, mean);
                Assert.Equal(2.0, dev);

                Assert.Equal(18.0, ImageProcessing.Sum_C1R(pb, 4, Roi));
                Assert.Equal(18.0, ImageProcessing.Sum_C1R(pu, 8, Roi));
                Assert.Equal(6.0, ImageProcessing.Sum_C1R(ps, 8, Roi));

                byte bmin, bmax; ushort umin, umax; short smin, smax; float fmin, fmax;
                ImageProcessing.MinMax_C1R(pb, 4, Roi, &bmin, &bmax);
                ImageProcessing.MinMax_C1R(pu, 8, Roi, &umin, &umax);
                ImageProcessing.MinMax_C1R(ps, 8, Roi, &smin, &smax);
                ImageProcessing.MinMax_C1R(pf, 16, Roi, &fmin, &fmax);
                Assert.Equal((0, 8), (bmin, bmax));
                Assert.Equal((0, 8), (umin, umax));
                Assert.Equal((-4, 8), (smin, smax));
                Assert.Equal((-1f, 7f), (fmin, fmax));

                // The first occurrence, relative to the ROI.
                ImageProcessing.MinMaxIndx_C1R(pf, 16, Roi, &fmin, &fmax, out IppiPoint minAt, out IppiPoint maxAt);
                Assert.Equal((1, 0), (minAt.x, minAt.y));
                Assert.Equal((2, 0), (maxAt.x, maxAt.y));
                int x, y;
                // Starting one float in shifts the ROI origin, so the 2x2 window holds -1,7 and
                // -1,2. The maximum 7 is reported at x 1, y 0 relative to that origin, not at x 2
                // as in the full image.
                ImageProcessing.MaxIndx_C1R(pf + 1, 16, new IppiSize(2, 2), &fmax, &x, &y);
                Assert.Equal((7f, 1, 0), (fmax, x, y));

                // The nonzero bytes in the ROI are 2,4,4,8; reading the 99 padding would raise the
                // count to 6.
                Assert.Equal(4, ImageProcessing.CountNonZero(pb, 4, Roi));
                // Both bounds are counted: 3 and 2 both lie in [2,3], so the range is inclusive at
                // each end.
                Assert.Equal(2, ImageProcessing.CountInRange(pf, 16, Roi, 2, 3));
            }
        }

        [Fact]
        public void LogicCompareAndThresholds()
        {
            // The three-operand And writes to r. The two-operand Xor and And then overwrite their
            // second operand b in place, so each result builds on the previous one: 0xF0 xor 0x3C
            // is 0xCC, then 0xF0 and 0xCC is 0xC0.
            byte[] a = { 0xF0, 0x0F, 0xFF }, b = { 0x3C, 0x3C, 0x3C }, r = new byte[3];
            fixed (byte* pa = a, pb = b, pr = r)
            {
                ImageProcessing.And(pa, 3, pb, 3, pr, 3, new IppiSize(3, 1));
                Assert.Equal(new byte[] { 0x30, 0x0C, 0x3C }, r);
                ImageProcessing.Xor(pa, 3, pb, 3, new IppiSize(3, 1));
                Assert.Equal(new byte[] { 0xCC, 0x33, 0xC3 }, b);
                ImageProcessing.And(pa, 3, pb, 3, new IppiSize(3, 1));
                Assert.Equal(new byte[] { 0xC0, 0x03, 0xC3 }, b);
            }

            short[] s = { -5, 0, 5, 99, 10, 0, -10, 99 };
            float[] f = { -5, 0, 5, 99, 10, 0, -10, 99 };
            byte[] mask = new byte[8];
            fixed (short* ps = s) fixed (float* pf = f) fixed (byte* pm = mask)
            {
                // Each ROI pixel becomes 255 where the comparison holds and 0 otherwise. The mask
                // step of 4 skips mask[3] and mask[7], so those stay 0 across all three compares
                // that reuse the mask.
                ImageProcessing.CompareC(ps, 8, 0, pm, 4, Roi, IppCmpOp.GreaterThanOrEqual);
                Assert.Equal(new byte[] { 0, 255, 255, 0, 255, 255, 0, 0 }, mask);
                ImageProcessing.CompareC(pf, 16, 0, pm, 4, Roi, IppCmpOp.LessThan);
                Assert.Equal(new byte[] { 255, 0, 0, 0, 0, 0, 255, 0 }, mask);
                ImageProcessing.CompareC(pf, 16, 0, pm, 4, Roi, IppCmpOp.Equal);
                Assert.Equal(new byte[] { 0, 255, 0, 0, 0, 255, 0, 0 }, mask);

                short[] sd = new short[8];
                fixed (short* psd = sd)
                {
                    // Values above 4 become 100 and the rest are copied, so 5 and 10 turn into
                    // 100. sd[3] and sd[7] stay 0 because they lie outside the ROI.
                    ImageProcessing.Threshold_GTVal(ps, 8, psd, 8, Roi, 4, 100);
                    Assert.Equal(new short[] { -5, 0, 100, 0, 100, 0, -10, 0 }, sd);
                    // Values below -1 become -1 and values above 6 become 6, so -5 and -10 map to
                    // -1 and 10 maps to 6.
                    ImageProcessing.Threshold_LTValGTVal(ps, 8, psd, 8, Roi, -1, -1, 6, 6);
                    Assert.Equal(new short[] { -1, 0, 5, 0, 6, 0, -1, 0 }, sd);
                }

                float[] fd = new float[8];
                fixed (float* pfd = fd)
                {
                    ImageProcessing.Threshold_GT(pf, 16, pfd, 16, Roi, 4);
                    Assert.Equal(new float[] { -5, 0, 4, 0, 4, 0, -10, 0 }, fd);
                }
                // In place, values strictly below 0 become -1, so the zeros survive and the 99
                // padding is left as it is.
                ImageProcessing.Threshold_LTVal(pf, 16, Roi, 0, -1);
                Assert.Equal(new float[] { -1, 0, 5, 99, 10, 0, -1, 99 }, f);
                // These run in place one after the other: -1 goes to 0 and 10 goes to 8, then the
                // cap at 6 turns that 8 into 6.
                ImageProcessing.Threshold_LTValGTVal(pf, 16, Roi, 0, 0, 8, 8);
                ImageProcessing.Threshold_GT(pf, 16, Roi, 6);
                Assert.Equal(new float[] { 0, 0, 5, 99, 6, 0, 0, 99 }, f);
            }

            ushort[] u = { 1, 50, 100 }, ud = new ushort[3];
            fixed (ushort* pu = u, pud = ud)
            {
                // A step of 6 bytes covers three 2-byte items, so this is a single row with no
                // padding.
                ImageProcessing.Threshold_C1R(pu, 6, new IppiSize(3, 1), 60, IppCmpOp.GreaterThan);
                Assert.Equal(new ushort[] { 1, 50, 60 }, u);
                ImageProcessing.Threshold_C1R(pu, 6, new IppiSize(3, 1), 10, IppCmpOp.LessThan);
                Assert.Equal(new ushort[] { 10, 50, 60 }, u);
                // Values below 20 go to 0 and values above 55 go to 1000: 10 becomes 0, 60 becomes
                // 1000 and 50 passes through.
                ImageProcessing.Threshold_LTValGTVal(pu, 6, pud, 6, new IppiSize(3, 1), 20, 0, 55, 1000);
                Assert.Equal(new ushort[] { 0, 50, 1000 }, ud);
                // The pointer is copied to a plain local because a fixed local can't be captured
                // by the lambda. Equal is not accepted as a comparison here and is reported as
                // NotSupportedModeError.
                ushort* p = pu;
                var e = Assert.Throws<IppException>(() => ImageProcessing.Threshold_C1R(p, 6, new IppiSize(3, 1), 10, IppCmpOp.Equal));
                Assert.Equal(IppStatus.NotSupportedModeError, e.IppResult);
            }
        }
    }
}
