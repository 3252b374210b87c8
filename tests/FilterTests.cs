/*
 * Runs the filter wrappers on tiny images whose results can be worked out by hand: integer and
 * float kernels, box lowpass, median, Gaussian and window sums, each with one or more border
 * types. Steps are bytes per row, so a row of three shorts has step 6 and three floats step 12.
 * The last test checks that an unset border type is refused before any native call and that a bad
 * mask or border comes back as an IppStatus.
 */
using System;
using NORVOLOR.Intel.IPP;
using Xunit;

namespace NORVOLOR.Intel.Tests
{
    public unsafe class FilterTests
    {
        /// <summary>
        /// Image ROI and kernel share the same 3x3 size but are kept apart for clarity at each
        /// call.
        /// </summary>
        private static readonly IppiSize Roi3x3 = new IppiSize(3, 3);
        private static readonly IppiSize Mask3x3 = new IppiSize(3, 3);

        [Fact]
        public void KernelLowpassAndBorders()
        {
            short[] image16 = { 1, 2, 3, 4, 5, 6, 7, 8, 9 }, out16 = new short[9];
            short[] box16 = { 1, 1, 1, 1, 1, 1, 1, 1, 1 };
            float[] image32 = { 1, 2, 3, 4, 5, 6, 7, 8, 9 }, out32 = new float[9];
            float[] box32 = new float[9];
            Array.Fill(box32, 1f / 9);
            byte[] image8 = { 1, 2, 3, 4, 5, 6, 7, 8, 9 }, out8 = new byte[9];
            // Means of the 3x3 windows with the edge repeated, times 9.
            float[] sums = { 21, 27, 33, 39, 45, 51, 57, 63, 69 };
            fixed (short* s = image16, d = out16, k = box16)
            fixed (float* s32 = image32, d32 = out32, k32 = box32)
            fixed (byte* s8 = image8, d8 = out8)
            {
                // The integer kernel is all ones with divisor 9. With a replicated edge the corner
                // window is 1,1,2,1,1,2,4,4,5, which sums to 21, and 21 / 9 = 2.33 gives 2; the
                // top-right sum of 33 gives 3.67, which rounds to 4.
                ImageProcessing.FilterBorder(s, 6, d, 6, Roi3x3, IppiBorderType.Replicated, 0, k, Mask3x3, 9, IppRoundMode.Near);
                Assert.Equal(new short[] { 2, 3, 4, 4, 5, 6, 6, 7, 8 }, out16);
                // Zero rounding truncates, so 33 / 9 = 3.67 becomes 3 and 69 / 9 = 7.67 becomes 7.
                ImageProcessing.FilterBorder(s, 6, d, 6, Roi3x3, IppiBorderType.Replicated, 0, k, Mask3x3, 9, IppRoundMode.Zero);
                Assert.Equal(new short[] { 2, 3, 3, 4, 5, 5, 6, 7, 7 }, out16);
                // A constant border of 0 gives other edge values: 12 / 9 in the corner.
                ImageProcessing.FilterBorder(s, 6, d, 6, Roi3x3, IppiBorderType.Const, 0, k, Mask3x3, 9, IppRoundMode.Near);
                // With a zero border the corner sums only 1 + 2 + 4 + 5 = 12, and 12 / 9 rounds to
                // 1; the centre sees no border, so it stays 45 / 9 = 5.
                Assert.Equal(1, out16[0]);
                Assert.Equal(5, out16[4]);

                // The float overload takes no divisor, because box32 already holds the weights
                // 1/9.
                ImageProcessing.FilterBorder(s32, 12, d32, 12, Roi3x3, IppiBorderType.Replicated, 0, k32, Mask3x3, IppRoundMode.Near);
                Assert.Equal(Array.ConvertAll(sums, v => v / 9), out32, new Tolerance(1e-5));
                // Convolution reverses the kernel: weight on the first tap reads the right neighbour.
                float[] shift = { 1, 0, 0 };
                // A 3x1 kernel; at the right edge the replicated border supplies the last value
                // again, which is why 3, 6 and 9 repeat.
                fixed (float* pk = shift)
                    ImageProcessing.FilterBorder(s32, 12, d32, 12, Roi3x3, IppiBorderType.Replicated, 0, pk, new IppiSize(3, 1), IppRoundMode.Near);
                Assert.Equal(new float[] { 2, 3, 3, 5, 6, 6, 8, 9, 9 }, out32);

                // For bytes the step equals the width, 3.
                ImageProcessing.FilterLowpassBorder(s8, 3, d8, 3, Roi3x3, IppiMaskSize.Size3x3, IppiBorderType.Replicated, 0);
                Assert.Equal(new byte[] { 2, 3, 4, 4, 5, 6, 6, 7, 8 }, out8);
                ImageProcessing.FilterLowpassBorder(s32, 12, d32, 12, Roi3x3, IppiMaskSize.Size3x3, IppiBorderType.Const, 0);
                // The float lowpass with a zero border matches the integer case without rounding:
                // 12 / 9 in the corner.
                Assert.Equal(12f / 9, out32[0], 5);
                Assert.Equal(5f, out32[4], 5);
            }
        }

        [Fact]
        public void MedianGaussianAndWindowSum()
        {
            byte[] spot8 = new byte[25], out8 = new byte[25];
            short[] spot16 = new short[25], out16 = new short[25];
            float[] spot32 = new float[25], out32 = new float[25];
            Array.Fill(spot8, (byte)10); Array.Fill(spot16, (short)-10); Array.Fill(spot32, 0.5f);
            // Each 5x5 image is flat apart from one outlier at the centre, index 12.
            spot8[12] = 200; spot16[12] = 3000; spot32[12] = 9;
            var roi = new IppiSize(5, 5);
            fixed (byte* s8 = spot8, d8 = out8) fixed (short* s16 = spot16, d16 = out16) fixed (float* s32 = spot32, d32 = out32)
            {
                // A single outlier can never be the median of a 3x3 window of eight equal values,
                // so every output is the background.
                ImageProcessing.FilterMedianBorder(s8, 5, d8, 5, roi, Mask3x3, IppiBorderType.Replicated, 0);
                ImageProcessing.FilterMedianBorder(s16, 10, d16, 10, roi, Mask3x3, IppiBorderType.Mirror, 0);
                // A 5x1 horizontal median: the centre window 0.5, 0.5, 9, 0.5, 0.5 gives 0.5.
                ImageProcessing.FilterMedianBorder(s32, 20, d32, 20, roi, new IppiSize(5, 1), IppiBorderType.Const, 0);
                Assert.All(out8, v => Assert.Equal(10, v));
                Assert.All(out16, v => Assert.Equal(-10, v));
                Assert.Equal(0.5f, out32[12]);

                // A flat image stays flat.
                ImageProcessing.FilterGaussian(s8, 5, d8, 5, new IppiSize(5, 2), 5, 1.5f, IppiBorderType.Replicated, 0);
                Assert.All(out8[..10], v => Assert.Equal(10, v));
            }

            // A step is smoothed symmetrically about its edge.
            float[] step = { 0, 0, 0, 1, 1, 1 }, smooth = new float[6];
            // Step 24 is six floats.
            fixed (float* s = step, d = smooth)
                ImageProcessing.FilterGaussian(s, 24, d, 24, new IppiSize(6, 1), 3, 1f, IppiBorderType.Replicated, 0);
            // The two samples on either side of the edge are mirror images, so together they sum
            // to 1.
            Assert.Equal(1f, smooth[2] + smooth[3], 5);
            Assert.InRange(smooth[2], 0.1f, 0.4f);
            // With kernel size 3 the end windows see only 0s or only 1s, once the replicated
            // border is included.
            Assert.Equal(new[] { 0f, 1f }, new[] { smooth[0], smooth[5] });

            // Window sums of ones are the window's area; on a ramp the mirrored border shows.
            float[] ones = new float[16], sums = new float[16];
            Array.Fill(ones, 1f);
            float[] ramp = { 1, 2, 3, 0 }, rampSums = new float[4];
            fixed (float* s = ones, d = sums, r = ramp, rd = rampSums)
            {
                // The buffer size is queried once, for the larger of the two calls, and the same
                // buffer serves both before it is freed.
                int size = ImageProcessing.SumWindowGetBufferSize(new IppiSize(4, 4), Mask3x3, IppDataType.Ipp32f, 1);
                byte* buffer = SignalProcessing.MallocByte(size);
                // SumWindow takes one step, used for both source and destination.
                ImageProcessing.SumWindow(s, d, 16, new IppiSize(4, 4), Mask3x3, buffer);
                // A mirrored border reflects without repeating the edge: the row 1, 2, 3 gives
                // 2+1+2 = 5, 1+2+3 = 6 and 2+3+2 = 7; the fourth element lies outside the 3-wide
                // ROI and stays 0.
                ImageProcessing.SumWindow(r, rd, 16, new IppiSize(3, 1), new IppiSize(3, 1), buffer);
                SignalProcessing.Free(buffer);
            }
            // Every output is 9, edges included, so the border also supplies ones.
            Assert.All(sums, v => Assert.Equal(9f, v));
            Assert.Equal(new float[] { 5, 6, 7, 0 }, rampSums);
        }

        [Fact]
        public void UnsetBorderAndEvenMedianMaskAreRefused()
        {
            byte[] image = new byte[16];
            fixed (byte* p = image)
            {
                byte* pp = p;
                var roi = new IppiSize(4, 4);
                // A border type of 0 is refused with ArgumentException.
                Assert.Throws<ArgumentException>(() => ImageProcessing.FilterMedianBorder(pp, 4, pp, 4, roi, Mask3x3, 0, 0));
                Assert.Throws<ArgumentException>(() => ImageProcessing.FilterLowpassBorder(pp, 4, pp, 4, roi, IppiMaskSize.Size3x3, 0, 0));
                // An even mask has no centre, and the native call reports MaskSizeError.
                var e = Assert.Throws<IppException>(() => ImageProcessing.FilterMedianBorder(pp, 4, pp, 4, roi, new IppiSize(2, 2), IppiBorderType.Replicated, 0));
                Assert.Equal(IppStatus.MaskSizeError, e.IppResult);
                // The Gaussian filter answers a Wrap border with BorderError.
                e = Assert.Throws<IppException>(() => ImageProcessing.FilterGaussian(pp, 4, pp, 4, roi, 3, 1f, IppiBorderType.Wrap, 0));
                Assert.Equal(IppStatus.BorderError, e.IppResult);
            }
        }
    }
}
