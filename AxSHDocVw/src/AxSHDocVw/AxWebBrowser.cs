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
        private IWebBrowser2 ocx;
        private AxWebBrowserEventMulticaster eventMulticaster;
        private AxHost.ConnectionPointCookie cookie;

        public AxWebBrowser() : base("8856f961-340a-11d0-a96b-00c04fd705a2")
        {
        }

        public event DWebBrowserEvents2_StatusTextChangeEventHandler StatusTextChange;
        public event DWebBrowserEvents2_ProgressChangeEventHandler ProgressChange;
        public event DWebBrowserEvents2_CommandStateChangeEventHandler CommandStateChange;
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

        internal void c11a595a976b42102de90f558d50dfaba(object sender, DWebBrowserEvents2_StatusTextChangeEvent e)
        {
            this.StatusTextChange?.Invoke(sender, e);
        }

        internal void cc70713703aa1971f9ce4c00f9827ab34(object sender, DWebBrowserEvents2_ProgressChangeEvent e)
        {
            this.ProgressChange?.Invoke(sender, e);
        }

        internal void c76e7d761081ddfff1d5662cff397dbcc(object sender, DWebBrowserEvents2_CommandStateChangeEvent e)
        {
            this.CommandStateChange?.Invoke(sender, e);
        }

        internal void c36ae6e231153e9ae20a75ff7672d19e5(object sender, EventArgs e)
        {
            this.DownloadBegin?.Invoke(sender, e);
        }

        internal void c835d10f9a47c17aa37f76065bf5b39e8(object sender, EventArgs e)
        {
            this.DownloadComplete?.Invoke(sender, e);
        }

        internal void c9848aaaee2a584511bbfd72bb4311cd9(object sender, DWebBrowserEvents2_TitleChangeEvent e)
        {
            this.TitleChange?.Invoke(sender, e);
        }

        internal void cb876f7a6015009b0a209d5bfc07975b6(object sender, DWebBrowserEvents2_PropertyChangeEvent e)
        {
            this.PropertyChange?.Invoke(sender, e);
        }

        internal void cdfef76b01f98670a58f254441934733a(object sender, DWebBrowserEvents2_BeforeNavigate2Event e)
        {
            this.BeforeNavigate2?.Invoke(sender, e);
        }

        internal void c59289afbc2e0327084b07eee3fe7b8db(object sender, DWebBrowserEvents2_NewWindow2Event e)
        {
            this.NewWindow2?.Invoke(sender, e);
        }

        internal void c99a60f10587c9752731c6cb99b453660(object sender, DWebBrowserEvents2_NavigateComplete2Event e)
        {
            this.NavigateComplete2?.Invoke(sender, e);
        }

        internal void cdccd8847ea6fa215e1fec28eb0fe547a(object sender, DWebBrowserEvents2_DocumentCompleteEvent e)
        {
            this.DocumentComplete?.Invoke(sender, e);
        }

        internal void c12e8e12cd7ce90d71582a28f243d93cd(object sender, EventArgs e)
        {
            this.OnQuit?.Invoke(sender, e);
        }

        internal void c7d6ae04cb949ef7ce11c3e9239e07883(object sender, DWebBrowserEvents2_OnVisibleEvent e)
        {
            this.OnVisible?.Invoke(sender, e);
        }

        internal void c2e17b1868f61a26f12c7ce785254a73e(object sender, DWebBrowserEvents2_OnToolBarEvent e)
        {
            this.OnToolBar?.Invoke(sender, e);
        }

        internal void cb9049eca16b58b034134f39672fd38d6(object sender, DWebBrowserEvents2_OnMenuBarEvent e)
        {
            this.OnMenuBar?.Invoke(sender, e);
        }

        internal void c6fedf06276af8e3a0692263a2afe37f1(object sender, DWebBrowserEvents2_OnStatusBarEvent e)
        {
            this.OnStatusBar?.Invoke(sender, e);
        }

        internal void c5c7d725b735c3f5f5af6a79a41b02a97(object sender, DWebBrowserEvents2_OnFullScreenEvent e)
        {
            this.OnFullScreen?.Invoke(sender, e);
        }

        internal void cec0be9f6d0c6edbe26f7a47334d515df(object sender, DWebBrowserEvents2_OnTheaterModeEvent e)
        {
            this.OnTheaterMode?.Invoke(sender, e);
        }

        internal void c2c76702fc22eecda5e09210f47ffa479(object sender, DWebBrowserEvents2_WindowSetResizableEvent e)
        {
            this.WindowSetResizable?.Invoke(sender, e);
        }

        internal void c36acf490ef3f72f3550f341d952c9b19(object sender, DWebBrowserEvents2_WindowSetLeftEvent e)
        {
            this.WindowSetLeft?.Invoke(sender, e);
        }

        internal void c009e3ea8f52851dbf44063c571a4ce18(object sender, DWebBrowserEvents2_WindowSetTopEvent e)
        {
            this.WindowSetTop?.Invoke(sender, e);
        }

        internal void c9a5a840000a10a6055b76a9b1b0ab5eb(object sender, DWebBrowserEvents2_WindowSetWidthEvent e)
        {
            this.WindowSetWidth?.Invoke(sender, e);
        }

        internal void c263bc1458bbc9601f1096cc7cef7fb51(object sender, DWebBrowserEvents2_WindowSetHeightEvent e)
        {
            this.WindowSetHeight?.Invoke(sender, e);
        }

        internal void c4d4f90df05b95cca1cc981ae5a4113fc(object sender, DWebBrowserEvents2_WindowClosingEvent e)
        {
            this.WindowClosing?.Invoke(sender, e);
        }

        internal void c8e6e99c1dfa0cd8e13b65c61ffe8468f(object sender, DWebBrowserEvents2_ClientToHostWindowEvent e)
        {
            this.ClientToHostWindow?.Invoke(sender, e);
        }

        internal void c5f32336b2f180f54a103798ec967c32a(object sender, DWebBrowserEvents2_SetSecureLockIconEvent e)
        {
            this.SetSecureLockIcon?.Invoke(sender, e);
        }

        internal void cfc97f5b28f5ffdc17b18b4cb6048708a(object sender, DWebBrowserEvents2_FileDownloadEvent e)
        {
            this.FileDownload?.Invoke(sender, e);
        }

        internal void cc07e3ba8e6ffb4ee4860da40ceb0603f(object sender, DWebBrowserEvents2_NavigateErrorEvent e)
        {
            this.NavigateError?.Invoke(sender, e);
        }

        internal void c498c936b7b403e5c556d3c3186f20dce(object sender, DWebBrowserEvents2_PrintTemplateInstantiationEvent e)
        {
            this.PrintTemplateInstantiation?.Invoke(sender, e);
        }

        internal void c71ea1cd1759f76e8baad360b52a76bc4(object sender, DWebBrowserEvents2_PrintTemplateTeardownEvent e)
        {
            this.PrintTemplateTeardown?.Invoke(sender, e);
        }

        internal void ce0a03332b868b7f0e406c12c98958efc(object sender, DWebBrowserEvents2_UpdatePageStatusEvent e)
        {
            this.UpdatePageStatus?.Invoke(sender, e);
        }

        internal void c37419d68292cdb30af29fc5ed6e40c3b(object sender, DWebBrowserEvents2_PrivacyImpactedStateChangeEvent e)
        {
            this.PrivacyImpactedStateChange?.Invoke(sender, e);
        }

        internal void c8ca508bc60ed947470c2d948ab7905c7(object sender, DWebBrowserEvents2_NewWindow3Event e)
        {
            this.NewWindow3?.Invoke(sender, e);
        }

        internal void c7db262d2ba051ad7c59ed8b4a225a99a(object sender, DWebBrowserEvents2_SetPhishingFilterStatusEvent e)
        {
            this.SetPhishingFilterStatus?.Invoke(sender, e);
        }

        internal void ca3028b369ab6afa8aa9ec194e8954d6d(object sender, DWebBrowserEvents2_WindowStateChangedEvent e)
        {
            this.WindowStateChanged?.Invoke(sender, e);
        }

        internal void c629b97ab8b8b08b919d2197459f268e6(object sender, DWebBrowserEvents2_NewProcessEvent e)
        {
            this.NewProcess?.Invoke(sender, e);
        }

        internal void c930f6724bfcddb20be411e00887afc50(object sender, DWebBrowserEvents2_ThirdPartyUrlBlockedEvent e)
        {
            this.ThirdPartyUrlBlocked?.Invoke(sender, e);
        }

        internal void c9388e15c130f30ac2b164bc1ab61d3e3(object sender, DWebBrowserEvents2_RedirectXDomainBlockedEvent e)
        {
            this.RedirectXDomainBlocked?.Invoke(sender, e);
        }

        internal void ca5925121a566981b1e4fe243ff860c89(object sender, DWebBrowserEvents2_BeforeScriptExecuteEvent e)
        {
            this.BeforeScriptExecute?.Invoke(sender, e);
        }

        internal void c1b234f3df75bc8b02469bb23183b9518(object sender, DWebBrowserEvents2_WebWorkerStartedEvent e)
        {
            this.WebWorkerStarted?.Invoke(sender, e);
        }

        internal void cfc5168afe07a4e3b2574ddf428a6c739(object sender, DWebBrowserEvents2_WebWorkerFinsihedEvent e)
        {
            this.WebWorkerFinsihed?.Invoke(sender, e);
        }

        protected override void CreateSink()
        {
            this.eventMulticaster = new AxWebBrowserEventMulticaster(this);
            this.cookie = new AxHost.ConnectionPointCookie(this.ocx, this.eventMulticaster, typeof(DWebBrowserEvents2));
        }

        protected override void DetachSink()
        {
            if (this.cookie != null)
            {
                this.cookie.Disconnect();
                this.cookie = null;
            }
        }

        protected override void AttachInterfaces()
        {
            this.ocx = (IWebBrowser2)this.GetOcx();
        }
    }
}
