/*
 * Casts an untyped object to the WindowSetLeft handler delegate; a mismatched type throws
 * InvalidCastException, while null passes through as null.
 */
namespace BrowserInterop
{
    internal sealed class WindowSetLeftCasts
    {
        internal static AxSHDocVw.DWebBrowserEvents2_WindowSetLeftEventHandler AsWindowSetLeftHandler(object value)
        {
            return (AxSHDocVw.DWebBrowserEvents2_WindowSetLeftEventHandler)value;
        }
    }
}
