/*
 * Checks the dense matrix routines against small hand-worked cases, with matrices stored
 * row-major. Symmetric inputs are read only from their lower triangle, and inverse and eigen
 * results are checked through algebraic identities. A singular value decomposition is built in a
 * fixed order: bidiagonal reduction, then generation of both orthogonal factors from copies of the
 * reduced matrix, then the bidiagonal solve.
 */
using System;
using NORVOLOR.Intel.MKL;
using Xunit;

namespace NORVOLOR.Intel.Tests
{
    public unsafe class MatrixFunctionsTests
    {
        [Fact]
        public void SymmetricMatrixMultiplyVectorReadsLowerTriangle()
        {
            // Lower triangle of [[2,1,0],[1,3,1],[0,1,4]]; the upper triangle holds 99s.
            double[] a = { 2, 99, 99, 1, 3, 99, 0, 1, 4 };
            double[] x = { 1, 2, 3 };
            // y starts as 7s, so the assert also shows y is overwritten rather than added to: the
            // rows give 2+2+0=4, 1+6+3=10 and 0+2+12=14.
            double[] y = { 7, 7, 7 };
            fixed (double* pa = a, px = x, py = y)
                MatrixFunctions.SymmetricMatrixMultiplyVector(pa, 3, px, py);
            Assert.Equal(new double[] { 4, 10, 14 }, y);
        }

        [Fact]
        public void MatrixMultiplyVectorOfThreeByFour()
        {
            // Each row of the row-major 3x4 matrix is dotted with x: 1-3+8=6, 5-7+16=14 and
            // 9-11+24=22.
            float[] a = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 };
            float[] x = { 1, 0, -1, 2 };
            float[] y = new float[3];
            fixed (float* pa = a, px = x, py = y)
                MatrixFunctions.MatrixMultiplyVector(pa, 3, 4, px, py);
            Assert.Equal(new float[] { 6, 14, 22 }, y);
        }

        [Fact]
        public void SymmetricMatrixInverseTimesMatrixIsIdentity()
        {
            double[] m = { 4, 1, 2, 1, 3, 0, 2, 0, 5 };
            // The inverse is computed in place in a, so m keeps the original for the product
            // check.
            double[] a = (double[])m.Clone();
            fixed (double* pa = a)
                Assert.True(MatrixFunctions.SymmetricMatrixInverse(pa, 3));
            // Only the lower triangle of the result is meaningful.
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                {
                    double sum = 0;
                    for (int k = 0; k < 3; k++)
                        sum += a[Math.Max(i, k) * 3 + Math.Min(i, k)] * m[k * 3 + j];
                    Assert.Equal(i == j ? 1.0 : 0.0, sum, 10);
                }

            // [[1,1],[1,1]] has determinant zero, and the call reports this by returning false.
            double[] singular = { 1, 1, 1, 1 };
            fixed (double* ps = singular)
                Assert.False(MatrixFunctions.SymmetricMatrixInverse(ps, 2));
        }

        [Fact]
        public void EigenValuesAscendWithTheirVectors()
        {
            // [[2,1],[1,2]] has eigenvalues 1 and 3, with eigenvectors (1,-1) and (1,1) over the
            // square root of 2. Since an eigenvector's sign is free, the asserts compare entries
            // with each other instead of with fixed values.
            double[] a = { 2, 1, 1, 2 };
            double[] w = new double[2];
            fixed (double* pa = a, pw = w)
                Assert.True(MatrixFunctions.CalculateEigenValuesVectorsSymmetric(pa, 2, pw));
            Assert.Equal(1.0, w[0], 10);
            Assert.Equal(3.0, w[1], 10);
            // Row-major: column j of a is the eigenvector of w[j].
            Assert.Equal(-a[2], a[0], 10);
            Assert.Equal(a[3], a[1], 10);
            Assert.Equal(0.5, a[1] * a[1], 10);
        }

        [Fact]
        public void SingularValuesOfThreeByTwoMatrix()
        {
            // A = [[1,0],[0,1],[1,1]]: A^T A has eigenvalues 3 and 1.
            float[] original = { 1, 0, 0, 1, 1, 1 };
            // a is reduced in place, so original is kept for the final reconstruction; d receives
            // the two diagonal entries and e the one off-diagonal entry.
            float[] a = (float[])original.Clone();
            float[] d = new float[2], e = new float[1], tauq = new float[2], taup = new float[2];
            fixed (float* pa = a, pd = d, pe = e, ptq = tauq, ptp = taup)
                Assert.True(MatrixFunctions.ReduceToBidiagonal(3, 2, pa, pd, pe, ptq, ptp));

            // u and vt both start from the reduced a; the 'Q' call then forms the left factor from
            // u and tauq, and the 'P' call forms the right factor from vt and taup.
            float[] u = (float[])a.Clone();
            float[] vt = (float[])a.Clone();
            float[] d2 = (float[])d.Clone(), e2 = (float[])e.Clone();
            fixed (float* pu = u, pvt = vt, ptq = tauq, ptp = taup, pd = d, pe = e, pd2 = d2, pe2 = e2)
            {
                Assert.True(MatrixFunctions.GenOrthogonalMatrix('Q', 3, 2, 2, pu, ptq));
                Assert.True(MatrixFunctions.GenOrthogonalMatrix('P', 2, 2, 3, pvt, ptp));
                // The first overload updates d and both factors in place, while the values-only
                // overload runs on the copies d2 and e2 so the two results can be compared.
                Assert.True(MatrixFunctions.SingleValueDecomposition(2, 2, 3, pvt, pu, pd, pe));
                Assert.True(MatrixFunctions.SingleValueDecomposition(2, pd2, pe2));
            }

            // Singular values come back in descending order: the square root of 3, then 1.
            Assert.Equal(Math.Sqrt(3), d[0], 5);
            Assert.Equal(1.0, d[1], 5);
            Assert.Equal(d[0], d2[0], 5);
            Assert.Equal(d[1], d2[1], 5);
            // U * diag(d) * VT gives A back.
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 2; j++)
                    Assert.Equal(original[i * 2 + j], u[i * 2] * d[0] * vt[j] + u[i * 2 + 1] * d[1] * vt[2 + j], 5);
        }
    }
}
