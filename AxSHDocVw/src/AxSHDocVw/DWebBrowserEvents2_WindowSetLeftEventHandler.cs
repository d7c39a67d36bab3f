/*
 * Defines the callback shape for WindowSetLeft: the sender plus its event-argument object.
 */
namespace AxSHDocVw
{
    public delegate void DWebBrowserEvents2_WindowSetLeftEventHandler(object sender, DWebBrowserEvents2_WindowSetLeftEvent e);
}
