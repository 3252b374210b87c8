/*
 * Checks binary morphology and distance transforms on 5x5 byte images with a row step of 5 bytes,
 * where set pixels hold 255. Dilation, erosion and opening are compared with hand-drawn results.
 * Chamfer and true distance transforms are compared at a few pixels, measured from a single zero
 * pixel in the middle. Rejected border types and masks are checked to raise IppException.
 */
using System;
using NORVOLOR.Intel.IPP;
using Xunit;

namespace NORVOLOR.Intel.Tests
{
    public unsafe class MorphologyTests
    {
        private static readonly IppiSize Roi = new IppiSize(5, 5);
        private static readonly IppiSize Mask3x3 = new IppiSize(3, 3);
        private static readonly byte[] Ones = { 1, 1, 1, 1, 1, 1, 1, 1, 1 };
        private static readonly byte[] Cross = { 0, 1, 0, 1, 1, 1, 0, 1, 0 };

        /// <summary>
        /// Builds a 25-pixel image with the given indices set to 255 and all others left at 0.
        /// </summary>
        private static byte[] Pixels(params int[] indices)
        {
            byte[] image = new byte[25];
            foreach (int i in indices)
                image[i] = 255;
            return image;
        }

        /// <summary>
        /// The 3x3 block covering rows 1 to 3 and columns 1 to 3, centred on index 12.
        /// </summary>
        private static readonly byte[] Block = Pixels(6, 7, 8, 11, 12, 13, 16, 17, 18);

        [Fact]
        public void DilateErodeAndOpen()
        {
            byte[] pixel = Pixels(12), dilated = new byte[25], crossed = new byte[25], eroded = new byte[25];
            fixed (byte* p = pixel, d = dilated, c = crossed, e = eroded, ones = Ones, cross = Cross)
            {
                // Dilating the centre pixel with the full mask gives Block, and with the cross
                // mask gives the centre plus its four edge neighbours; eroding Block with the full
                // mask shrinks it back to the centre.
                ImageProcessing.DilateBorder(p, 5, d, 5, Roi, ones, Mask3x3, IppiBorderType.Replicated, 0);
                ImageProcessing.DilateBorder(p, 5, c, 5, Roi, cross, Mask3x3, IppiBorderType.Const, 0);
                ImageProcessing.ErodeBorder(d, 5, e, 5, Roi, ones, Mask3x3, IppiBorderType.Replicated, 0);
            }
            Assert.Equal(Block, dilated);
            Assert.Equal(Pixels(7, 11, 12, 13, 17), crossed);
            Assert.Equal(pixel, eroded);

            // Opening removes an isolated pixel and keeps a 3x3 block.
            byte[] image = (byte[])Block.Clone(), opened = new byte[25];
            // Corner pixel 0 has zero neighbours at 1, 5 and 6, so erosion removes it even with a
            // replicated border, and the dilation that follows cannot bring it back.
            image[0] = 255;
            // The spec handle bundles the ROI, mask and border type, and is disposed once the
            // opening call returns.
            using (var spec = new MorphologySpecHandle_8u(Roi, Mask3x3, Ones, IppiBorderType.Replicated, 0))
            fixed (byte* s = image, o = opened)
                ImageProcessing.MorphOpenBorder_C1R(s, 5, o, 5, spec);
            Assert.Equal(Block, opened);
        }

        [Fact]
        public void DistanceTransformsToOneZeroPixel()
        {
            byte[] image = new byte[25];
            Array.Fill(image, (byte)1);
            image[12] = 0;
            float[] chamfer = new float[25], exact = new float[25];
            // Chamfer weights: 1 for a straight step and 1.41 for a diagonal step.
            float[] metrics = { 1, 1.41f };
            fixed (byte* s = image) fixed (float* c = chamfer, e = exact, m = metrics)
            {
                // The destination step of 20 bytes is one row of 5 floats.
                ImageProcessing.DistanceTransform_3x3(s, 5, c, 20, Roi, m);
                int size;
                // The true transform needs a scratch buffer of the size reported here, allocated
                // before the call and freed after it.
                ComputerVision.TrueDistanceTransformGetBufferSize_8u32f_C1R(Roi, &size);
                byte* buffer = SignalProcessing.MallocByte(size);
                ComputerVision.TrueDistanceTransform_C1R(s, 5, e, 20, Roi, buffer);
                SignalProcessing.Free(buffer);
            }
            // Measured from the zero at row 2, column 2: index 10 is two straight steps (2), index
            // 0 two diagonals (2.82) and index 5 one diagonal plus one straight (2.41); the exact
            // transform gives the Euclidean square roots of 8 and 5 instead.
            Assert.Equal(new[] { 0f, 1f, 2f, 2.82f, 2.41f }, new[] { chamfer[12], chamfer[13], chamfer[10], chamfer[0], chamfer[5] }, new Tolerance(1e-5));
            Assert.Equal(new[] { 0, 1, 2, Math.Sqrt(8), Math.Sqrt(5) }, new double[] { exact[12], exact[13], exact[10], exact[0], exact[5] }, new Tolerance(1e-5));
        }

        [Fact]
        public void RefusedBorderAndMaskThrow()
        {
            byte[] image = new byte[25];
            fixed (byte* p = image, ones = Ones)
            {
                // C# does not let a lambda capture fixed locals, so the pointers are first copied
                // to ordinary locals.
                byte* pp = p, mask = ones;
                var e = Assert.Throws<IppException>(() => ImageProcessing.ErodeBorder(pp, 5, pp, 5, Roi, mask, Mask3x3, IppiBorderType.Mirror, 0));
                Assert.Equal(IppStatus.BorderError, e.IppResult);
            }
            // A mask without neighbours fails the spec's init, which releases the spec and buffer once.
            Assert.Throws<IppException>(() => new MorphologySpecHandle_8u(Roi, Mask3x3, new byte[9], IppiBorderType.Replicated, 0));
            // Collecting and waiting for finalizers makes any finalizer work from the failed
            // construction run within this test.
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
    }
}
