namespace NORVOLOR.Intel.IPP
{
    /// <summary>
    /// Specifies the modes that can be requested to the top k functioanality.
    ///
    /// When mode is IppTopKAuto:
    ///  - If length is greater than or eqaul to 2^16, Radix is chosen.
    ///  - If length is either less than 2^16, Direct is chosen.
    /// </summary>
    public enum IppTopKMode
    {
        /// <summary>
        /// Values are positional from zero and must stay in this order to match the native mode
        /// numbers.
        /// </summary>
        IppTopKAuto = 0,
        IppTopKDirect,
        IppTopKRadix,
    }
}
