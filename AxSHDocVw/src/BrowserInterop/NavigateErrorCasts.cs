/*
 * Casts an untyped object to the NavigateError handler delegate; a mismatched type throws
 * InvalidCastException, while null passes through as null.
 */
namespace BrowserInterop
{
    internal sealed class NavigateErrorCasts
    {
        internal static AxSHDocVw.DWebBrowserEvents2_NavigateErrorEventHandler AsNavigateErrorHandler(object value)
        {
            return (AxSHDocVw.DWebBrowserEvents2_NavigateErrorEventHandler)value;
        }
    }
}
