/*
 * Holds one static MemoryStream shared across the process, null until something assigns it.
 */
namespace BrowserInterop
{
    internal sealed class EmbeddedStreams
    {
        internal static System.IO.MemoryStream Stream;
    }
}
