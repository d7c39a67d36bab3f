/*
 * Holds one static byte array shared across the process, null until something assigns it.
 */
namespace BrowserInterop
{
    internal sealed class EmbeddedBytes
    {
        internal static byte[] Data;
    }
}
