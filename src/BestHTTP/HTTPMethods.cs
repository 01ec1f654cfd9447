namespace BestHTTP
{
    /// <summary>
    /// All HTTP request's must use one of the defined HTTPMethods.
    /// </summary>
    public enum HTTPMethods
    {
        /// <summary>
        /// Get is zero and therefore the default method.
        /// </summary>
        Get, Head, Post, Put, Delete, // Minimal implementation
        Patch // WebDav (rfc5789)
    }
}
