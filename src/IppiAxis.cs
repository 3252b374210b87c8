namespace NORVOLOR.Intel.IPP
{
    /// <summary>
    ///  Defines the possible orientation of certain image processing primitives
    /// </summary>
    public enum IppiAxis
    {
        /// <summary>Horizontal, e.g. for filtering.</summary>
        Horizontal = 0,
        /// <summary>Vertical, e.g. for filtering.</summary>
        Vertical,
        /// <summary>Both x- and y-axis, e.g. for pixelation.</summary>
        Both,
        /// <summary>rotated in 45 degree, e.g. for  Rotated45Deg valley detection.</summary>
        Rotated45Deg,
        /// <summary>rotated in 135 degree, e.g. for Rotated135Deg valley detection.</summary>
        Rotated135Deg,
    }
}
