using System;
using NORVOLOR.Intel.IPP;
using NORVOLOR.Intel.MKL;

namespace NORVOLOR.Intel.Example
{
    /// <summary>
    /// Initialises the library, prints the processor features and multiplies a symmetric matrix
    /// by a vector.
    /// </summary>
    public static class Program
    {
        public static unsafe void Main()
        {
            IppUtils.Init();
            Console.WriteLine("CPU features: {0}", IppUtils.GetCpuFeatures());

            // Only the lower triangle of the symmetric matrix is read.
            double[] matrix = { 2, 0, 0, 1, 3, 0, 0, 1, 4 };
            double[] vector = { 1, 2, 3 };
            double[] result = new double[3];
            fixed (double* a = matrix, x = vector, y = result)
            {
                MatrixFunctions.SymmetricMatrixMultiplyVector(a, 3, x, y);
            }

            Console.WriteLine("A * x = [{0}]", string.Join(", ", result));
        }
    }
}
