/*
 * Casts an untyped object to the PropertyChange handler delegate; a mismatched type throws
 * InvalidCastException, while null passes through as null.
 */
namespace BrowserInterop
{
    internal sealed class PropertyChangeCasts
    {
        internal static AxSHDocVw.DWebBrowserEvents2_PropertyChangeEventHandler AsPropertyChangeHandler(object value)
        {
            return (AxSHDocVw.DWebBrowserEvents2_PropertyChangeEventHandler)value;
        }
    }
}
