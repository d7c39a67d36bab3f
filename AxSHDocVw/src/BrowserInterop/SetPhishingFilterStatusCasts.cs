/*
 * Casts an untyped object to the SetPhishingFilterStatus handler delegate; an object of any other
 * type throws InvalidCastException, while null passes through as null.
 */
namespace BrowserInterop
{
    internal sealed class SetPhishingFilterStatusCasts
    {
        internal static AxSHDocVw.DWebBrowserEvents2_SetPhishingFilterStatusEventHandler AsSetPhishingFilterStatusHandler(object value)
        {
            return (AxSHDocVw.DWebBrowserEvents2_SetPhishingFilterStatusEventHandler)value;
        }
    }
}
