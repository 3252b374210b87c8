using System;

namespace NORVOLOR.Intel.IPP
{
    /// <summary>
    /// The enumeration defines the interpolation method
    /// </summary>
    [Flags]
    public enum IppiInterpolationTypes
    {
        /// <summary>
        /// This option doesn't specify interpolation type,
        /// when the interpolation type is not used for an operation.
        /// </summary>
        None = 0,

        /// <summary>
        /// Nearest neighbor interpolation, also called proximal interpolation or, in some contexts,
        /// point sampling. The interpolated value at a given point is based on the value of the
        /// nearest point, that is, the value of the pel located at a minimum distance from the
        /// point.
        /// </summary>
        NearestNeighbor = 1,

        /// <summary>
        /// Linear interpolation, in which the value of a point with some intensity is derived from
        /// intensity of the pels surrounding the point with factors calculated from:
        /// P(x) = P(x0) + (x - x0)(P(x1) - P(x0)) / (x1 - x0)
        /// </summary>
        Linear = 2,

        /// <summary>
        /// Cubic interpolation, in which the value of the source image at a given point is
        /// calculated by: C(x) = Sum[i=-1, N=2](P(x + i) * h(x + i))
        /// </summary>
        Cubic = 4,

        /// <summary>
        /// 2-lobe 3-point cubic B-Spline interpolation, with the value of the source image at a
        /// given point calculated as C = Sum[i=-1, N=2](Pi * h(xi)), where h(x+i) is the sum of 4
        /// cubic pieces with formulas
        ///
        ///      1/6[(-(x + 1))3 + 4(-x)3]
        ///      1/6[(1 + x)3 + 4(x)3]
        ///      1/6[(2 - x)3 + 4(1 - x)3]
        ///      1/6[(3 - x)3]
        /// </summary>
        CubicC2P_BSpline = 5,

        /// <summary>
        /// 2-lobe 4-point cubic Catmull-Rom interpolation, with the value of the source image at a
        /// given point calculated as C(x) = Sum[i=-1, N=2](Pi * h(x + i)), where h(x + i) is piecewise cubic
        /// with formulas
        ///
        ///      (1/2)[(-(x + 1))3 - 5(-(x + 1))2 + 8(-(x + 1)) - 4]
        ///      (1/2)[(x + 1)3 - 2(x + 1)2 + 1]
        ///      (1/2)[(1 - x)3 - 2(1 - x)2 + 1]
        ///      (1/2)[(2 - x)3- 5(2 - x)2 + 8(2 - x) - 4]
        /// </summary>
        CubicC2P_CatmullRom = 6,

        /// <summary>
        /// 2-lobe 4-point cubic B05/C03 interpolation, with the value of the source image at a
        /// given point calculated as C = Sum[i=-1, N=2](Pi * h(x+i)), where h(x + i) is piecewise
        /// cubic with formulas
        ///
        ///      (0.71) * [(-(x + 1))3 - 4.33(-(x + 1))2 + 10(-(x + 1)) - 5],
        ///      (0.71) * [(x + 1)3 - 2(x + 1)2 - 2(x + 1) + 1],
        ///      (0.71) * [(1 - x)3 - 2(1 - x)2 - 2(1 - x) + 1],
        ///      (0.71) * [(2 - x)3 - 4.33(2 - x)2 + 10(2 - x) - 5].
        /// </summary>
        CubicC2P_B05C03 = 7,

        /// <summary>
        /// An antialiasing filter with width of the base filter kernel equal to the source image
        /// scale.
        ///
        /// This type of interpolation is applicable only for
        ///
        /// the image resize function,
        /// the affine transform function,
        /// the perspective transform function
        ///
        /// and specializations of these functions.
        /// </summary>
        SuperSampling = 8,

        /// <summary>
        /// Lanczos general filter interpolation. A 3-lobe Lanczos function,
        /// an example to define filter length
        ///     - float  Lanczos3AAFilter(float x) {if (x&lt;3) return (float)(3*sin(PI*x)*sin(PI/3*x) / (PI*PI*x*x)); else return 0;}
        ///     - double Lanczos3AAFilter(double x){if (x&lt;3) return      3*sin(PI*x)*sin(PI/3*x) / (PI*PI*x*x);  else return (float)0;}
        ///
        /// This type of interpolation is applicable only for
        /// the geometric transform functions and their derivatives (Resize, Warp).
        /// </summary>
        Lanczos = 16,

        /// <summary>
        /// Used in the geometric transform primitives along with one of the interpolation methods
        /// offered above to improve the result transformed image quality. The 9x9 pixel antialising
        /// filter is performed before the interpolation method.
        /// </summary>
        Antialiasing = 0x20000000,

        /// <summary>
        /// Used in the geometric transform primitives along with one of the interpolation methods
        /// offered above to improve the result transformed image quality. The sub-pixel edge is
        /// performed after the interpolation method.
        /// </summary>
        SubPixelEdge = 0x40000000,

        /// <summary>
        /// Used in the geometric transform primitives along with one of the interpolation methods
        /// offered above to improve the result transformed image quality. The smooth edge is
        /// performed after the interpolation method.
        /// </summary>
        SmoothEdge = unchecked((int)0x80000000)
    }
}
