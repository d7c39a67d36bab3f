// Stand-in for the interfaces of the Windows browser's type library (SHDocVw), which this machine
// lacks. It declares only what AxSHDocVw uses: the DWebBrowserEvents2 event interface, with the
// methods AxWebBrowserEventMulticaster implements, and IWebBrowser2 as the control's interface.
using System.Runtime.InteropServices;

namespace SHDocVw
{
    [ComImport]
    [Guid("34A715A0-6587-11D0-924A-0020AFC7AC4D")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface DWebBrowserEvents2
    {
        /// <summary>
        /// Declared without DispId attributes, unlike the interop assembly's DWebBrowserEvents2,
        /// whose members each carry the dispatch ID the browser fires that event by.
        /// </summary>
        void StatusTextChange(string text);
        void ProgressChange(int progress, int progressMax);
        void CommandStateChange(int command, bool enable);
        void DownloadBegin();
        void DownloadComplete();
        void TitleChange(string text);
        void PropertyChange(string szProperty);
        void BeforeNavigate2(object pDisp, ref object uRL, ref object flags, ref object targetFrameName, ref object postData, ref object headers, ref bool cancel);
        void NewWindow2(ref object ppDisp, ref bool cancel);
        void NavigateComplete2(object pDisp, ref object uRL);
        void DocumentComplete(object pDisp, ref object uRL);
        void OnQuit();
        void OnVisible(bool visible);
        void OnToolBar(bool toolBar);
        void OnMenuBar(bool menuBar);
        void OnStatusBar(bool statusBar);
        void OnFullScreen(bool fullScreen);
        void OnTheaterMode(bool theaterMode);
        void WindowSetResizable(bool resizable);
        void WindowSetLeft(int left);
        void WindowSetTop(int top);
        void WindowSetWidth(int width);
        void WindowSetHeight(int height);
        void WindowClosing(bool isChildWindow, ref bool cancel);
        void ClientToHostWindow(ref int cX, ref int cY);
        void SetSecureLockIcon(int secureLockIcon);
        void FileDownload(bool activeDocument, ref bool cancel);
        void NavigateError(object pDisp, ref object uRL, ref object frame, ref object statusCode, ref bool cancel);
        void PrintTemplateInstantiation(object pDisp);
        void PrintTemplateTeardown(object pDisp);
        void UpdatePageStatus(object pDisp, ref object nPage, ref object fDone);
        void PrivacyImpactedStateChange(bool bImpacted);
        void NewWindow3(ref object ppDisp, ref bool cancel, uint dwFlags, string bstrUrlContext, string bstrUrl);
        void SetPhishingFilterStatus(int phishingFilterStatus);
        void WindowStateChanged(uint dwWindowStateFlags, uint dwValidFlagsMask);
        void NewProcess(int lCauseFlag, object pWB2, ref bool cancel);
        void ThirdPartyUrlBlocked(ref object uRL, uint dwCount);
        void RedirectXDomainBlocked(object pDisp, ref object startURL, ref object redirectURL, ref object frame, ref object statusCode);
        void BeforeScriptExecute(object pDispWindow);
        void WebWorkerStarted(uint dwUniqueID, string bstrWorkerLabel);
        void WebWorkerFinsihed(uint dwUniqueID);
    }

    /// <summary>
    /// Declares no members, unlike the real IWebBrowser2, which exposes Navigate and the browser's
    /// other methods and properties.
    /// </summary>
    [ComImport]
    [Guid("D30C1661-CDAF-11D0-8A3E-00C04FC9E26E")]
    public interface IWebBrowser2
    {
    }
}
