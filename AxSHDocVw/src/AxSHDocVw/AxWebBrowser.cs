/*
 * Wraps the web browser ActiveX control in a Windows Forms AxHost and turns its COM events into
 * .NET events. AttachInterfaces casts the control to IWebBrowser2 and stores it in ocx. CreateSink
 * builds an AxWebBrowserEventMulticaster from this host and connects it to ocx's
 * DWebBrowserEvents2 connection point, so CreateSink depends on ocx being set first. It keeps the
 * cookie that DetachSink uses to disconnect. The internal RaiseOn methods, one per event, let code
 * in this assembly, such as the multicaster, fire the public events with a ready-made argument
 * object.
 */
using System;
using System.Windows.Forms;
using SHDocVw;

namespace AxSHDocVw
{
    /// <summary>
    /// Windows Forms host of the web browser ActiveX control. Each event of the control's
    /// DWebBrowserEvents2 interface is raised as a .NET event of the same name.
    /// </summary>
    public class AxWebBrowser : AxHost
    {
        /// <summary>
        /// Null until AttachInterfaces sets it from GetOcx. CreateSink passes it as the event
        /// source, so a sink created before that would have nothing to connect to.
        /// </summary>
        private IWebBrowser2 ocx;
        /// <summary>
        /// The sink handed to the connection point in CreateSink. It is built from this host so
        /// that calls made on it can reach the RaiseOn methods here.
        /// </summary>
        private AxWebBrowserEventMulticaster eventMulticaster;
        /// <summary>
        /// Holds the live connection to the control's event interface. It is non-null from
        /// CreateSink until DetachSink, and DetachSink treats null as nothing connected.
        /// </summary>
        private AxHost.ConnectionPointCookie cookie;

        /// <summary>
        /// Passes the control's class id string to AxHost, which creates the ActiveX control from
        /// it. The empty body means all further setup happens in the overrides at the end of the
        /// class.
        /// </summary>
        public AxWebBrowser() : base("8856f961-340a-11d0-a96b-00c04fd705a2")
        {
        }

        /// <summary>
        /// Public events, one per DWebBrowserEvents2 event. Each is raised only through its RaiseOn
        /// method below, and subscribers receive exactly the argument object that method was given.
        /// </summary>
        public event DWebBrowserEvents2_StatusTextChangeEventHandler StatusTextChange;
        public event DWebBrowserEvents2_ProgressChangeEventHandler ProgressChange;
        public event DWebBrowserEvents2_CommandStateChangeEventHandler CommandStateChange;
        /// <summary>
        /// DownloadBegin, DownloadComplete and OnQuit use plain EventHandler because their events
        /// carry no data. Their RaiseOn methods pass whatever EventArgs they get, EventArgs.Empty
        /// included, straight through.
        /// </summary>
        public event EventHandler DownloadBegin;
        public event EventHandler DownloadComplete;
        public event DWebBrowserEvents2_TitleChangeEventHandler TitleChange;
        public event DWebBrowserEvents2_PropertyChangeEventHandler PropertyChange;
        public event DWebBrowserEvents2_BeforeNavigate2EventHandler BeforeNavigate2;
        public event DWebBrowserEvents2_NewWindow2EventHandler NewWindow2;
        public event DWebBrowserEvents2_NavigateComplete2EventHandler NavigateComplete2;
        public event DWebBrowserEvents2_DocumentCompleteEventHandler DocumentComplete;
        public event EventHandler OnQuit;
        public event DWebBrowserEvents2_OnVisibleEventHandler OnVisible;
        public event DWebBrowserEvents2_OnToolBarEventHandler OnToolBar;
        public event DWebBrowserEvents2_OnMenuBarEventHandler OnMenuBar;
        public event DWebBrowserEvents2_OnStatusBarEventHandler OnStatusBar;
        public event DWebBrowserEvents2_OnFullScreenEventHandler OnFullScreen;
        public event DWebBrowserEvents2_OnTheaterModeEventHandler OnTheaterMode;
        public event DWebBrowserEvents2_WindowSetResizableEventHandler WindowSetResizable;
        public event DWebBrowserEvents2_WindowSetLeftEventHandler WindowSetLeft;
        public event DWebBrowserEvents2_WindowSetTopEventHandler WindowSetTop;
        public event DWebBrowserEvents2_WindowSetWidthEventHandler WindowSetWidth;
        public event DWebBrowserEvents2_WindowSetHeightEventHandler WindowSetHeight;
        public event DWebBrowserEvents2_WindowClosingEventHandler WindowClosing;
        public event DWebBrowserEvents2_ClientToHostWindowEventHandler ClientToHostWindow;
        public event DWebBrowserEvents2_SetSecureLockIconEventHandler SetSecureLockIcon;
        public event DWebBrowserEvents2_FileDownloadEventHandler FileDownload;
        public event DWebBrowserEvents2_NavigateErrorEventHandler NavigateError;
        public event DWebBrowserEvents2_PrintTemplateInstantiationEventHandler PrintTemplateInstantiation;
        public event DWebBrowserEvents2_PrintTemplateTeardownEventHandler PrintTemplateTeardown;
        public event DWebBrowserEvents2_UpdatePageStatusEventHandler UpdatePageStatus;
        public event DWebBrowserEvents2_PrivacyImpactedStateChangeEventHandler PrivacyImpactedStateChange;
        public event DWebBrowserEvents2_NewWindow3EventHandler NewWindow3;
        public event DWebBrowserEvents2_SetPhishingFilterStatusEventHandler SetPhishingFilterStatus;
        public event DWebBrowserEvents2_WindowStateChangedEventHandler WindowStateChanged;
        public event DWebBrowserEvents2_NewProcessEventHandler NewProcess;
        public event DWebBrowserEvents2_ThirdPartyUrlBlockedEventHandler ThirdPartyUrlBlocked;
        public event DWebBrowserEvents2_RedirectXDomainBlockedEventHandler RedirectXDomainBlocked;
        public event DWebBrowserEvents2_BeforeScriptExecuteEventHandler BeforeScriptExecute;
        public event DWebBrowserEvents2_WebWorkerStartedEventHandler WebWorkerStarted;
        public event DWebBrowserEvents2_WebWorkerFinsihedEventHandler WebWorkerFinsihed;

        /// <summary>
        /// The ?. operator means an event with no subscribers does nothing. It also reads the
        /// delegate once, so a handler removed on another thread between the check and the call
        /// cannot cause a NullReferenceException. Every RaiseOn method below follows this pattern.
        /// </summary>
        internal void RaiseOnStatusTextChange(object sender, DWebBrowserEvents2_StatusTextChangeEvent e)
        {
            this.StatusTextChange?.Invoke(sender, e);
        }

        internal void RaiseOnProgressChange(object sender, DWebBrowserEvents2_ProgressChangeEvent e)
        {
            this.ProgressChange?.Invoke(sender, e);
        }

        internal void RaiseOnCommandStateChange(object sender, DWebBrowserEvents2_CommandStateChangeEvent e)
        {
            this.CommandStateChange?.Invoke(sender, e);
        }

        internal void RaiseOnDownloadBegin(object sender, EventArgs e)
        {
            this.DownloadBegin?.Invoke(sender, e);
        }

        internal void RaiseOnDownloadComplete(object sender, EventArgs e)
        {
            this.DownloadComplete?.Invoke(sender, e);
        }

        internal void RaiseOnTitleChange(object sender, DWebBrowserEvents2_TitleChangeEvent e)
        {
            this.TitleChange?.Invoke(sender, e);
        }

        internal void RaiseOnPropertyChange(object sender, DWebBrowserEvents2_PropertyChangeEvent e)
        {
            this.PropertyChange?.Invoke(sender, e);
        }

        /// <summary>
        /// Handlers run in subscription order on one shared e, so a value written to e.cancel is
        /// visible to later handlers and to the caller once Invoke returns. For example, if the
        /// first handler sets cancel to true and a second sets it to false, e.cancel ends as false.
        /// An exception thrown by a handler stops the remaining handlers and reaches the caller.
        /// </summary>
        internal void RaiseOnBeforeNavigate2(object sender, DWebBrowserEvents2_BeforeNavigate2Event e)
        {
            this.BeforeNavigate2?.Invoke(sender, e);
        }

        /// <summary>
        /// NewWindow2 carries cancel and ppDisp on its argument object, so the same rule holds: the
        /// last handler to write a field decides the value left on e.
        /// </summary>
        internal void RaiseOnNewWindow2(object sender, DWebBrowserEvents2_NewWindow2Event e)
        {
            this.NewWindow2?.Invoke(sender, e);
        }

        internal void RaiseOnNavigateComplete2(object sender, DWebBrowserEvents2_NavigateComplete2Event e)
        {
            this.NavigateComplete2?.Invoke(sender, e);
        }

        internal void RaiseOnDocumentComplete(object sender, DWebBrowserEvents2_DocumentCompleteEvent e)
        {
            this.DocumentComplete?.Invoke(sender, e);
        }

        internal void RaiseOnOnQuit(object sender, EventArgs e)
        {
            this.OnQuit?.Invoke(sender, e);
        }

        internal void RaiseOnOnVisible(object sender, DWebBrowserEvents2_OnVisibleEvent e)
        {
            this.OnVisible?.Invoke(sender, e);
        }

        internal void RaiseOnOnToolBar(object sender, DWebBrowserEvents2_OnToolBarEvent e)
        {
            this.OnToolBar?.Invoke(sender, e);
        }

        internal void RaiseOnOnMenuBar(object sender, DWebBrowserEvents2_OnMenuBarEvent e)
        {
            this.OnMenuBar?.Invoke(sender, e);
        }

        internal void RaiseOnOnStatusBar(object sender, DWebBrowserEvents2_OnStatusBarEvent e)
        {
            this.OnStatusBar?.Invoke(sender, e);
        }

        internal void RaiseOnOnFullScreen(object sender, DWebBrowserEvents2_OnFullScreenEvent e)
        {
            this.OnFullScreen?.Invoke(sender, e);
        }

        internal void RaiseOnOnTheaterMode(object sender, DWebBrowserEvents2_OnTheaterModeEvent e)
        {
            this.OnTheaterMode?.Invoke(sender, e);
        }

        internal void RaiseOnWindowSetResizable(object sender, DWebBrowserEvents2_WindowSetResizableEvent e)
        {
            this.WindowSetResizable?.Invoke(sender, e);
        }

        internal void RaiseOnWindowSetLeft(object sender, DWebBrowserEvents2_WindowSetLeftEvent e)
        {
            this.WindowSetLeft?.Invoke(sender, e);
        }

        internal void RaiseOnWindowSetTop(object sender, DWebBrowserEvents2_WindowSetTopEvent e)
        {
            this.WindowSetTop?.Invoke(sender, e);
        }

        internal void RaiseOnWindowSetWidth(object sender, DWebBrowserEvents2_WindowSetWidthEvent e)
        {
            this.WindowSetWidth?.Invoke(sender, e);
        }

        internal void RaiseOnWindowSetHeight(object sender, DWebBrowserEvents2_WindowSetHeightEvent e)
        {
            this.WindowSetHeight?.Invoke(sender, e);
        }

        /// <summary>
        /// WindowClosing, FileDownload, NavigateError, NewWindow3 and NewProcess also carry a
        /// cancel field. The answer exists only on e after Invoke returns, not as a return value.
        /// </summary>
        internal void RaiseOnWindowClosing(object sender, DWebBrowserEvents2_WindowClosingEvent e)
        {
            this.WindowClosing?.Invoke(sender, e);
        }

        internal void RaiseOnClientToHostWindow(object sender, DWebBrowserEvents2_ClientToHostWindowEvent e)
        {
            this.ClientToHostWindow?.Invoke(sender, e);
        }

        internal void RaiseOnSetSecureLockIcon(object sender, DWebBrowserEvents2_SetSecureLockIconEvent e)
        {
            this.SetSecureLockIcon?.Invoke(sender, e);
        }

        internal void RaiseOnFileDownload(object sender, DWebBrowserEvents2_FileDownloadEvent e)
        {
            this.FileDownload?.Invoke(sender, e);
        }

        internal void RaiseOnNavigateError(object sender, DWebBrowserEvents2_NavigateErrorEvent e)
        {
            this.NavigateError?.Invoke(sender, e);
        }

        internal void RaiseOnPrintTemplateInstantiation(object sender, DWebBrowserEvents2_PrintTemplateInstantiationEvent e)
        {
            this.PrintTemplateInstantiation?.Invoke(sender, e);
        }

        internal void RaiseOnPrintTemplateTeardown(object sender, DWebBrowserEvents2_PrintTemplateTeardownEvent e)
        {
            this.PrintTemplateTeardown?.Invoke(sender, e);
        }

        internal void RaiseOnUpdatePageStatus(object sender, DWebBrowserEvents2_UpdatePageStatusEvent e)
        {
            this.UpdatePageStatus?.Invoke(sender, e);
        }

        internal void RaiseOnPrivacyImpactedStateChange(object sender, DWebBrowserEvents2_PrivacyImpactedStateChangeEvent e)
        {
            this.PrivacyImpactedStateChange?.Invoke(sender, e);
        }

        internal void RaiseOnNewWindow3(object sender, DWebBrowserEvents2_NewWindow3Event e)
        {
            this.NewWindow3?.Invoke(sender, e);
        }

        internal void RaiseOnSetPhishingFilterStatus(object sender, DWebBrowserEvents2_SetPhishingFilterStatusEvent e)
        {
            this.SetPhishingFilterStatus?.Invoke(sender, e);
        }

        internal void RaiseOnWindowStateChanged(object sender, DWebBrowserEvents2_WindowStateChangedEvent e)
        {
            this.WindowStateChanged?.Invoke(sender, e);
        }

        internal void RaiseOnNewProcess(object sender, DWebBrowserEvents2_NewProcessEvent e)
        {
            this.NewProcess?.Invoke(sender, e);
        }

        internal void RaiseOnThirdPartyUrlBlocked(object sender, DWebBrowserEvents2_ThirdPartyUrlBlockedEvent e)
        {
            this.ThirdPartyUrlBlocked?.Invoke(sender, e);
        }

        internal void RaiseOnRedirectXDomainBlocked(object sender, DWebBrowserEvents2_RedirectXDomainBlockedEvent e)
        {
            this.RedirectXDomainBlocked?.Invoke(sender, e);
        }

        internal void RaiseOnBeforeScriptExecute(object sender, DWebBrowserEvents2_BeforeScriptExecuteEvent e)
        {
            this.BeforeScriptExecute?.Invoke(sender, e);
        }

        internal void RaiseOnWebWorkerStarted(object sender, DWebBrowserEvents2_WebWorkerStartedEvent e)
        {
            this.WebWorkerStarted?.Invoke(sender, e);
        }

        /// <summary>
        /// Handlers of the WebWorkerStarted and WebWorkerFinsihed events can pair the two by the
        /// dwUniqueID each argument object carries.
        /// </summary>
        internal void RaiseOnWebWorkerFinsihed(object sender, DWebBrowserEvents2_WebWorkerFinsihedEvent e)
        {
            this.WebWorkerFinsihed?.Invoke(sender, e);
        }

        protected override void CreateSink()
        {
            this.eventMulticaster = new AxWebBrowserEventMulticaster(this);
            // ocx is the event source here and must already be set by AttachInterfaces. The sink
            // must implement DWebBrowserEvents2 for the connection to take its calls. The cookie
            // kept in the field is what lets DetachSink end this connection later.
            this.cookie = new AxHost.ConnectionPointCookie(this.ocx, this.eventMulticaster, typeof(DWebBrowserEvents2));
        }

        protected override void DetachSink()
        {
            // The null check makes DetachSink do nothing when no connection exists, including when
            // it is called a second time.
            if (this.cookie != null)
            {
                this.cookie.Disconnect();
                // Clearing the field after Disconnect keeps a later call from disconnecting the
                // same connection twice.
                this.cookie = null;
            }
        }

        protected override void AttachInterfaces()
        {
            // GetOcx returns the underlying control object. The cast throws InvalidCastException
            // if that object does not implement IWebBrowser2, leaving ocx unset.
            this.ocx = (IWebBrowser2)this.GetOcx();
        }
    }
}
