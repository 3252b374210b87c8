/*
 * Checks how pixel data moves between depths, channel layouts and positions. This covers depth
 * conversions with their rounding and saturation, copies that pick, insert or drop channels,
 * masked copies and sets, and border replication into a larger image. It also covers channel
 * reordering and mirroring. Steps are given in bytes, so each step is the row width times the item
 * size, and offsets such as p + 1 select the channel a channel-wise copy reads or writes.
 */
using System;
using NORVOLOR.Intel.IPP;
using Xunit;

namespace NORVOLOR.Intel.Tests
{
    public unsafe class PixelLayoutTests
    {
        private static readonly IppiSize Row3 = new IppiSize(3, 1);
        private static readonly IppiSize Pixel = new IppiSize(1, 1);

        [Fact]
        public void ConversionsRoundAndSaturate()
        {
            float[] f = { 2.5f, 70000.4f, -3f };
            byte[] b = new byte[3];
            ushort[] u = new ushort[3];
            short[] s = new short[3];
            float[] back = new float[3];
            fixed (float* pf = f, pback = back) fixed (byte* pb = b) fixed (ushort* pu = u) fixed (short* ps = s)
            {
                // 2.5 rounds away from zero to 3 under Financial, to the even 2 under Near and
                // toward zero to 2 under Zero; 70000.4 clamps to each type's maximum, and -3
                // becomes 0 for the unsigned types.
                ImageProcessing.Convert_C1R(pf, 12, pb, 3, Row3, IppRoundMode.Financial);
                Assert.Equal(new byte[] { 3, 255, 0 }, b);
                ImageProcessing.Convert_C1R(pf, 12, pu, 6, Row3, IppRoundMode.Near);
                Assert.Equal(new ushort[] { 2, 65535, 0 }, u);
                ImageProcessing.Convert_C1R(pf, 12, ps, 6, Row3, IppRoundMode.Zero);
                Assert.Equal(new short[] { 2, 32767, -3 }, s);
                // Widening to float is exact, so back shows the stored integers unchanged.
                ImageProcessing.Convert_C1R(ps, 6, pback, 12, Row3);
                Assert.Equal(new float[] { 2, 32767, -3 }, back);
                ImageProcessing.Convert_C1R(pu, 6, pback, 12, Row3);
                Assert.Equal(new float[] { 2, 65535, 0 }, back);
                // Narrowing ushort to byte clamps 65535 to 255, and widening the byte back leaves
                // it at 255.
                ImageProcessing.Convert_C1R(pu, 6, pb, 3, Row3);
                Assert.Equal(new byte[] { 2, 255, 0 }, b);
                ImageProcessing.Convert_C1R(pb, 3, pu, 6, Row3);
                Assert.Equal(new ushort[] { 2, 255, 0 }, u);
            }

            byte[] c4 = { 1, 2, 3, 255 };
            ushort[] w4 = { 0, 0, 0, 0 };
            ushort[] big = { 1, 256, 1000, 255 };
            fixed (byte* p = c4) fixed (ushort* w = w4, pbig = big)
            {
                // The four-channel conversion treats alpha like any other channel: it is widened,
                // and narrowing clamps 256 and 1000 to 255.
                ImageProcessing.Convert_C4R(p, 4, w, 8, Pixel);
                Assert.Equal(new ushort[] { 1, 2, 3, 255 }, w4);
                ImageProcessing.Convert_C4R(pbig, 8, p, 4, Pixel);
                Assert.Equal(new byte[] { 1, 255, 255, 255 }, c4);
            }
        }

        [Fact]
        public void CopiesMoveTheChannelsTheyName()
        {
            ushort[] rgb = { 1, 2, 3, 4, 5, 6 };
            ushort[] rgba = { 0, 0, 0, 9, 0, 0, 0, 9 };
            ushort[] rgb2 = new ushort[6];
            ushort[] rgba2 = { 0, 0, 0, 7, 0, 0, 0, 7 };
            ushort[] one = new ushort[2];
            fixed (ushort* p3 = rgb, p4 = rgba, q3 = rgb2, q4 = rgba2, p1 = one)
            {
                var roi = new IppiSize(2, 1);
                // Copy_C3AC4R fills the colour channels and keeps the destination alpha of 9;
                // Copy_AC4C3R then drops alpha, giving the original RGB values.
                ImageProcessing.Copy_C3AC4R(p3, 12, p4, 16, roi);
                Assert.Equal(new ushort[] { 1, 2, 3, 9, 4, 5, 6, 9 }, rgba);
                ImageProcessing.Copy_AC4C3R(p4, 16, q3, 12, roi);
                Assert.Equal(rgb, rgb2);
                // AC4 copies leave the destination alpha of 7 in place.
                ImageProcessing.Copy_AC4R(p4, 16, q4, 16, roi);
                Assert.Equal(new ushort[] { 1, 2, 3, 7, 4, 5, 6, 7 }, rgba2);
                // The offsets pick channels: source channel 2 goes into destination channel 3 of
                // each pixel, so the alphas become 3 and 6.
                ImageProcessing.Copy_C4CR(p4 + 2, 16, q4 + 3, 16, roi);
                Assert.Equal(new ushort[] { 1, 2, 3, 3, 4, 5, 6, 6 }, rgba2);
                // A copy one item wide and two rows high, with an 8-byte source step, reads items
                // 0 and 4.
                ImageProcessing.Copy_C1R(p4, 8, p1, 2, new IppiSize(1, 2));
                Assert.Equal(new ushort[] { 1, 4 }, one);
            }

            byte[] gray = { 10, 20 };
            byte[] bgra = { 1, 2, 3, 4, 5, 6, 7, 8 };
            byte[] bgra2 = new byte[8];
            fixed (byte* g = gray, p = bgra, q = bgra2)
            {
                // p + 1 sends each gray value to channel 1 of a four-channel pixel, at bgra[1] and
                // bgra[5].
                ImageProcessing.Copy_C1C4R(g, 2, p + 1, 8, new IppiSize(2, 1));
                Assert.Equal(new byte[] { 1, 10, 3, 4, 5, 20, 7, 8 }, bgra);
                // bgra2 starts at zero, so its alpha positions stay 0 after the AC4 copy.
                ImageProcessing.Copy_AC4R(p, 8, q, 8, new IppiSize(2, 1));
                Assert.Equal(new byte[] { 1, 10, 3, 0, 5, 20, 7, 0 }, bgra2);
                // Copying channel 3 fills in the alphas, after which the full four-channel copy
                // back reproduces bgra.
                ImageProcessing.Copy_C4CR(p + 3, 8, q + 3, 8, new IppiSize(2, 1));
                ImageProcessing.Copy_C4R(q, 8, p, 8, new IppiSize(2, 1));
                Assert.Equal(new byte[] { 1, 10, 3, 4, 5, 20, 7, 8 }, bgra);
                ImageProcessing.Copy_C1R(g, 1, q, 1, new IppiSize(1, 2));
                Assert.Equal(new byte[] { 10, 20 }, bgra2[..2]);
                // With a 4-byte step and a width of 3, items 3 and 7 lie outside the ROI and keep
                // 4 and 8.
                ImageProcessing.Set_C1R(9, q, 4, new IppiSize(3, 2));
                Assert.Equal(new byte[] { 9, 9, 9, 4, 9, 9, 9, 8 }, bgra2);
            }

            float[] c3 = { 1, 2, 3, 4, 5, 6 };
            float[] c3b = new float[6];
            short[] s = { -1, -2 }, s2 = new short[2];
            fixed (float* p = c3, q = c3b) fixed (short* ps = s, qs = s2)
            {
                // Only channel 1 of the two 3-float pixels is copied, landing in items 1 and 4.
                ImageProcessing.Copy_C3CR(p + 1, 24, q + 1, 24, new IppiSize(2, 1));
                Assert.Equal(new float[] { 0, 2, 0, 0, 5, 0 }, c3b);
                // A 12-byte step is three floats, so the one-wide, two-row copy touches items 0
                // and 3.
                ImageProcessing.Copy_C1R(p, 12, q, 12, new IppiSize(1, 2));
                Assert.Equal(new float[] { 1, 2, 0, 4, 5, 0 }, c3b);
                ImageProcessing.Copy_C1R(ps, 4, qs, 4, new IppiSize(2, 1));
                Assert.Equal(s, s2);
            }
        }

        [Fact]
        public void MaskedCopySetAndReplicatedBorder()
        {
            // Any non-zero mask byte, whether 1 or 255, selects a pixel; the zero skips it, so
            // each destination keeps its initial 0 there.
            byte[] mask = { 1, 0, 255 };
            byte[] b = { 1, 2, 3 }, bd = new byte[3];
            ushort[] u = { 1, 2, 3 }, ud = new ushort[3];
            short[] s = { 1, 2, 3 }, sd = new short[3];
            int[] i = { 1, 2, 3 }, id = new int[3];
            float[] f = { 1, 2, 3 }, fd = new float[3];
            fixed (byte* m = mask, pb = b, qb = bd) fixed (ushort* pu = u, qu = ud) fixed (short* ps = s, qs = sd)
            fixed (int* pi = i, qi = id) fixed (float* pf = f, qf = fd)
            {
                ImageProcessing.Copy_C1MR(pb, 3, qb, 3, Row3, m, 3);
                ImageProcessing.Copy_C1MR(pu, 6, qu, 6, Row3, m, 3);
                ImageProcessing.Copy_C1MR(ps, 6, qs, 6, Row3, m, 3);
                ImageProcessing.Copy_C1MR(pi, 12, qi, 12, Row3, m, 3);
                ImageProcessing.Copy_C1MR(pf, 12, qf, 12, Row3, m, 3);
                // Set_C1MR writes -1 into f itself at the selected positions 0 and 2.
                ImageProcessing.Set_C1MR(-1, pf, 12, Row3, m, 3);
            }
            Assert.Equal(new byte[] { 1, 0, 3 }, bd);
            Assert.Equal(new ushort[] { 1, 0, 3 }, ud);
            Assert.Equal(new short[] { 1, 0, 3 }, sd);
            Assert.Equal(new[] { 1, 0, 3 }, id);
            Assert.Equal(new float[] { 1, 0, 3 }, fd);
            Assert.Equal(new float[] { -1, 2, -1 }, f);

            // A 2x2 source at (left 1, top 1) of a 4x3 destination.
            float[] src = { 1, 2, 3, 4 };
            float[] dst = new float[12];
            // The top border repeats the first source row and the left and right columns repeat
            // the edge pixels; no bottom border remains because 1 plus 2 rows fill the height of
            // 3.
            float[] expected = { 1, 1, 2, 2, 1, 1, 2, 2, 3, 3, 4, 4 };
            byte[] b2 = { 1, 2, 3, 4 }, bdst = new byte[12];
            ushort[] u2 = { 1, 2, 3, 4 }, udst = new ushort[12];
            short[] s2 = { 1, 2, 3, 4 }, sdst = new short[12];
            float[] inPlace = { 0, 0, 0, 0, 0, 1, 2, 0, 0, 3, 4, 0 };
            var small = new IppiSize(2, 2);
            var large = new IppiSize(4, 3);
            fixed (float* ps = src, pd = dst, pin = inPlace) fixed (byte* pb = b2, qb = bdst)
            fixed (ushort* pu = u2, qu = udst) fixed (short* pss = s2, qs = sdst)
            {
                ImageProcessing.CopyReplicateBorder_C1R(ps, 8, small, pd, 16, large, 1, 1);
                ImageProcessing.CopyReplicateBorder_C1R(pb, 2, small, qb, 4, large, 1, 1);
                ImageProcessing.CopyReplicateBorder_C1R(pu, 4, small, qu, 8, large, 1, 1);
                ImageProcessing.CopyReplicateBorder_C1R(pss, 4, small, qs, 8, large, 1, 1);
                // In place, the source is the 2x2 already sitting at row 1, column 1 (offset 5
                // with 4-float rows), and only the border around it is written.
                ImageProcessing.CopyReplicateBorder_C1IR(pin + 5, 16, small, large, 1, 1);
            }
            Assert.Equal(expected, dst);
            Assert.Equal(expected, inPlace);
            Assert.Equal(Array.ConvertAll(expected, v => (byte)v), bdst);
            Assert.Equal(Array.ConvertAll(expected, v => (ushort)v), udst);
            Assert.Equal(Array.ConvertAll(expected, v => (short)v), sdst);
        }

        [Fact]
        public void ChannelSwapsAndMirror()
        {
            byte[] bgra = { 1, 2, 3, 4 }, rgba = { 0, 0, 0, 9 };
            byte[] bgr = { 1, 2, 3 }, out4 = new byte[4];
            int[] reverse = { 2, 1, 0, 3 };
            int[] withValue = { 2, 1, 0, 3 };
            fixed (byte* p = bgra, q = rgba, p3 = bgr, q4 = out4) fixed (int* order = reverse, order4 = withValue)
            {
                // Output channel k takes source channel order[k], giving 3, 2, 1, and rgba keeps
                // its alpha of 9.
                ImageProcessing.SwapChannels_AC4R(p, 4, q, 4, Pixel, order);
                Assert.Equal(new byte[] { 3, 2, 1, 9 }, rgba);
                // The source has only three channels, so the fourth output channel receives the
                // value 200.
                ImageProcessing.SwapChannels_C3C4R(p3, 3, q4, 4, Pixel, order4, 200);
                Assert.Equal(new byte[] { 3, 2, 1, 200 }, out4);
                // Setting order[3] to 0 makes the in-place swap copy channel 0, which holds 1,
                // into alpha.
                order[3] = 0;
                ImageProcessing.SwapChannels_C4IR(p, 4, Pixel, order);
                Assert.Equal(new byte[] { 3, 2, 1, 1 }, bgra);
            }

            float[] image = { 1, 2, 3, 4, 5, 6 };
            float[] mirrored = new float[6];
            var roi = new IppiSize(3, 2);
            fixed (float* p = image, q = mirrored)
            {
                // Horizontal swaps the two rows, Vertical reverses each row, and Both, applied in
                // place, does both.
                ImageProcessing.Mirror_C1R(p, 12, q, 12, roi, IppiAxis.Horizontal);
                Assert.Equal(new float[] { 4, 5, 6, 1, 2, 3 }, mirrored);
                ImageProcessing.Mirror_C1R(p, 12, q, 12, roi, IppiAxis.Vertical);
                Assert.Equal(new float[] { 3, 2, 1, 6, 5, 4 }, mirrored);
                ImageProcessing.Mirror_C1IR(p, 12, roi, IppiAxis.Both);
                Assert.Equal(new float[] { 6, 5, 4, 3, 2, 1 }, image);

                // Copied to ordinary locals so the lambdas below can capture them.
                float* pi = p, pq = q;
                // The in-place call with a diagonal axis fails with ArgumentException, while the
                // out-of-place call reports the status MirrorFlipError.
                Assert.Throws<ArgumentException>(() => ImageProcessing.Mirror_C1IR(pi, 12, roi, IppiAxis.Rotated45Deg));
                var e = Assert.Throws<IppException>(() => ImageProcessing.Mirror_C1R(pi, 12, pq, 12, roi, IppiAxis.Rotated135Deg));
                Assert.Equal(IppStatus.MirrorFlipError, e.IppResult);
            }
        }
    }
}
