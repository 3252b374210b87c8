namespace NORVOLOR.Intel.IPP
{
    /// <summary>
    /// Rectangle structure for a region of interest (ROI) within an image.
    /// </summary>
    public struct IppiRect
    {
        #region Fields

        /// <summary>
        /// Horizontal position of the top left corner.
        /// </summary>
        public int x;

        /// <summary>
        /// Vertical position of the top left corner.
        /// </summary>
        public int y;

        /// <summary>
        /// Horizontal rectangle dimension.
        /// </summary>
        public int width;

        /// <summary>
        /// Vertical rectangle dimension.
        /// </summary>
        public int height;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="IppiRect"/> structure 
        /// using the specified values.
        /// </summary>
        /// <param name="x">Horizontal position of the top left corner.</param>
        /// <param name="y">Vertical position of the top left corner.</param>
        /// <param name="width">Horizontal rectangle dimension.</param>
        /// <param name="height">Vertical rectangle dimension.</param>
        public IppiRect(int x, int y, int width, int height)
        {
            // The fields stay public so the struct can be passed by value to native calls as four
            // adjacent ints.
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        #endregion
    }
}
