/*
 * Casts an untyped object to the PrintTemplateInstantiation handler delegate; an object of any
 * other type throws InvalidCastException, while null passes through as null.
 */
namespace BrowserInterop
{
    internal sealed class PrintTemplateInstantiationCasts
    {
        internal static AxSHDocVw.DWebBrowserEvents2_PrintTemplateInstantiationEventHandler AsPrintTemplateInstantiationHandler(object value)
        {
            return (AxSHDocVw.DWebBrowserEvents2_PrintTemplateInstantiationEventHandler)value;
        }
    }
}
