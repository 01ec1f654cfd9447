namespace BestHTTP.Decompression.Zlib
{
    /// <summary>
    /// A bunch of constants used in the Zlib interface. 
    /// </summary>
    internal enum ZlibStreamFlavor
    {
        /// <summary>
        /// Consecutive codes starting at 1950, not at zero.
        /// </summary>
        ZLIB = 1950,
        DEFLATE = 1951,
        GZIP = 1952
    }
}
