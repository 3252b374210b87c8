namespace NORVOLOR.Intel.IPP
{
    /// <summary> Defines LZO1X ( LZO1X_11, LZO1X_12, LZO1X_999) algorithm subtypes
    /// Some subtypes have speed-optimized and memory-optimized implementations</summary>
    internal enum IppLZOMethod : int
    {
        /// <summary> Defines LZO1X_1 algorithm with fast single-threading implementation</summary>
        LZO1XST = 0,

        /// <summary> Defines LZO1X_1 algorithm with fast multi-threading implementation</summary>
        LZO1XMT = 1,

        /// <summary> Defines LZO1X_1 algorithm with lower memory usage and with decreasing performance</summary>
        LZO1X1ST = 2
    }
}
