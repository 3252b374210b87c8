/*
 * Checks one- and two-dimensional Fourier transforms against hand-worked bins and against each
 * other, plus round trips, normalised cross-correlation and refused arguments. Each spec handle is
 * built in a using block, so it is disposed after its calls. The helper dispatches to the DFT or
 * FFT call according to the handle's runtime type, so one call site compares both. The last test
 * separates flags the wrapper refuses with ArgumentException from values it passes on, which come
 * back as native statuses.
 */
using System;
using System.Linq;
using NORVOLOR.Intel.IPP;
using Xunit;

namespace NORVOLOR.Intel.Tests
{
    public unsafe class FourierTests
    {
        /// <summary>
        /// Any handle that is not a DFT handle is cast to the FFT handle, so a handle of a third
        /// type would throw InvalidCastException.
        /// </summary>
        private static (double[] re, double[] im) Forward(FourierSpecHandle spec, double[] re, double[] im)
        {
            double[] outRe = new double[re.Length], outIm = new double[re.Length];
            fixed (double* pr = re, pi = im, qr = outRe, qi = outIm)
            {
                if (spec is DFTSpecHandle_C_64f dft)
                    SignalProcessing.DFTFwd_CToC(pr, pi, qr, qi, dft);
                else
                    SignalProcessing.FFTFwd_CToC(pr, pi, qr, qi, (FFTSpecHandle_C_64f)spec);
            }
            return (outRe, outIm);
        }

        [Fact]
        public void OneDimensionalTransforms()
        {
            var tolerance = new Tolerance(1e-12);
            using (var dft4 = new DFTSpecHandle_C_64f(4, FourierFlag.NoDivByAny, IppHintAlgorithm.None))
            {
                // An unscaled impulse transforms to ones in every bin.
                var impulse = Forward(dft4, new double[] { 1, 0, 0, 0 }, new double[4]);
                Assert.Equal(new double[] { 1, 1, 1, 1 }, impulse.re, tolerance);
                Assert.Equal(new double[4], impulse.im, tolerance);
            }
            using (var dft4 = new DFTSpecHandle_C_64f(4, FourierFlag.DivFwdByN, IppHintAlgorithm.Fast))
            {
                // Scaled by 1/4 on the way forward, bin 0 is 10 / 4 = 2.5, and bin 1 is (1 - 2i -
                // 3 + 4i) / 4 = -0.5 + 0.5i.
                var known = Forward(dft4, new double[] { 1, 2, 3, 4 }, new double[4]);
                Assert.Equal(new[] { 2.5, -0.5, -0.5, -0.5 }, known.re, tolerance);
                Assert.Equal(new[] { 0, 0.5, 0, -0.5 }, known.im, tolerance);
            }

            double[] re = { 1, -2, 3.5, 0, 0.25, 7, -1, 2 }, im = { 0, 1, 0, -3, 2, 0, 0.5, 1 };
            // The DFT takes the length, 8, while the FFT takes the order 3, since 2^3 = 8.
            using (var dft8 = new DFTSpecHandle_C_64f(8, FourierFlag.DivBySqrtN, IppHintAlgorithm.None))
            using (var fft8 = new FFTSpecHandle_C_64f(3, FourierFlag.DivBySqrtN, IppHintAlgorithm.None))
            {
                var slow = Forward(dft8, re, im);
                var fast = Forward(fft8, re, im);
                Assert.Equal(slow.re, fast.re, tolerance);
                Assert.Equal(slow.im, fast.im, tolerance);
                // Bin 0 is the sum of the inputs, scaled by 1/sqrt(8).
                Assert.Equal(10.75, slow.re[0] * Math.Sqrt(8), 10);
            }
        }

        [Fact]
        public void TwoDimensionalTransformsRoundTrip()
        {
            var random = new Random(5);
            // A 4-row, 8-column grid of random complex values.
            Ipp32fc[] data = new Ipp32fc[4 * 8];
            for (int i = 0; i < data.Length; i++)
                data[i] = new Ipp32fc((float)random.NextDouble(), (float)random.NextDouble());
            // The FFT works on a copy of all 32 values; the DFT uses the first 15 as a 3x5 block,
            // and dftOriginal keeps them for comparison.
            Ipp32fc[] fftData = (Ipp32fc[])data.Clone();
            Ipp32fc[] dftData = new Ipp32fc[3 * 5];
            Array.Copy(data, dftData, dftData.Length);
            Ipp32fc[] dftOriginal = (Ipp32fc[])dftData.Clone();

            // DivInvByN scales only the inverse, so forward followed by inverse returns the input.
            using (var fft = new FFTSpecHandle_C_32fc(8, 4, FourierFlag.DivInvByN, IppHintAlgorithm.None))
            using (var dft = new DFTSpecHandle_C_32fc(3, 5, FourierFlag.DivInvByN, IppHintAlgorithm.None))
            fixed (Ipp32fc* pf = fftData, pd = dftData)
            {
                ImageProcessing.FFT_2D_CtoC(pf, 8, fft);
                // Makes sure the forward transform changed the data, so the round-trip check below
                // is not vacuous.
                Assert.NotEqual(data[5].re, fftData[5].re);
                ImageProcessing.FFTInv_2D_CtoC(pf, 8, fft);
                // The DFT runs in place with no step argument.
                ImageProcessing.DFT_2D_CtoC(pd, dft);
                ImageProcessing.DFTInv_2D_CtoC(pd, dft);
            }
            for (int i = 0; i < data.Length; i++)
            {
                // Float round trips are compared to five decimal places.
                Assert.Equal(data[i].re, fftData[i].re, 5);
                Assert.Equal(data[i].im, fftData[i].im, 5);
            }
            for (int i = 0; i < dftData.Length; i++)
            {
                Assert.Equal(dftOriginal[i].re, dftData[i].re, 5);
                Assert.Equal(dftOriginal[i].im, dftData[i].im, 5);
            }

            // A constant image puts all its energy in bin (0, 0).
            Ipp32fc[] flat = new Ipp32fc[3 * 5];
            Array.Fill(flat, new Ipp32fc(2, 0));
            using (var dft = new DFTSpecHandle_C_32fc(3, 5, FourierFlag.NoDivByAny, IppHintAlgorithm.None))
            fixed (Ipp32fc* p = flat)
                ImageProcessing.DFT_2D_CtoC(p, dft);
            // Fifteen samples of 2 sum to 30 in bin (0, 0) without scaling, and every other bin is
            // zero.
            Assert.Equal(30f, flat[0].re, 4);
            for (int i = 1; i < flat.Length; i++)
                Assert.Equal(0f, Math.Abs(flat[i].re) + Math.Abs(flat[i].im), 4);
        }

        [Fact]
        public void CrossCorrNormFindsACutTemplate()
        {
            const int w = 8, h = 7;
            var random = new Random(9);
            float[] image = new float[w * h];
            for (int i = 0; i < image.Length; i++)
                image[i] = (float)random.NextDouble();
            // A 3x3 template cut at (4, 2).
            float[] template = new float[9];
            for (int y = 0; y < 3; y++)
                for (int x = 0; x < 3; x++)
                    template[y * 3 + x] = image[(2 + y) * w + 4 + x];

            var imageSize = new IppiSize(w, h);
            var templateSize = new IppiSize(3, 3);
            // The full size is image plus template minus one: 8 + 3 - 1 = 10 and 7 + 3 - 1 = 9.
            Assert.Equal(new IppiSize(10, 9), ImageProcessing.GetConvFullDataSize(imageSize, templateSize));
            // The valid output is (8 - 3 + 1) x (7 - 3 + 1) = 6x5; same keeps the image size.
            float[] valid = new float[6 * 5], same = new float[w * h], full = new float[10 * 9];
            fixed (float* pi = image, pt = template, pv = valid, ps = same, pf = full)
            {
                // Steps are in bytes: 4 per float, so 12 for the 3-wide template.
                ImageProcessing.CrossCorrNorm(pi, w * 4, imageSize, pt, 12, templateSize, pv, 6 * 4, IppiROIShape.Valid, IppiNormOp.NormCoefficient);
                ImageProcessing.CrossCorrNorm(pi, w * 4, imageSize, pt, 12, templateSize, ps, w * 4, IppiROIShape.Same, IppiNormOp.NormCoefficient);
                float one = 1;
                // A 1x1 template of 1 with no normalisation copies the image into the wider full
                // buffer, written with its 40-byte step.
                ImageProcessing.CrossCorrNorm(pi, w * 4, imageSize, &one, 4, new IppiSize(1, 1), pf, 10 * 4, IppiROIShape.Full, IppiNormOp.None);
            }
            // In the valid output the template's top-left corner indexes the result, so the match
            // at column 4, row 2 scores 1 and is the maximum.
            Assert.Equal(1f, valid[2 * 6 + 4], 4);
            Assert.Equal(2 * 6 + 4, Array.IndexOf(valid, valid.Max()));
            // The same output is indexed by the template's centre, one step further each way:
            // column 5, row 3.
            Assert.Equal(1f, same[3 * w + 5], 4);
            Assert.Equal(3 * w + 5, Array.IndexOf(same, same.Max()));
            Assert.Equal(image[3 * w + 5], full[3 * 10 + 5]);
        }

        [Fact]
        public void UndefinedFlagAndNegativeOrderAreRefused()
        {
            // An Undefined flag is refused with ArgumentException.
            Assert.Throws<ArgumentException>(() => new FFTSpecHandle_C_64f(3, FourierFlag.Undefined, IppHintAlgorithm.None));
            Assert.Throws<ArgumentException>(() => new DFTSpecHandle_C_32fc(4, 4, FourierFlag.Undefined, IppHintAlgorithm.None));
            // A negative order comes back as FftOrderError from the native call.
            var e = Assert.Throws<IppException>(() => new FFTSpecHandle_C_64f(-1, FourierFlag.DivFwdByN, IppHintAlgorithm.None));
            Assert.Equal(IppStatus.FftOrderError, e.IppResult);
            // The value 3 gets past the wrapper and the native call reports FftFlagError.
            e = Assert.Throws<IppException>(() => new DFTSpecHandle_C_64f(4, (FourierFlag)3, IppHintAlgorithm.None));
            Assert.Equal(IppStatus.FftFlagError, e.IppResult);
        }
    }
}
