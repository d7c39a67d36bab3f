/*
 * Casts an untyped object to the WindowSetResizable handler delegate; an object of another type
 * throws InvalidCastException, while null passes through as null.
 */
namespace BrowserInterop
{
    internal sealed class WindowSetResizableCasts
    {
        internal static AxSHDocVw.DWebBrowserEvents2_WindowSetResizableEventHandler AsWindowSetResizableHandler(object value)
        {
            return (AxSHDocVw.DWebBrowserEvents2_WindowSetResizableEventHandler)value;
        }
    }
}
