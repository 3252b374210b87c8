using System;
using System.Collections.Generic;

namespace NORVOLOR.Intel.Tests
{
    /// <summary>
    /// Compares floating-point values within an absolute tolerance, for Assert.Equal on arrays.
    /// </summary>
    public sealed class Tolerance : IEqualityComparer<float>, IEqualityComparer<double>
    {
        private readonly double epsilon;

        public Tolerance(double epsilon)
        {
            this.epsilon = epsilon;
        }

        public bool Equals(double x, double y) => Math.Abs(x - y) <= epsilon;

        public bool Equals(float x, float y) => Math.Abs(x - y) <= epsilon;

        public int GetHashCode(double obj) => 0;

        public int GetHashCode(float obj) => 0;
    }
}
