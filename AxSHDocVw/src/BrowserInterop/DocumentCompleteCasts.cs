/*
 * Casts an untyped object to the DocumentComplete handler delegate; a mismatched type throws
 * InvalidCastException, while null passes through as null.
 */
namespace BrowserInterop
{
    internal sealed class DocumentCompleteCasts
    {
        internal static AxSHDocVw.DWebBrowserEvents2_DocumentCompleteEventHandler AsDocumentCompleteHandler(object value)
        {
            return (AxSHDocVw.DWebBrowserEvents2_DocumentCompleteEventHandler)value;
        }
    }
}
