using NORVOLOR.Intel.MKL.Native;
using System;

namespace NORVOLOR.Intel.MKL
{
    /// <summary>
    /// Thin wrappers over MKL BLAS and LAPACK routines. Matrices are row-major unless a method says
    /// otherwise. Callers own every buffer, and the buffers must be large enough for the stated
    /// dimensions.
    /// </summary>
    public static class MatrixFunctions
    {
        /// <summary>
        /// Symmetric routines read only the lower triangle, so the upper triangle of the input may
        /// hold anything.
        /// </summary>
        const MklUpLowEnum SymmetricLowerUpperConfig_CBLAS = MklUpLowEnum.CblasLower;
        const char SymmetricLowerUpperConfig_LAPACK = 'L';
        const MklLayoutEnum MatrixLayout = MklLayoutEnum.CblasRowMajor;

        /// <summary>
        /// The static constructor runs before the first native call, which makes sure PATH already
        /// contains the native library folder when the P/Invoke libraries are loaded.
        /// </summary>
        static MatrixFunctions()
        {
            NORVOLOR.Intel.Utils.UpdatePathEnvironmentVariable();
        }

 /// <summary>
 /// cblas_?symv - computes a matrix-vector product using a symmetric matrix .
 /// </summary>
 /// <param name="a">double precision values</param>
 /// <param name="n">Order of the matrix A, and the length of the vectors x, y</param>
 /// <param name="x">Vector of length n</param>
 /// <param name="y">Vector of length n</param>
        public unsafe static void SymmetricMatrixMultiplyVector(double* a, int n, double* x, double* y)
        {
            // With alpha 1 and beta 0 this gives y = A*x, and whatever y held before is ignored.
            // lda is n because A is a dense n x n row-major array.
            UnsafeNativeMethods.cblas_dsymv(MatrixLayout, SymmetricLowerUpperConfig_CBLAS, n, 1.0d, a, n, x, 1, 0.0d, y, 1);
        }

 /// <summary>
 /// cblas_?gemv - computes a matrix-vector product using a general matrix.
 /// </summary>
 /// <param name="a">Array A of dimension (m x n). F-CONTIGUOUS</param>
 /// <param name="m">row matrix A</param>
 /// <param name="n">column matrix A</param>
 /// <param name="x">Vector of length n</param>
 /// <param name="y">Vector of length m, then destination</param>
        public unsafe static void MatrixMultiplyVector(float* a, int m, int n, float* x, float* y)
        {
            // In row-major layout the leading dimension is the column count n. For example, a 3 x
            // 4 matrix has lda 4, and y receives m = 3 values.
            UnsafeNativeMethods.cblas_sgemv(MatrixLayout, MklTranposeEnum.CblasNoTrans, m, n, 1.0f, a, n, x, 1, 0.0f, y, 1);
        }

 /// <summary>
 /// LAPACKE_?sytrf - computes (with pivoting) the factorization of a real symmetric matrix .
 /// LAPACKE_?sytri - computes the inverse of a real symmetric indefinite matrix using the factorization computed by LAPACKE_?sytrf.
 /// </summary>
 /// <param name="a">Symmetric Matrix</param>
 /// <param name="n">Order of the matrix A</param>
 /// <returns>@true if successfull</returns>
        public unsafe static bool SymmetricMatrixInverse(double* a, int n)
        {
            // A is overwritten in place, first with the factorization and then with the inverse.
            // Only the lower triangle of the result holds meaningful values.
            int status = 0;
            // The pivot indices from sytrf must be passed unchanged to sytri, so both calls share
            // this one array inside the fixed block.
            int[] ipiv = new int[n];
            fixed (int* pipiv = ipiv)
            {
                status = UnsafeNativeMethods.LAPACKE_dsytrf(MatrixLayout, SymmetricLowerUpperConfig_LAPACK, n, a, n, pipiv);

                // The inverse is attempted only when the factorization succeeds. A positive status
                // means the matrix is singular, and the result is then false.
                if (status == 0)
                    status = UnsafeNativeMethods.LAPACKE_dsytri(MatrixLayout, SymmetricLowerUpperConfig_LAPACK, n, a, n, pipiv);
            }

            return status == 0;
        }

 /// <summary>
 /// PolyFit creates polynomial curves from given points in a least-squared manner
 /// Uses LAPACKE_?gels from MKL, for matrix which is always in columns = max matrix order which is 2)
 /// </summary>
 /// <param name="x">X-coordinates of points</param>
 /// <param name="ys">Y-coordinates of points</param>
 /// <param name="n">Number of points in each curve</param>
 /// <param name="numberOfCurves">Number of curves</param>
 /// <param name="order">Constant, X, X^2, X^3</param>
 /// <param name="buffer">Buffer of n * order + 1</param>
 /// <returns>@true if successfull</returns>
        public unsafe static bool PolyFit(float* x, float* ys, int n, int numberOfCurves, int order, float* buffer)
        {
            // The result is false, with nothing computed, when order is 1 or less or when there
            // are fewer points than coefficients.
            bool success = false;

            if (order > 1 && n >= order)
            {
                // The design matrix is built in buffer as order columns of n values each: 1, x,
                // x^2, and so on. On return, ys holds the fitted coefficients in its first order
                // rows for each curve.
                CalculatePolyTerms(x, n, buffer, order);
                success = LeastSquareQR(buffer, n, order, numberOfCurves, ys);
            }

            return success;
        }

 /// <summary>
 /// LAPACKE_?syev - computes all eigenvalues and, optionally, eigenvectors of a real/complex symmetric matrix A.
 /// </summary>
 /// <param name="symmetricMatrixLower">Array A of dimension (n, lda)</param>
 /// <param name="matrixOrder">The order n of the matrix A (n `≥` 0)</param>
 /// <param name="eigenValues">eigenvalues of the matrix A in ascending order</param>
 /// <returns>@true if successfull</returns>
        public unsafe static bool CalculateEigenValuesVectorsSymmetric(double* symmetricMatrixLower, int matrixOrder, double* eigenValues)
        {
            // With 'V', the input matrix is overwritten with the orthonormal eigenvectors, and the
            // eigenvalues are written in ascending order.
            const char jobz = 'V'; // 'N': Compute eigenvalues only; 'V': Compute eigenvalues and eigenvectors;
            const char SymmetricUpLoConfig = 'L'; // See CBLAS_UP_LO

            // n * n lda
            int status = UnsafeNativeMethods.LAPACKE_dsyev(MatrixLayout, jobz, SymmetricUpLoConfig, matrixOrder, symmetricMatrixLower, matrixOrder, eigenValues);
            // A positive status means the algorithm did not converge.
            return status == 0;
        }

 /// <summary>
 /// LAPACKE_?gels - solves overdetermined or underdetermined systems of linear equations
 /// using a QR or LQ factorization of A, where matrix A (m x n), m>n, RHS (f)
 /// column-major order is used by MKL.
 /// </summary>
 /// <param name="a">Column Major, column-number of A</param>
 /// <param name="m">Row-number of A</param>
 /// <param name="n">Column-number of A</param>
 /// <param name="nrhs">Number of curves, e.g. 100 curves each with n points</param>
 /// <param name="b">lda = the total number of coefficients, X first then coefficients</param>
 /// <returns>@true if successfull</returns>
        unsafe static bool LeastSquareQR(float* a, int m, int n, int nrhs, float* b)
        {
            // The system is solved in column-major layout, unlike the rest of this class, because
            // the polynomial terms are stored one whole column after another.
            const char trans = 'N'; // 'N': the linear system involves A; 'N': the linear system involves A;
            const MklLayoutEnum layout = MklLayoutEnum.CblasColMajor;
            // Column Major
            // A is lda * n, lda = number of column
            // B is x * nrhs, ldb = x = number of rows = 100

            // row major
            // A is m * lda, lda = number of column
            // B is nrhs * n, ldb = nrhs = lda = number of matrixes = number of curves

            // col major
            // A is row-number * lda, lda = number of column
            // B is ldb * nrhs, ldb = lda = number of column, nrhs = number of rows = number of curves

            int lda = m; // column of A
            // Each curve is one column of b with m rows. On exit, the first n rows of each column
            // hold that curve's solution. For example, 100 points and 3 terms leave 3 coefficients
            // at the top of each 100-value column.
            int ldb = m; // rows of B
            int status = UnsafeNativeMethods.LAPACKE_sgels(layout, trans, m, n, nrhs, a, lda, b, ldb);
            return status == 0;
        }

 /// <summary>
 /// LAPACKE_?gebrd - reduces a general real or complex M-by-N matrix A to upper or lower bidiagonal form B by an orthogonal transformation: Q`T` *A* P = B.
 /// </summary>
 /// <param name="m">Number of rows</param>
 /// <param name="n">Number of columns</param>
 /// <param name="a">Array A of dimension (lda, n)</param>
 /// <param name="d">Array D of dimension |min(m, n)|, Diagonal elements</param>
 /// <param name="e">Array E of dimension (min(m, n) - 1), Off-diagonal elements</param>
 /// <param name="tauq">The scalar factors of the elementary reflectors. min(m, n)</param>
 /// <param name="taup">The scalar factors of the elementary reflectors. min(m, n)</param>
 /// <returns>@true if successfull</returns>
        public unsafe static bool ReduceToBidiagonal(int m, int n, float* a, float* d, float* e, float* tauq, float* taup)
        {
            // lda: scheme | f: row-major layout | a: matrix a is m x n | i.e. n = 461, start of each row
            int lda = n;
            // A is overwritten with B and with the Householder vectors. These, together with tauq
            // and taup, are the inputs GenOrthogonalMatrix expects.
            return UnsafeNativeMethods.LAPACKE_sgebrd(MatrixLayout, m, n, a, lda, d, e, tauq, taup) == 0;
        }

 /// <summary>
 /// LAPACKE_xorgbr - generates one of the real orthogonal matrices Q` or P` determined by xGEBRD when reducing a matrix A to bidiagonal form:
 /// </summary>
 /// <param name="type">'Q': Q(i)='H(i)'; 'P': P(i)='G(i)';</param>
 /// <param name="m">Rows Matrix A</param>
 /// <param name="n">Column Matrix A</param>
 /// <param name="k">The number of columns in Q or P, kmin{256,n}</param>
 /// <param name="a">Matrix A</param>
 /// <param name="tau">Scalar factors of the elementary reflectors</param>
        public unsafe static bool GenOrthogonalMatrix(char type, int m, int n, int k, float* a, float* tau)
        {
            // lda: scheme | a: matrix a is n x lda | i.e. n = 256, start of each row
            int lda = n;
            // a must still hold the reflectors from ReduceToBidiagonal, and tau must be tauq for
            // 'Q' or taup for 'P'. On return, a is overwritten with the explicit matrix.
            return UnsafeNativeMethods.LAPACKE_sorgbr(MatrixLayout, type, m, n, k, a, lda, tau) == 0;
        }

 /// <summary>
 /// LAPACKE_?bdsqr - computes the singular value decomposition (SVD) of a real upper/lower bidiagonal matrix B using the
 /// bidiagonal implicit QR algorithm: B = Q*S*VT, where S is the diagonal matrix of singular values.
 /// </summary>
 /// <param name="n">The order of the matrix B (n ≥0)</param>
 /// <param name="vt">output. Array VT of dimension (ldvt, ncvt), ldvt = matrix->DataLength. <br/>VT is changed on exit to (P`)`T` *VT. If NCVT=0, VT is not referenced.</param>
 /// <param name="u">output. Array U of dimension (ldu, n). On entry, U contains the matrix Q= Q(0) * Q(1) * ` ` Q(n-1) * R`. On exit, U is changed to Q(0) * Q(1) * ` ` Q(n-1) * R` * U.</param>
 /// <param name="d">The n diagonal elements of the bidiagonal matrix B.</param>
 /// <param name="e"> The (n-1) off-diagonal elements of the bidiagonal matrix B.</param>
 /// <returns>@true if successfull</returns>
        public unsafe static bool SingleValueDecomposition(int n, int ncvt, int nru, float* vt, float* u, float* d, float* e)
        {
            // In row-major layout the leading dimension of VT is its column count ncvt, and that
            // of U is n.
            int ldvt = ncvt;
            int ldu = n;
            float c = 0.0f;
            // ncc is 0, so C is never used. The one-element dummy is there only so a non-null
            // pointer is passed.
            return UnsafeNativeMethods.LAPACKE_sbdsqr(MatrixLayout, 'U', n, ncvt, nru, 0, d, e, vt, ldvt, u, ldu, &c, 1) == 0;
        }

        /// <summary>
        /// Computes only the singular values: ncvt, nru and ncc are all 0. On exit, d holds the
        /// values in descending order and e is destroyed.
        /// </summary>
        public unsafe static bool SingleValueDecomposition(int n, float* d, float* e)
        {
            // None of the three dummy scalars is read, because every matrix count is zero. They
            // exist only so the native routine gets valid pointers.
            float vt = 0.0f;
            float u = 0.0f;
            float c = 0.0f;
            int ldu = n;
            int ncvt = 0;
            int nru = 0;
            int ncc = 0;

            return UnsafeNativeMethods.LAPACKE_sbdsqr(MatrixLayout, 'U', n, ncvt, nru, ncc, d, e, &vt, 1, &u, ldu, &c, 1) == 0;

        }

        /// <summary>
        /// Fills y column-wise with powers of x, and y must hold n * order floats. For example,
        /// with order 3 and x = [2, 3], the result is [1, 1, 2, 3, 4, 9].
        /// </summary>
        unsafe static void CalculatePolyTerms(float* x, int n, float* y, int order)
        {
            // x(x1 -> xn); xx(x1, x1^2 -> xn, xn^2)
            // elements within fit order polyterm array where: y[0, 1, 2] = [x0, x1, x2] corresponds to the polynomial fit
            IPP.SignalProcessing.Copy(x, y, n); // copies x into y, between index 0 and n
            // The first column is also a temporary copy of x. It serves as the multiplier for each
            // higher power and is set to ones only after the loop.
            IPP.SignalProcessing.Copy(x, y + n, n); // copies x into y, starting at index n
            float* xx = y + n; // set up an offset pointer
            float* xxx = xx + n;


            // Each pass multiplies the previous power by x, which sits in the first column, to get
            // the next column, so columns 2 to order-1 hold x^2 up to x^(order-1).
            for (int i = 2; i < order; i++)
            {
                IPP.SignalProcessing.Multiply(y, xx, xxx, n);
                xx = xxx;
                xxx = xxx + n;
            }//for

            // This must come last, because the loop above reads x from the first column.
            IPP.SignalProcessing.Set(1f, y, n);
        }
    }
}
