/*
 * Checks histograms with uniform and explicit levels over four pixel types and four channels,
 * look-up tables with nearest, linear and cubic interpolation, and palettes indexed by low bits.
 * Each spec handle holds the ROI, levels and channel layout and is disposed by its using block
 * after use. A bin covers [level k, level k + 1), so a value on the last level is not counted or
 * not mapped; most expected values below follow from that rule.
 */
using System;
using NORVOLOR.Intel.IPP;
using Xunit;

namespace NORVOLOR.Intel.Tests
{
    public unsafe class HistogramTests
    {
        [Fact]
        public void HistogramsCountAKnownImage()
        {
            byte[] image8 = { 0, 63, 64, 255 };
            uint[] hist = new uint[4];
            float[] levels = new float[5];
            // A 4x1 ROI with 5 uniform levels from 0 to 256 gives four bins 64 wide.
            using (var spec = new HistogramSpecHandle_8u(4, 1, 5, 0, 256))
            fixed (byte* p = image8) fixed (uint* h = hist) fixed (float* l = levels)
                ImageProcessing.Histogram_C1R(p, 4, h, l, spec);
            Assert.Equal(new float[] { 0, 64, 128, 192, 256 }, levels);
            // 0 and 63 fall in the first bin, 64 in the second and 255 in the last.
            Assert.Equal(new uint[] { 2, 1, 0, 1 }, hist);

            // Explicit levels; a value on the last level is not counted.
            short[] image16s = { -50, 0, 99, 100 };
            ushort[] image16u = { 5, 10, 999, 1000 };
            float[] image32f = { 0.25f, 0.5f, 0.75f, 1 };
            float[] levels16s = { -100, 0, 100 }, levels16u = { 0, 10, 1000 }, levels32f = { 0, 0.5f, 1 };
            uint[] h16s = new uint[2], h16u = new uint[2], h32f = new uint[2], h8 = new uint[2];
            fixed (short* p16s = image16s) fixed (ushort* p16u = image16u) fixed (float* p32f = image32f) fixed (byte* p8 = image8)
            fixed (float* l16s = levels16s, l16u = levels16u, l32f = levels32f)
            fixed (uint* q16s = h16s, q16u = h16u, q32f = h32f, q8 = h8)
            {
                // The levels for bytes are built on the stack: 0, 64, 255.
                float* l8 = stackalloc float[] { 0, 64, 255 };
                using (var s16s = new HistogramSpecHandle_16s(4, 1, 3, l16s))
                using (var s16u = new HistogramSpecHandle_16u(4, 1, 3, l16u))
                using (var s32f = new HistogramSpecHandle_32f(4, 1, 3, l32f))
                using (var s8 = new HistogramSpecHandle_8u(4, 1, 3, l8))
                {
                    ImageProcessing.Histogram_C1R(p16s, 8, q16s, s16s);
                    ImageProcessing.Histogram_C1R(p16u, 8, q16u, s16u);
                    ImageProcessing.Histogram_C1R(p32f, 16, q32f, s32f);
                    ImageProcessing.Histogram_C1R(p8, 4, q8, s8);
                }
            }
            // -50 lies in [-100, 0); 0 and 99 lie in [0, 100); 100 sits on the last level. The
            // ushort and float cases split the same way.
            Assert.Equal(new uint[] { 1, 2 }, h16s);
            Assert.Equal(new uint[] { 1, 2 }, h16u);
            Assert.Equal(new uint[] { 1, 2 }, h32f);
            // 0 and 63 fall below 64, 64 falls below 255, and 255 is on the last level.
            Assert.Equal(new uint[] { 2, 1 }, h8);

            // Four channels, each with its own levels.
            byte[] rgba = { 10, 100, 200, 255, 20, 110, 50, 0 };
            uint[] c0 = new uint[2], c1 = new uint[2], c2 = new uint[2], c3 = new uint[2];
            float[] k0 = new float[3], k1 = new float[3], k2 = new float[3], k3 = new float[3];
            // One level count, lower bound and upper bound per channel; channel 0 spans 0 to 32,
            // so its levels are 0, 16, 32.
            using (var spec4 = new HistogramSpecHandle_8u(2, 1, new[] { 3, 3, 3, 3 }, new float[] { 0, 0, 0, 0 }, new float[] { 32, 256, 256, 256 }))
            fixed (byte* p = rgba) fixed (uint* h0 = c0, h1 = c1, h2 = c2, h3 = c3) fixed (float* l0 = k0, l1 = k1, l2 = k2, l3 = k3)
                ImageProcessing.Histogram_C4R(p, 8, new[] { h0, h1, h2, h3 }, new[] { l0, l1, l2, l3 }, spec4);
            Assert.Equal(new float[] { 0, 16, 32 }, k0);
            // Channel 0 holds 10 and 20, one in each half of [0, 32).
            Assert.Equal(new uint[] { 1, 1 }, c0);
            // Channel 1 holds 100 and 110, both below 128.
            Assert.Equal(new uint[] { 2, 0 }, c1);
            Assert.Equal(new uint[] { 1, 1 }, c2);
            Assert.Equal(new uint[] { 1, 1 }, c3);
        }

        [Fact]
        public void WrongSpecsAndTooFewLevelsAreRefused()
        {
            byte[] image = new byte[4];
            uint[] hist = new uint[4];
            float[] levels = { 0, 1, 2 };
            fixed (byte* p = image) fixed (uint* h = hist) fixed (float* l = levels)
            {
                byte* pp = p; uint* ph = h; float* pl = l;
                using (var uniform = new HistogramSpecHandle_8u(4, 1, 3, 0, 256))
                using (var explicitLevels = new HistogramSpecHandle_8u(4, 1, 3, pl))
                using (var four = new HistogramSpecHandle_8u(1, 1, new[] { 2, 2, 2, 2 }, new float[4], new float[] { 1, 1, 1, 1 }))
                {
                    // Each call pairs a spec with an overload it was not built for: the uniform
                    // spec without the levels output, the explicit levels with it, and a
                    // four-channel spec with C1R.
                    Assert.Throws<ArgumentException>(() => ImageProcessing.Histogram_C1R(pp, 4, ph, uniform));
                    Assert.Throws<ArgumentException>(() => ImageProcessing.Histogram_C1R(pp, 4, ph, pl, explicitLevels));
                    Assert.Throws<ArgumentException>(() => ImageProcessing.Histogram_C1R(pp, 4, ph, pl, four));
                }
            }
            // One level bounds no bin, and the native call reports HistoNofLevelsError.
            var e = Assert.Throws<IppException>(() => new HistogramSpecHandle_32f(4, 1, 1, 0, 1));
            Assert.Equal(IppStatus.HistoNofLevelsError, e.IppResult);
        }

        [Fact]
        public void LookUpTablesMapKnownImages()
        {
            int[] levels = { 0, 128, 255 }, values = { 0, 200, 255 };
            byte[] nearest = { 0, 64, 128, 200, 255 }, linear = (byte[])nearest.Clone();
            var row5 = new IppiSize(5, 1);
            fixed (int* l = levels, v = values)
            fixed (byte* pn = nearest, pl = linear)
            {
                // In place over a 5x1 row with three levels; nearest takes the value at the start
                // of the interval, so 64 maps to 0 and 200 maps to 200.
                using (var spec = new LUTSpecHandle_8u(row5, v, l, 3, 1, IppiInterpolationTypes.NearestNeighbor))
                    ImageProcessing.LUT_C1IR(pn, 5, spec);
                using (var spec = new LUTSpecHandle_8u(row5, v, l, 3, 1, IppiInterpolationTypes.Linear))
                    ImageProcessing.LUT_C1IR(pl, 5, spec);
            }
            // The last level lies outside [level[k], level[k + 1]), so 255 stays as it is.
            Assert.Equal(new byte[] { 0, 0, 200, 200, 255 }, nearest);
            // Linear: 64 gives 200 * 64 / 128 = 100, and 200 gives 200 + 55 * 72 / 127 = 231.2,
            // stored as 231.
            Assert.Equal(new byte[] { 0, 100, 200, 231, 255 }, linear);

            float[] flevels = { 0, 1 }, fvalues = { 0, 10 }, image32 = { 0.25f, 2 };
            int[] cubicLevels = { 0, 10, 20, 30 }, cubicValues = { 0, 1000, 8000, 27000 };
            short[] image16s = { 15, 5, -1 };
            ushort[] image16u = { 15, 25, 30 };
            fixed (float* fl = flevels, fv = fvalues, p32 = image32)
            fixed (int* cl = cubicLevels, cv = cubicValues)
            fixed (short* p16s = image16s) fixed (ushort* p16u = image16u)
            {
                using (var spec = new LUTSpecHandle_32f(new IppiSize(2, 1), fv, fl, 2, 1, IppiInterpolationTypes.Linear))
                    ImageProcessing.LUT_C1IR(p32, 8, spec);
                using (var spec = new LUTSpecHandle_16s(new IppiSize(3, 1), cv, cl, 4, 1, IppiInterpolationTypes.Cubic))
                    ImageProcessing.LUT_C1IR(p16s, 6, spec);
                using (var spec = new LUTSpecHandle_16u(new IppiSize(3, 1), cv, cl, 4, 1, IppiInterpolationTypes.NearestNeighbor))
                    ImageProcessing.LUT_C1IR(p16u, 6, spec);

                int* pl = cl, pv = cv;
                // A single level gives no interval, and the native call reports LUTNofLevelsError.
                var e = Assert.Throws<IppException>(() => new LUTSpecHandle_16u(new IppiSize(3, 1), pv, pl, 1, 1, IppiInterpolationTypes.Linear));
                Assert.Equal(IppStatus.LUTNofLevelsError, e.IppResult);
            }
            Assert.Equal(new[] { 2.5f, 2f }, image32);
            // The cubic through (x, x^3): 15 maps to 3375, 5 to 125; -1 lies outside the levels.
            Assert.Equal(new short[] { 3375, 125, -1 }, image16s);
            // 15 lies in [10, 20) and takes 1000, 25 takes 8000, and 30 sits on the last level, so
            // it is unchanged.
            Assert.Equal(new ushort[] { 1000, 8000, 30 }, image16u);
        }

        [Fact]
        public void PalettesLookUpTheLowBits()
        {
            uint[] table32 = { 100, 101, 102, 103 };
            ushort[] table16 = { 7, 8, 9, 10 };
            byte[] src8 = { 1, 6 }, rgba = { 0, 1, 2, 77, 3, 3, 3, 88 }, rgbaOut = { 0, 0, 0, 5, 0, 0, 0, 6 };
            // 0xFFFF keeps only its two low bits, giving index 3.
            ushort[] src16 = { 2, 0xFFFF }, out16 = new ushort[2];
            uint[] out32 = new uint[2], out16to32 = new uint[2];
            byte[] red = { 10, 11, 12, 13 }, green = { 20, 21, 22, 23 }, blue = { 30, 31, 32, 33 };
            fixed (uint* t32 = table32, d32 = out32, d1632 = out16to32) fixed (ushort* t16 = table16, s16 = src16, d16 = out16)
            fixed (byte* s8 = src8, s4 = rgba, d4 = rgbaOut, r = red, g = green, b = blue)
            {
                var row2 = new IppiSize(2, 1);
                // With 2 bits the index is the value's low two bits: 1 gives 101, and 6 (binary
                // 110) gives 2, so 102.
                ImageProcessing.LUTPalette_C1R(s8, 2, d32, 8, row2, t32, 2);
                ImageProcessing.LUTPalette_C1R(s16, 4, d16, 4, row2, t16, 2);
                // The same ushort source through the uint table: 2 gives 102 and 0xFFFF gives 103.
                ImageProcessing.LUTPalette_C1R(s16, 4, d1632, 8, row2, t32, 2);
                // One table per colour channel, held as a stack array of pointers.
                byte** tables = stackalloc byte*[] { r, g, b };
                ImageProcessing.LUTPalette_AC4R(s4, 8, d4, 8, row2, tables, 2);
            }
            Assert.Equal(new uint[] { 101, 102 }, out32);
            Assert.Equal(new ushort[] { 9, 10 }, out16);
            Assert.Equal(new uint[] { 102, 103 }, out16to32);
            // Pixel (0, 1, 2) becomes 10, 21, 32 and (3, 3, 3) becomes 13, 23, 33, while each
            // destination's fourth byte keeps 5 and 6 rather than 77 and 88.
            Assert.Equal(new byte[] { 10, 21, 32, 5, 13, 23, 33, 6 }, rgbaOut);
        }
    }
}
