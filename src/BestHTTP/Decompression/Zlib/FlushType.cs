namespace BestHTTP.Decompression.Zlib
{
    /// <summary>
    /// Describes how inflate/deflate should handle flushing.
    /// </summary>
    public enum FlushType
    {
        /// <summary>
        /// Ordered from weakest to strongest flush; None is zero and the default.
        /// </summary>
        None,
        Partial,
        Sync,
        Full,
        Finish
    }
}
