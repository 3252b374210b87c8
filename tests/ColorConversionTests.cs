/*
 * Checks each 16-bit four-channel colour conversion against its inverse: the forward result must
 * match known values and the round trip must return within one unit, with the fourth channel left
 * alone. The helper pushes one pixel through a delegate pair and returns the forward buffer for
 * the value checks. 8-bit HLS and float BGR-to-Lab are checked inline on short rows. A final test
 * expects a zero-height ROI to raise an IppException with the size status.
 */
using System;
using NORVOLOR.Intel.IPP;
using Xunit;

namespace NORVOLOR.Intel.Tests
{
    public unsafe class ColorConversionTests
    {
        /// <summary>
        /// Matches the 16-bit AC4R signature, so each conversion overload can be bound by method
        /// group and passed to the helper; steps are in bytes.
        /// </summary>
        private unsafe delegate void Convert16u(ushort* pSrc, int srcStep, ushort* pDst, int dstStep, IppiSize roiSize);

        /// <summary>
        /// Converts one RGBA pixel there and back; the alpha channel of each destination stays as it
        /// was and the colour comes back within one unit. Returns the forward result.
        /// </summary>
        private static ushort[] ThereAndBack(Convert16u forward, Convert16u inverse, params ushort[] rgb)
        {
            // The fourth element of each buffer gets its own marker (11, 22, 33), so the checks
            // below can tell that each destination kept its own value instead of taking the
            // source's.
            ushort[] src = { rgb[0], rgb[1], rgb[2], 11 }, there = { 0, 0, 0, 22 }, back = { 0, 0, 0, 33 };
            fixed (ushort* s = src, t = there, b = back)
            {
                // A step of 8 is one row of four ushorts at two bytes each.
                forward(s, 8, t, 8, new IppiSize(1, 1));
                inverse(t, 8, b, 8, new IppiSize(1, 1));
            }
            Assert.Equal(22, there[3]);
            Assert.Equal(33, back[3]);
            // Each colour channel may differ by one unit because both directions round to
            // integers.
            for (int c = 0; c < 3; c++)
                Assert.InRange(back[c], rgb[c] - 1, rgb[c] + 1);
            // Returns all four elements; callers slice [..3] to leave out the fourth channel.
            return there;
        }

        [Fact]
        public void EachPairGivesKnownValuesAndRoundTrips()
        {
            // The method group picks the ushort overload that fits the delegate.
            Convert16u toHls = ColorConversion.RGBToHLS_AC4R, fromHls = ColorConversion.HLSToRGB_AC4R;
            Convert16u toHsv = ColorConversion.RGBToHSV_AC4R, fromHsv = ColorConversion.HSVToRGB_AC4R;
            Convert16u toXyz = ColorConversion.RGBToXYZ_AC4R, fromXyz = ColorConversion.XYZToRGB_AC4R;
            Convert16u toLuv = ColorConversion.RGBToLUV_AC4R, fromLuv = ColorConversion.LUVToRGB_AC4R;
            Convert16u toYcc = ColorConversion.RGBToYCC_AC4R, fromYcc = ColorConversion.YCCToRGB_AC4R;

            // Red: hue 0, lightness and saturation half and full.
            Assert.Equal(new ushort[] { 0, 32768, 65535 }, ThereAndBack(toHls, fromHls, 65535, 0, 0)[..3]);
            // White has full lightness and no saturation, and its hue comes out as 0.
            Assert.Equal(new ushort[] { 0, 65535, 0 }, ThereAndBack(toHls, fromHls, 65535, 65535, 65535)[..3]);
            // Green with 13107 (a fifth of 65535) in red and blue: hue is a third of a turn, 65535
            // / 3 = 21845, and lightness is (65535 + 13107) / 2 = 39321.
            Assert.Equal(new ushort[] { 21845, 39321, 65535 }, ThereAndBack(toHls, fromHls, 13107, 65535, 13107)[..3]);
            // An arbitrary colour that only has to survive the round trip.
            ThereAndBack(toHls, fromHls, 10000, 40000, 20000);

            Assert.Equal(new ushort[] { 0, 65535, 65535 }, ThereAndBack(toHsv, fromHsv, 65535, 0, 0)[..3]);
            // A grey has no hue or saturation, and its value is its largest channel, 32768.
            Assert.Equal(new ushort[] { 0, 0, 32768 }, ThereAndBack(toHsv, fromHsv, 32768, 32768, 32768)[..3]);
            // Blue sits two thirds of the way round: 2 * 65535 / 3 = 43690.
            Assert.Equal(new ushort[] { 43690, 65535, 65535 }, ThereAndBack(toHsv, fromHsv, 0, 0, 65535)[..3]);
            ThereAndBack(toHsv, fromHsv, 10000, 40000, 20000);

            Assert.Equal(new ushort[] { 27030, 13937, 1267 }, ThereAndBack(toXyz, fromXyz, 65535, 0, 0)[..3]);
            // Black maps to zero in every XYZ channel.
            Assert.Equal(new ushort[] { 0, 0, 0 }, ThereAndBack(toXyz, fromXyz, 0, 0, 0)[..3]);
            ThereAndBack(toXyz, fromXyz, 10000, 40000, 20000);

            // LUV: black and white lie on the neutral axis, u and v at their zero points.
            Assert.Equal(new ushort[] { 0, 24807, 35019 }, ThereAndBack(toLuv, fromLuv, 0, 0, 0)[..3]);
            // White's u and v are checked within a range rather than exactly.
            ushort[] luvWhite = ThereAndBack(toLuv, fromLuv, 65535, 65535, 65535);
            Assert.Equal(65535, luvWhite[0]);
            Assert.InRange(luvWhite[1], 24800, 24814);
            Assert.InRange(luvWhite[2], 35012, 35026);
            ThereAndBack(toLuv, fromLuv, 10000, 40000, 20000);

            Assert.Equal(new ushort[] { 46744, 40092, 35209 }, ThereAndBack(toYcc, fromYcc, 65535, 65535, 65535)[..3]);
            ThereAndBack(toYcc, fromYcc, 30000, 20000, 10000);

            // 8-bit HLS: red and a grey.
            byte[] rgb8 = { 255, 0, 0, 1, 128, 128, 128, 2 }, hls8 = new byte[8], back8 = new byte[8];
            // Step 8 is two four-byte pixels; the fourth bytes of the source (1 and 2) do not
            // reach hls8, which keeps its zeros.
            fixed (byte* s = rgb8, h = hls8, b = back8)
            {
                ColorConversion.RGBToHLS_AC4R(s, 8, h, 8, new IppiSize(2, 1));
                ColorConversion.HLSToRGB_AC4R(h, 8, b, 8, new IppiSize(2, 1));
            }
            Assert.Equal(new byte[] { 0, 128, 255, 0, 0, 128, 0, 0 }, hls8);
            // Both arrays are widened to double so the round trip can be compared within one unit.
            Assert.Equal(new double[] { 255, 0, 0, 0, 128, 128, 128, 0 }, Array.ConvertAll(back8, v => (double)v), new Tolerance(1));

            // Lab from BGR: white, pure red, black; and back.
            float[] bgr = { 1, 1, 1, 0, 0, 1, 0, 0, 0 }, lab = new float[9], bgrBack = new float[9];
            // Step 36 is three float pixels of three channels at four bytes each; channel order is
            // B, G, R, so { 0, 0, 1 } is pure red.
            fixed (float* s = bgr, l = lab, b = bgrBack)
            {
                ColorConversion.BGRToLab_C3R(s, 36, l, 36, new IppiSize(3, 1));
                ColorConversion.LabToBGR_C3R(l, 36, b, 36, new IppiSize(3, 1));
            }
            // White gives L = 100 and a = b = 0, black gives all zeros.
            Assert.Equal(new float[] { 100, 0, 0, 53.24f, 80.09f, 67.20f, 0, 0, 0 }, lab, new Tolerance(0.01));
            Assert.Equal(bgr, bgrBack, new Tolerance(1e-4));
        }

        [Fact]
        public void ZeroHeightRoiIsSizeError()
        {
            ushort[] pixel = new ushort[4];
            fixed (ushort* p = pixel)
            {
                // A fixed local cannot be used inside a lambda, so the pointer is copied to an
                // ordinary local first.
                ushort* pp = p;
                // Source and destination share the buffer; with zero height no pixel is touched
                // before the status is checked.
                var e = Assert.Throws<IppException>(() => ColorConversion.RGBToYCC_AC4R(pp, 8, pp, 8, new IppiSize(1, 0)));
                Assert.Equal(IppStatus.SizeError, e.IppResult);
            }
        }
    }
}
