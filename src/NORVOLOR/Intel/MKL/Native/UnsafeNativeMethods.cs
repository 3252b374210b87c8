using System.Runtime.InteropServices;
using System.Security;

namespace NORVOLOR.Intel.MKL.Native
{
    /// <summary>
    /// Skips the per-call stack walk for unmanaged code permission, which matters because these
    /// routines can be called in tight loops.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    internal static class UnsafeNativeMethods
    {
        /// <summary>
        /// Every entry point below is resolved by name in this one native library at first call, so
        /// a missing export fails only then.
        /// </summary>
        private const string LibName = "NORVOLOR.Native.MKL.dll";

        // BLAS

        /// <summary>
        /// cblas_dsymv performs the matrix-vector operation:
        /// y := alpha * A * x + beta * y, where alpha and beta are scalars,
        /// x and y are n-element double vectors and A is an n by n symmetric matrix.
        /// </summary>
        [DllImport(LibName, EntryPoint = "cblas_dsymv")]
        internal static extern unsafe void cblas_dsymv(
            MklLayoutEnum layout, MklUpLowEnum uplo, int n, double alpha, double* a,
            int lda, double* x, int incx, double beta, double* y, int incy);


        /// <summary>
        /// sgemv performs one of the matrix-vector operations
        /// y := alpha*A*x + beta*y   or   y := alpha*A**T*x + beta*y
        ///
        /// where alpha and beta are scalars, x and y are vectors and A is an m by n matrix.
        ///
        /// Parameters
        /// m - INTEGER.
        /// On entry, m specifies the number of rows of the matrix A.
        ///
        /// n - INTEGER.
        ///On entry, n specifies the number of columns of the matrix A.
        ///
        /// alpha - REAL.
        ///On entry, alpha specifies the scalar alpha.
        ///
        /// a - REAL array, dimension(lda, n)
        ///On entry, the leading m by n part of the array contains the matrix of coefficients.
        ///
        /// lda - INTEGER.
        ///On entry, lda specifies the first dimension of a as declared in the calling (sub) program.
        ///lda must be at least max(1, m).
        ///
        /// x - REAL array, dimension at least
        /// ( 1 + ( n - 1 )*abs( incx ) ) when trans = 'N' or 'n'
        /// ( 1 + ( m - 1 )*abs( incx ) ) otherwise.
        ///Before entry, the incremented array x must contain the vector x.
        ///
        /// incx - INTEGER.
        ///On entry, incx specifies the increment for the elements of x. incx must not be zero.
        ///
        /// beta - REAL.
        /// On entry, beta specifies the scalar beta. When beta is supplied as zero then y need not be set on input.
        ///
        /// y - REAL array, dimension at least
        ///(1 + (m - 1)*abs(incy)) when trans = 'N' or 'n'
        ///(1 + (n - 1)*abs(incy)) otherwise.
        ///Before entry with beta non-zero, the incremented array y must contain the vector y.
        ///On exit, y is overwritten by the updated vector y.
        ///
        /// incy - INTEGER.
        ///On entry, incy specifies the increment for the elements of y. incy must not be zero.
        /// </summary>
        [DllImport(LibName, EntryPoint = "cblas_sgemv")]
        internal static extern unsafe void cblas_sgemv(MklLayoutEnum layout, MklTranposeEnum trans, int m, int n, float alpha, float* a,
            int lda, float* x, int incx, float beta, float* y, int incy);

        // LAPACK
        [DllImport(LibName, EntryPoint = "LAPACKE_dsytrf")]
        internal static extern unsafe int LAPACKE_dsytrf(MklLayoutEnum layout, char uplo, int n, double* a, int lda, int* ipiv);

        /// <summary>
        /// Takes the matrix and pivot array exactly as LAPACKE_dsytrf left them, so dsytrf must run
        /// first with the same layout, uplo, n and lda.
        /// </summary>
        [DllImport(LibName, EntryPoint = "LAPACKE_dsytri")]
        internal static extern unsafe int LAPACKE_dsytri(MklLayoutEnum layout, char uplo, int n, double* a, int lda, int* ipiv);

        /// <summary>
        /// Overwrites a with its factorization and b with the solution, so callers must copy any
        /// input they still need.
        /// </summary>
        [DllImport(LibName, EntryPoint = "LAPACKE_sgels")]
        internal static extern unsafe int LAPACKE_sgels(MklLayoutEnum layout, char trans, int m, int n, int nrhs, float* a,
            int lda, float* b, int ldb);

        /// <summary>
        /// With jobz requesting vectors, a is overwritten by the eigenvectors; w must hold n
        /// values, returned in ascending order.
        /// </summary>
        [DllImport(LibName, EntryPoint = "LAPACKE_dsyev")]
        internal static extern unsafe int LAPACKE_dsyev(MklLayoutEnum matrix_layout, char jobz,
            char uplo, int n, double* a, int lda, double* w);

        /// <summary>
        /// d needs min(m,n) elements while e, tauq and taup need min(m,n) for tauq/taup and
        /// min(m,n)-1 for e.
        /// </summary>
        [DllImport(LibName, EntryPoint = "LAPACKE_sgebrd")]
        internal static extern unsafe int LAPACKE_sgebrd(MklLayoutEnum matrix_layout, int m, int n, float* a, int lda, float* d,
            float* e, float* tauq, float* taup);

        /// <summary>
        /// A positive return value counts off-diagonal elements of e that failed to converge.
        /// </summary>
        [DllImport(LibName, EntryPoint = "LAPACKE_sbdsqr")]
        internal static extern unsafe int LAPACKE_sbdsqr(MklLayoutEnum matrix_layout, char uplo, int n, int ncvt, int nru,
            int ncc, float* d, float* e, float* vt, int ldvt, float* u, int ldu, float* c, int ldc);

        /// <summary>
        /// Uses the a and tauq or taup produced by LAPACKE_sgebrd, so it must follow that call on
        /// the same storage.
        /// </summary>
        [DllImport(LibName, EntryPoint = "LAPACKE_sorgbr")]
        internal static extern unsafe int LAPACKE_sorgbr(MklLayoutEnum matrix_layout, char vect, int m, int n, int k,
            float* a, int lda, float* tau);
    }
}
