/*
 * Status values for a compression step: more input needed, block done, finish started, finish
 * done.
 */
namespace BestHTTP.Decompression.Zlib
{
    internal enum BlockState
    {
        NeedMore, 
        BlockDone, 
        FinishStarted, 
        FinishDone,
    }
}
