/*
 * Checks resizing, remapping and the refusal of specs that do not fit the call. Resize specs are
 * built from source and destination sizes, a channel count and an interpolation, and the channel
 * count must match the C1R or C4R call they are used with. Small images are chosen so that each
 * expected value can be worked out by hand, across byte, short, ushort and float pixels.
 */
using System;
using NORVOLOR.Intel.IPP;
using Xunit;

namespace NORVOLOR.Intel.Tests
{
    public unsafe class GeometryTests
    {
        /// <summary>
        /// Each pixel holds 10 times its index, so row r and column c give 40r + 10c.
        /// </summary>
        private static readonly float[] Image4x4 = { 0, 10, 20, 30, 40, 50, 60, 70, 80, 90, 100, 110, 120, 130, 140, 150 };

        /// <summary>
        /// Nearest picks the second pixel of each 2x2 block (50, 70, 130, 150), while linear and
        /// super-sampling average the block: (0 + 10 + 40 + 50) / 4 = 25.
        /// </summary>
        [Theory]
        [InlineData(IppiInterpolationTypes.NearestNeighbor, new float[] { 50, 70, 130, 150 })]
        [InlineData(IppiInterpolationTypes.Linear, new float[] { 25, 45, 105, 125 })]
        [InlineData(IppiInterpolationTypes.SuperSampling, new float[] { 25, 45, 105, 125 })]
        public void HalvingAKnownImage(IppiInterpolationTypes interpolation, float[] expected)
        {
            byte[] src8 = Array.ConvertAll(Image4x4, v => (byte)v), dst8 = new byte[4];
            float[] dst32 = new float[4];
            // The fifth argument, 1, matches the single-channel calls below.
            using (var spec8 = new ResizeSpecHandle_8u(4, 4, 2, 2, 1, interpolation))
            using (var spec32 = new ResizeSpecHandle_32f(4, 4, 2, 2, 1, interpolation))
            fixed (byte* s8 = src8, d8 = dst8)
            fixed (float* s32 = Image4x4, d32 = dst32)
            {
                // Steps are bytes per row: 4 and 2 for bytes, 16 and 8 for floats.
                ImageProcessing.Resize_C1R(s8, 4, d8, 2, spec8);
                ImageProcessing.Resize_C1R(s32, 16, d32, 8, spec32);
            }
            Assert.Equal(expected, dst32);
            // Every expected value is a whole number below 256, so the byte result is the same.
            Assert.Equal(Array.ConvertAll(expected, v => (byte)v), dst8);
        }

        [Fact]
        public void DoublingAndOtherTypesAndChannels()
        {
            float[] gradient = { 0, 10, 20, 30 }, doubled = new float[16];
            // A 4x1 row is scaled up to 8x2.
            using (var spec = new ResizeSpecHandle_32f(4, 1, 8, 2, 1, IppiInterpolationTypes.Linear))
            fixed (float* s = gradient, d = doubled)
                ImageProcessing.Resize_C1R(s, 16, d, 32, spec);
            // Output x maps to source (x + 0.5) / 2 - 0.5: x = 1 gives 0.25, so 2.5, and x = 0
            // gives -0.25, clamped to 0; x = 7 gives 3.25, clamped to 30.
            float[] row = { 0, 2.5f, 7.5f, 12.5f, 17.5f, 22.5f, 27.5f, 30 };
            Assert.Equal(row, doubled[..8]);
            // With only one source row, both output rows are the same.
            Assert.Equal(row, doubled[8..]);

            byte[] c4 = { 10, 20, 30, 40, 30, 40, 50, 60 }, c4out = new byte[4];
            ushort[] u4 = { 1, 2, 3, 4, 5, 6, 7, 8 }, u4out = new ushort[4];
            short[] s1 = { -10, 30 }, s1out = new short[1];
            ushort[] u1 = { 100, 201 }, u1out = new ushort[1];
            // Each spec shrinks two pixels to one, with four or one channels.
            using (var spec8 = new ResizeSpecHandle_8u(2, 1, 1, 1, 4, IppiInterpolationTypes.SuperSampling))
            using (var spec16u4 = new ResizeSpecHandle_16u(2, 1, 1, 1, 4, IppiInterpolationTypes.NearestNeighbor))
            using (var spec16s = new ResizeSpecHandle_16s(2, 1, 1, 1, 1, IppiInterpolationTypes.Linear))
            using (var spec16u = new ResizeSpecHandle_16u(2, 1, 1, 1, 1, IppiInterpolationTypes.SuperSampling))
            fixed (byte* p8 = c4, q8 = c4out) fixed (ushort* pu4 = u4, qu4 = u4out, pu1 = u1, qu1 = u1out) fixed (short* ps = s1, qs = s1out)
            {
                ImageProcessing.Resize_C4R(p8, 8, q8, 4, spec8);
                ImageProcessing.Resize_C4R(pu4, 16, qu4, 8, spec16u4);
                ImageProcessing.Resize_C1R(ps, 4, qs, 2, spec16s);
                ImageProcessing.Resize_C1R(pu1, 4, qu1, 2, spec16u);
            }
            // Super-sampling averages per channel: (10 + 30) / 2 = 20, and so on.
            Assert.Equal(new byte[] { 20, 30, 40, 50 }, c4out);
            // Nearest, going from two pixels to one, picks the second pixel, 5, 6, 7, 8.
            Assert.Equal(new ushort[] { 5, 6, 7, 8 }, u4out);
            // Linear gives (-10 + 30) / 2 = 10; super-sampling gives (100 + 201) / 2 = 150.5,
            // stored as 150.
            Assert.Equal(10, s1out[0]);
            Assert.Equal(150, u1out[0]);
        }

        [Fact]
        public void RemapCopiesMovesAndLeavesOutsidePixels()
        {
            float[] src = { 1, 2, 3, 4, 5, 6, 7, 8, 9 };
            // The x map holds each pixel's column and the y map its row, so these maps copy the
            // image.
            float[] xIdentity = { 0, 1, 2, 0, 1, 2, 0, 1, 2 }, yIdentity = { 0, 0, 0, 1, 1, 1, 2, 2, 2 };
            float[] xShift = { 0.5f, 1.5f, 2.5f, 0.5f, 1.5f, 2.5f, 0.5f, 1.5f, 2.5f };
            float[] copy = new float[9], moved = new float[9];
            Array.Fill(moved, -1);
            short[] src16 = { 1, 2, 3, 4, 5, 6, 7, 8, 9 }, moved16 = new short[9];
            var size = new IppiSize(3, 3);
            var roi = new IppiRect(0, 0, 3, 3);
            fixed (float* s = src, xi = xIdentity, yi = yIdentity, xs = xShift, c = copy, m = moved)
            fixed (short* s16 = src16, m16 = moved16)
            {
                // Cubic interpolation at whole-pixel positions reproduces the source exactly.
                ImageProcessing.Remap_C1R(s, size, 12, roi, xi, 12, yi, 12, c, 12, size, IppiInterpolationTypes.Cubic);
                // Shifting half a pixel right averages neighbours, (1 + 2) / 2 = 1.5; x = 2.5 lies
                // past the last column, so that pixel keeps its -1.
                ImageProcessing.Remap_C1R(s, size, 12, roi, xs, 12, yi, 12, m, 12, size, IppiInterpolationTypes.Linear);
                ImageProcessing.Remap_C1R(s16, size, 6, new IppiRect(1, 0, 2, 3), xs, 12, yi, 12, m16, 6, size, IppiInterpolationTypes.NearestNeighbor);

                float* ps = s, pc = c;
                // An interpolation of 0 is refused with ArgumentException.
                Assert.Throws<ArgumentException>(() => ImageProcessing.Remap_C1R(ps, size, 12, roi, ps, 12, ps, 12, pc, 12, size, 0));
            }
            Assert.Equal(src, copy);
            Assert.Equal(new float[] { 1.5f, 2.5f, -1, 4.5f, 5.5f, -1, 7.5f, 8.5f, -1 }, moved);
            // The source roi starts at column 1; 0.5 lies outside it and 1.5 rounds to column 2.
            Assert.Equal(new short[] { 0, 3, 0, 0, 6, 0, 0, 9, 0 }, moved16);
        }

        [Fact]
        public void WrongSpecsAreRefused()
        {
            byte[] image = new byte[16];
            using (var spec4 = new ResizeSpecHandle_8u(2, 2, 1, 1, 4, IppiInterpolationTypes.Linear))
            fixed (byte* p = image)
            {
                byte* pp = p;
                // A spec built for four channels cannot drive a single-channel call.
                Assert.Throws<ArgumentException>(() => ImageProcessing.Resize_C1R(pp, 2, pp, 1, spec4));
            }
            // A cubic float spec is refused with ArgumentException.
            Assert.Throws<ArgumentException>(() => new ResizeSpecHandle_32f(4, 4, 2, 2, 1, IppiInterpolationTypes.Cubic));
            // Super-sampling cannot scale up from 2x2 to 4x4, and the native call reports
            // SizeError.
            var e = Assert.Throws<IppException>(() => new ResizeSpecHandle_16u(2, 2, 4, 4, 1, IppiInterpolationTypes.SuperSampling));
            Assert.Equal(IppStatus.SizeError, e.IppResult);
        }
    }
}
