/*
 * Casts an untyped object to the NavigateComplete2 handler delegate; a mismatched type throws
 * InvalidCastException, while null passes through as null.
 */
namespace BrowserInterop
{
    internal sealed class NavigateComplete2Casts
    {
        internal static AxSHDocVw.DWebBrowserEvents2_NavigateComplete2EventHandler AsNavigateComplete2Handler(object value)
        {
            return (AxSHDocVw.DWebBrowserEvents2_NavigateComplete2EventHandler)value;
        }
    }
}
