/*
 * Casts an untyped object to the PrivacyImpactedStateChange handler delegate; an object of any
 * other type throws InvalidCastException, while null passes through as null.
 */
namespace BrowserInterop
{
    internal sealed class PrivacyImpactedStateChangeCasts
    {
        internal static AxSHDocVw.DWebBrowserEvents2_PrivacyImpactedStateChangeEventHandler AsPrivacyImpactedStateChangeHandler(object value)
        {
            return (AxSHDocVw.DWebBrowserEvents2_PrivacyImpactedStateChangeEventHandler)value;
        }
    }
}
