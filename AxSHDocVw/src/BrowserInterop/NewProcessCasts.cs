/*
 * Casts an untyped object to the NewProcess handler delegate; a wrong type throws
 * InvalidCastException, and null stays null.
 */
namespace BrowserInterop
{
    internal sealed class NewProcessCasts
    {
        internal static AxSHDocVw.DWebBrowserEvents2_NewProcessEventHandler AsNewProcessHandler(object value)
        {
            return (AxSHDocVw.DWebBrowserEvents2_NewProcessEventHandler)value;
        }
    }
}
