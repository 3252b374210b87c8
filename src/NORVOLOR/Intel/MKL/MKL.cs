/*
 * Enum values match the standard CBLAS integer codes, so they pass unchanged as arguments to
 * native BLAS and LAPACKE routines.
 */
namespace NORVOLOR.Intel.MKL
{
    public enum MklLayoutEnum
    {
        CblasRowMajor = 101,
        CblasColMajor = 102
    }

    public enum MklTranposeEnum
    {
        CblasNoTrans = 111,
        CblasTrans = 112,
        CblasConjTrans = 113
    }

    public enum MklUpLowEnum
    {
        CblasUpper = 121,
        CblasLower = 122
    }
}
