/*
 * Casts an untyped object to the OnToolBar handler delegate; a wrong type throws
 * InvalidCastException, and null stays null.
 */
namespace BrowserInterop
{
    internal sealed class OnToolBarCasts
    {
        internal static AxSHDocVw.DWebBrowserEvents2_OnToolBarEventHandler AsOnToolBarHandler(object value)
        {
            return (AxSHDocVw.DWebBrowserEvents2_OnToolBarEventHandler)value;
        }
    }
}
