namespace NORVOLOR.Intel.IPP
{
    /// <summary>
    /// Point structure for a pixel position within an image or region of interest (ROI).
    /// </summary>
    public struct IppiPoint
    {
        #region Fields

        /// <summary>
        /// Horizontal position.
        /// </summary>
        public int x;

        /// <summary>
        /// Vertical position.
        /// </summary>
        public int y;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="IppiPoint"/> structure 
        /// using the specified values.
        /// </summary>
        /// <param name="x">Horizontal position.</param>
        /// <param name="y">Vertical position.</param>
        public IppiPoint(int x, int y)
        {
            // The fields stay public so the struct can be passed by value to native calls as two
            // adjacent ints.
            this.x = x;
            this.y = y;
        }

        #endregion
    }
}
