/*
 * Stand-in for the native MKL library (NORVOLOR.Native.MKL.dll), which cannot be had here.
 * It holds no code of its own: it is built into libNORVOLOR.Native.MKL.dll.so linked with
 * -Wl,--no-as-needed -llapacke -lblas, so every LAPACKE_* and cblas_* DllImport of
 * src/NORVOLOR/Intel/MKL is answered by Debian's LAPACKE and BLAS, found through this library's
 * dependencies.
 */
