/*
 * Defines the callback shape for NewWindow2: the sender plus its event-argument object.
 */
namespace AxSHDocVw
{
    public delegate void DWebBrowserEvents2_NewWindow2EventHandler(object sender, DWebBrowserEvents2_NewWindow2Event e);
}
