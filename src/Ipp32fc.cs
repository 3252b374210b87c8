using System;

namespace NORVOLOR.Intel.IPP
{
    /// <summary>
    /// Complex numbers of type 32 bit float.
    /// </summary>
    public struct Ipp32fc : IEquatable<Ipp32fc>
    {
        #region Fields

        /// <summary>
        /// Real part of complex number.
        /// </summary>
        public float re;

        /// <summary>
        /// Imaginary part of complex number.
        /// </summary>
        public float im;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="Ipp32fc"/> structure 
        /// using the specified values.
        /// </summary>
        /// <param name="re">Real part of complex number.</param>
        /// <param name="im">Imaginary part of complex number.</param>
        public Ipp32fc(float re, float im)
        {
            // The fields stay public and mutable so the struct can be filled in place and passed
            // to native code as two adjacent floats.
            this.re = re;
            this.im = im;
        }

        #endregion
        
        #region Operators

        /// <summary>
        /// Test for equality of two <see cref="Ipp32fc"/> values.
        /// </summary>
        /// <param name="lhs">A <see cref="Ipp32fc"/> value to compare.</param>
        /// <param name="rhs">A <see cref="Ipp32fc"/> value to compare.</param>
        /// <returns>Returns <c>true</c> if <paramref name="lhs"/> equals <paramref name="rhs"/>,
        /// <c>false</c> otherwise.</returns>
        public static bool operator == (Ipp32fc lhs, Ipp32fc rhs)
        {
            return lhs.Equals(rhs);
        }

        /// <summary>
        /// Test for inequality of two <see cref="Ipp32fc"/> values.
        /// </summary>
        /// <param name="lhs">A <see cref="Ipp32fc"/> value to compare.</param>
        /// <param name="rhs">A <see cref="Ipp32fc"/> value to compare.</param>
        /// <returns>Returns <c>false</c> if <paramref name="lhs"/> equals <paramref name="rhs"/>,
        /// <c>true</c> otherwise.</returns>
        public static bool operator != (Ipp32fc lhs, Ipp32fc rhs)
        {
            return !lhs.Equals(rhs);
        }

        #endregion

        #region IEquatable<Ipp32fc> Members

        #region Object Overrides

        /// <summary>
        /// Return a boolean indicating equality of this <see cref="Ipp32fc"/> and a specified
        /// <see cref="object"/>.
        /// </summary>
        /// <param name="obj">The <see cref="object"/> to be compared.</param>
        /// <returns>Returns <c>true</c> if objects are equal, <c>false</c> otherwise.</returns>
        public override bool Equals(object obj)
        {
            // Only a boxed Ipp32fc can match; any other type or null gives false.
            return obj is Ipp32fc ipp && this.Equals(ipp);
        }

        /// <inheritdoc />
        public bool Equals(Ipp32fc other)
        {
            // Exact float comparison: NaN parts never compare equal, so a value holding NaN is not
            // equal even to itself, while 0.0 and -0.0 are equal.
            return other.re == re && other.im == im;
        }

        /// <summary>Gets the hash code for this instance.</summary>
        /// <returns>The hash code for the current <see cref="Ipp32fc" />.</returns>
        public override int GetHashCode()
        {
            // Defers to the runtime's value-type hash rather than combining re and im by hand.
            return base.GetHashCode();
        }

        /// <summary>
        /// Gets a string representation for this instance.
        /// </summary>
        /// <returns>Returns a string representation for this instance.</returns>
        public override string ToString()
        {
            // Formats with the current culture, so the decimal separator follows the thread's
            // locale.
            return string.Format("re = {0}, im = {1}", re, im);
        }

        #endregion

        #endregion
    }
}
