/*
 * Casts an untyped object to the NewWindow2 handler delegate; a wrong type throws
 * InvalidCastException, and null stays null.
 */
namespace BrowserInterop
{
    internal sealed class NewWindow2Casts
    {
        internal static AxSHDocVw.DWebBrowserEvents2_NewWindow2EventHandler AsNewWindow2Handler(object value)
        {
            return (AxSHDocVw.DWebBrowserEvents2_NewWindow2EventHandler)value;
        }
    }
}
