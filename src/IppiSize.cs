using System;

namespace NORVOLOR.Intel.IPP
{
    /// <summary>
    /// Size structure for image or region of interest (ROI).
    /// </summary>
    public struct IppiSize : IEquatable<IppiSize>
    {
        #region Fields

        /// <summary>
        /// Horizontal image dimension.
        /// </summary>
        public int width;

        /// <summary>
        /// Vertical image dimension.
        /// </summary>
        public int height;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="IppiSize"/> structure 
        /// using the specified values.
        /// </summary>
        /// <param name="width">Horizontal image dimension.</param>
        /// <param name="height">Vertical image dimension.</param>
        public IppiSize(int width, int height)
        {
            // The fields stay public so the struct can be passed by value to native calls as two
            // adjacent ints.
            this.width = width;
            this.height = height;
        }

        #endregion

        #region Operators

        /// <summary>
        /// Test for equality of two <see cref="IppiSize"/> values.
        /// </summary>
        /// <param name="lhs">A <see cref="IppiSize"/> value to compare.</param>
        /// <param name="rhs">A <see cref="IppiSize"/> value to compare.</param>
        /// <returns>Returns <c>true</c> if <paramref name="lhs"/> equals <paramref name="rhs"/>,
        /// <c>false</c> otherwise.</returns>
        public static bool operator == (IppiSize lhs, IppiSize rhs)
        {
            return lhs.Equals(rhs);
        }

        /// <summary>
        /// Test for inequality of two <see cref="IppiSize"/> values.
        /// </summary>
        /// <param name="lhs">A <see cref="IppiSize"/> value to compare.</param>
        /// <param name="rhs">A <see cref="IppiSize"/> value to compare.</param>
        /// <returns>Returns <c>false</c> if <paramref name="lhs"/> equals <paramref name="rhs"/>,
        /// <c>true</c> otherwise.</returns>
        public static bool operator != (IppiSize lhs, IppiSize rhs)
        {
            // Defined through == so both operators keep one meaning of equality.
            return !(lhs == rhs);
        }

        #endregion

        #region IEquatable<IppiSize> Members

        #region Object Overrides

        /// <summary>
        /// Return a boolean indicating equality of this <see cref="IppiSize"/> and a specified
        /// <see cref="object"/>.
        /// </summary>
        /// <param name="obj">The <see cref="object"/> to be compared.</param>
        /// <returns>Returns <c>true</c> if objects are equal, <c>false</c> otherwise.</returns>
        public override bool Equals(object obj)
        {
            return obj is IppiSize size && this.Equals(size);
        }

        /// <inheritdoc />
        public bool Equals(IppiSize other)
        {
            // Two sizes are equal only when both width and height match; no check is made for zero
            // or negative values.
            return other.width == width && other.height == height;
        }

        /// <summary>Gets the hash code for this instance.</summary>
        /// <returns>The hash code for the current <see cref="IppiSize" />.</returns>
        public override int GetHashCode()
        {
            // Defers to the runtime's value-type hash rather than combining width and height by
            // hand.
            return base.GetHashCode();
        }

        /// <summary>
        /// Gets a string representation for this instance.
        /// </summary>
        /// <returns>Returns a string representation for this instance.</returns>
        public override string ToString()
        {
            // Produces text like "width = 640, height = 480".
            return string.Format("width = {0}, height = {1}", width, height);
        }

        #endregion

        #endregion
    }

}
