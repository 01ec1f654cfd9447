/*
 * Internal protocol tags for plain HTTP and WebSocket; HTTP is the zero default.
 */
namespace BestHTTP
{
    internal enum SupportedProtocols
    {
        HTTP,

        WebSocket
    }
}
