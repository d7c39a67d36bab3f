/*
 * Casts an untyped object to the NewWindow3 handler delegate; a wrong type throws
 * InvalidCastException, and null stays null.
 */
namespace BrowserInterop
{
    internal sealed class NewWindow3Casts
    {
        internal static AxSHDocVw.DWebBrowserEvents2_NewWindow3EventHandler AsNewWindow3Handler(object value)
        {
            return (AxSHDocVw.DWebBrowserEvents2_NewWindow3EventHandler)value;
        }
    }
}
