/*
 * Turns the web browser control's COM event callbacks into .NET events on an owning AxWebBrowser,
 * plus a set of small static helpers. AxWebBrowserEventMulticaster implements DWebBrowserEvents2
 * and keeps a single piece of state, the parent control. Each callback packs its arguments into an
 * event-args object and hands it to the parent's matching RaiseOn method, with the parent as
 * sender. Callbacks that take ref parameters then copy the args object's fields back into those
 * parameters, so a handler's changes reach the code that fired the event. The BrowserInterop
 * classes each wrap one cast, allocation, comparison or type-handle lookup in an internal static
 * method.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.ComponentModel.Design;
using Microsoft.Win32;
using System.IO;
using System.Runtime.InteropServices.ComTypes;
using SHDocVw;

namespace AxSHDocVw
{
    /// <summary>
    /// With ClassInterfaceType.None no class interface is generated, so COM callers reach this sink
    /// only through the interfaces it implements, here DWebBrowserEvents2. Every method is virtual,
    /// so a subclass can override a single callback and still forward to the parent by calling the
    /// base method.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class AxWebBrowserEventMulticaster : DWebBrowserEvents2
    {
        /// <summary>
        /// The parent is set once, in the constructor, and never reassigned. Every callback
        /// dereferences it, so constructing the sink with null makes the first event throw
        /// NullReferenceException.
        /// </summary>
        private AxWebBrowser parent;
        /// <summary>
        /// The parent must already exist, because the sink raises every event through it. The
        /// parent is also passed as the sender, so handlers see the control, not this sink, as the
        /// source.
        /// </summary>
        public AxWebBrowserEventMulticaster(AxWebBrowser parent)
        {
            this.parent = parent;
        }
        /// <summary>
        /// Callbacks with only by-value parameters, such as this one, send data one way. Anything a
        /// handler changes on the args object is discarded once the RaiseOn call returns.
        /// </summary>
        public virtual void StatusTextChange(string text)
        {
            DWebBrowserEvents2_StatusTextChangeEvent e = new DWebBrowserEvents2_StatusTextChangeEvent(text);
            this.parent.RaiseOnStatusTextChange(this.parent, e);
        }
        public virtual void ProgressChange(int progress, int progressMax)
        {
            DWebBrowserEvents2_ProgressChangeEvent e = new DWebBrowserEvents2_ProgressChangeEvent(progress, progressMax);
            this.parent.RaiseOnProgressChange(this.parent, e);
        }
        public virtual void CommandStateChange(int command, bool enable)
        {
            DWebBrowserEvents2_CommandStateChangeEvent e = new DWebBrowserEvents2_CommandStateChangeEvent(command, enable);
            this.parent.RaiseOnCommandStateChange(this.parent, e);
        }
        /// <summary>
        /// This callback and the other parameterless ones raise with a fresh System.EventArgs. No
        /// event-specific args type is built because there is no data to carry.
        /// </summary>
        public virtual void DownloadBegin()
        {
            System.EventArgs e = new System.EventArgs();
            this.parent.RaiseOnDownloadBegin(this.parent, e);
        }
        public virtual void DownloadComplete()
        {
            System.EventArgs e = new System.EventArgs();
            this.parent.RaiseOnDownloadComplete(this.parent, e);
        }
        public virtual void TitleChange(string text)
        {
            DWebBrowserEvents2_TitleChangeEvent e = new DWebBrowserEvents2_TitleChangeEvent(text);
            this.parent.RaiseOnTitleChange(this.parent, e);
        }
        public virtual void PropertyChange(string szProperty)
        {
            DWebBrowserEvents2_PropertyChangeEvent e = new DWebBrowserEvents2_PropertyChangeEvent(szProperty);
            this.parent.RaiseOnPropertyChange(this.parent, e);
        }
        /// <summary>
        /// The args object is built from the current values of every parameter, including cancel. A
        /// handler therefore sees what earlier code already set, and can read or overwrite each
        /// field.
        /// </summary>
        public virtual void BeforeNavigate2(object pDisp, ref object uRL, ref object flags, ref object targetFrameName, ref object postData, ref object headers, ref bool cancel)
        {
            DWebBrowserEvents2_BeforeNavigate2Event e = new DWebBrowserEvents2_BeforeNavigate2Event(pDisp, uRL, flags, targetFrameName, postData, headers, cancel);
            this.parent.RaiseOnBeforeNavigate2(this.parent, e);
            // The write-backs run only after the RaiseOn call has returned, so each ref parameter
            // receives the last value any handler left on e. For example, if cancel arrives as
            // false and a handler sets e.cancel to true, cancel is true when this method returns.
            // pDisp is passed by value, so it is never written back.
            uRL = e.uRL;
            flags = e.flags;
            targetFrameName = e.targetFrameName;
            postData = e.postData;
            headers = e.headers;
            cancel = e.cancel;
        }
        /// <summary>
        /// Both parameters are ref, so a handler can replace e.ppDisp with another object, set
        /// e.cancel, or both. The caller then receives those values through the write-backs that
        /// follow.
        /// </summary>
        public virtual void NewWindow2(ref object ppDisp, ref bool cancel)
        {
            DWebBrowserEvents2_NewWindow2Event e = new DWebBrowserEvents2_NewWindow2Event(ppDisp, cancel);
            this.parent.RaiseOnNewWindow2(this.parent, e);
            ppDisp = e.ppDisp;
            cancel = e.cancel;
        }
        /// <summary>
        /// Only uRL is copied back, because pDisp is by value. If a handler leaves e.uRL untouched,
        /// uRL is reassigned to the same object it came in with.
        /// </summary>
        public virtual void NavigateComplete2(object pDisp, ref object uRL)
        {
            DWebBrowserEvents2_NavigateComplete2Event e = new DWebBrowserEvents2_NavigateComplete2Event(pDisp, uRL);
            this.parent.RaiseOnNavigateComplete2(this.parent, e);
            uRL = e.uRL;
        }
        /// <summary>
        /// The pattern matches NavigateComplete2: the args object carries pDisp and uRL, and only
        /// uRL flows back to the caller after the event is raised.
        /// </summary>
        public virtual void DocumentComplete(object pDisp, ref object uRL)
        {
            DWebBrowserEvents2_DocumentCompleteEvent e = new DWebBrowserEvents2_DocumentCompleteEvent(pDisp, uRL);
            this.parent.RaiseOnDocumentComplete(this.parent, e);
            uRL = e.uRL;
        }
        public virtual void OnQuit()
        {
            System.EventArgs e = new System.EventArgs();
            this.parent.RaiseOnOnQuit(this.parent, e);
        }
        public virtual void OnVisible(bool visible)
        {
            DWebBrowserEvents2_OnVisibleEvent e = new DWebBrowserEvents2_OnVisibleEvent(visible);
            this.parent.RaiseOnOnVisible(this.parent, e);
        }
        public virtual void OnToolBar(bool toolBar)
        {
            DWebBrowserEvents2_OnToolBarEvent e = new DWebBrowserEvents2_OnToolBarEvent(toolBar);
            this.parent.RaiseOnOnToolBar(this.parent, e);
        }
        public virtual void OnMenuBar(bool menuBar)
        {
            DWebBrowserEvents2_OnMenuBarEvent e = new DWebBrowserEvents2_OnMenuBarEvent(menuBar);
            this.parent.RaiseOnOnMenuBar(this.parent, e);
        }
        public virtual void OnStatusBar(bool statusBar)
        {
            DWebBrowserEvents2_OnStatusBarEvent e = new DWebBrowserEvents2_OnStatusBarEvent(statusBar);
            this.parent.RaiseOnOnStatusBar(this.parent, e);
        }
        public virtual void OnFullScreen(bool fullScreen)
        {
            DWebBrowserEvents2_OnFullScreenEvent e = new DWebBrowserEvents2_OnFullScreenEvent(fullScreen);
            this.parent.RaiseOnOnFullScreen(this.parent, e);
        }
        public virtual void OnTheaterMode(bool theaterMode)
        {
            DWebBrowserEvents2_OnTheaterModeEvent e = new DWebBrowserEvents2_OnTheaterModeEvent(theaterMode);
            this.parent.RaiseOnOnTheaterMode(this.parent, e);
        }
        public virtual void WindowSetResizable(bool resizable)
        {
            DWebBrowserEvents2_WindowSetResizableEvent e = new DWebBrowserEvents2_WindowSetResizableEvent(resizable);
            this.parent.RaiseOnWindowSetResizable(this.parent, e);
        }
        public virtual void WindowSetLeft(int left)
        {
            DWebBrowserEvents2_WindowSetLeftEvent e = new DWebBrowserEvents2_WindowSetLeftEvent(left);
            this.parent.RaiseOnWindowSetLeft(this.parent, e);
        }
        public virtual void WindowSetTop(int top)
        {
            DWebBrowserEvents2_WindowSetTopEvent e = new DWebBrowserEvents2_WindowSetTopEvent(top);
            this.parent.RaiseOnWindowSetTop(this.parent, e);
        }
        public virtual void WindowSetWidth(int width)
        {
            DWebBrowserEvents2_WindowSetWidthEvent e = new DWebBrowserEvents2_WindowSetWidthEvent(width);
            this.parent.RaiseOnWindowSetWidth(this.parent, e);
        }
        public virtual void WindowSetHeight(int height)
        {
            DWebBrowserEvents2_WindowSetHeightEvent e = new DWebBrowserEvents2_WindowSetHeightEvent(height);
            this.parent.RaiseOnWindowSetHeight(this.parent, e);
        }
        /// <summary>
        /// isChildWindow is input only. cancel is both passed in and written back, so a handler
        /// that sets e.cancel decides the final value, and with no change the incoming value is
        /// returned unchanged.
        /// </summary>
        public virtual void WindowClosing(bool isChildWindow, ref bool cancel)
        {
            DWebBrowserEvents2_WindowClosingEvent e = new DWebBrowserEvents2_WindowClosingEvent(isChildWindow, cancel);
            this.parent.RaiseOnWindowClosing(this.parent, e);
            cancel = e.cancel;
        }
        /// <summary>
        /// Both coordinates are in-out. For example, a call with cX = 800 and cY = 600, where a
        /// handler sets e.cX to 820, returns cX = 820 and cY = 600.
        /// </summary>
        public virtual void ClientToHostWindow(ref int cX, ref int cY)
        {
            DWebBrowserEvents2_ClientToHostWindowEvent e = new DWebBrowserEvents2_ClientToHostWindowEvent(cX, cY);
            this.parent.RaiseOnClientToHostWindow(this.parent, e);
            cX = e.cX;
            cY = e.cY;
        }
        public virtual void SetSecureLockIcon(int secureLockIcon)
        {
            DWebBrowserEvents2_SetSecureLockIconEvent e = new DWebBrowserEvents2_SetSecureLockIconEvent(secureLockIcon);
            this.parent.RaiseOnSetSecureLockIcon(this.parent, e);
        }
        /// <summary>
        /// activeDocument is input only. cancel round-trips through e.cancel the same way it does
        /// in WindowClosing.
        /// </summary>
        public virtual void FileDownload(bool activeDocument, ref bool cancel)
        {
            DWebBrowserEvents2_FileDownloadEvent e = new DWebBrowserEvents2_FileDownloadEvent(activeDocument, cancel);
            this.parent.RaiseOnFileDownload(this.parent, e);
            cancel = e.cancel;
        }
        /// <summary>
        /// pDisp is the only by-value parameter here. uRL, frame, statusCode and cancel are all
        /// copied back from e, so a handler may change any of them, including the status code
        /// object.
        /// </summary>
        public virtual void NavigateError(object pDisp, ref object uRL, ref object frame, ref object statusCode, ref bool cancel)
        {
            DWebBrowserEvents2_NavigateErrorEvent e = new DWebBrowserEvents2_NavigateErrorEvent(pDisp, uRL, frame, statusCode, cancel);
            this.parent.RaiseOnNavigateError(this.parent, e);
            uRL = e.uRL;
            frame = e.frame;
            statusCode = e.statusCode;
            cancel = e.cancel;
        }
        public virtual void PrintTemplateInstantiation(object pDisp)
        {
            DWebBrowserEvents2_PrintTemplateInstantiationEvent e = new DWebBrowserEvents2_PrintTemplateInstantiationEvent(pDisp);
            this.parent.RaiseOnPrintTemplateInstantiation(this.parent, e);
        }
        public virtual void PrintTemplateTeardown(object pDisp)
        {
            DWebBrowserEvents2_PrintTemplateTeardownEvent e = new DWebBrowserEvents2_PrintTemplateTeardownEvent(pDisp);
            this.parent.RaiseOnPrintTemplateTeardown(this.parent, e);
        }
        /// <summary>
        /// nPage and fDone are read from e after the event is raised and written back. pDisp is
        /// never returned.
        /// </summary>
        public virtual void UpdatePageStatus(object pDisp, ref object nPage, ref object fDone)
        {
            DWebBrowserEvents2_UpdatePageStatusEvent e = new DWebBrowserEvents2_UpdatePageStatusEvent(pDisp, nPage, fDone);
            this.parent.RaiseOnUpdatePageStatus(this.parent, e);
            nPage = e.nPage;
            fDone = e.fDone;
        }
        public virtual void PrivacyImpactedStateChange(bool bImpacted)
        {
            DWebBrowserEvents2_PrivacyImpactedStateChangeEvent e = new DWebBrowserEvents2_PrivacyImpactedStateChangeEvent(bImpacted);
            this.parent.RaiseOnPrivacyImpactedStateChange(this.parent, e);
        }
        /// <summary>
        /// Only ppDisp and cancel are ref and copied back. dwFlags, bstrUrlContext and bstrUrl are
        /// by value, so changing them on e has no effect outside this method.
        /// </summary>
        public virtual void NewWindow3(ref object ppDisp, ref bool cancel, uint dwFlags, string bstrUrlContext, string bstrUrl)
        {
            DWebBrowserEvents2_NewWindow3Event e = new DWebBrowserEvents2_NewWindow3Event(ppDisp, cancel, dwFlags, bstrUrlContext, bstrUrl);
            this.parent.RaiseOnNewWindow3(this.parent, e);
            ppDisp = e.ppDisp;
            cancel = e.cancel;
        }
        public virtual void SetPhishingFilterStatus(int phishingFilterStatus)
        {
            DWebBrowserEvents2_SetPhishingFilterStatusEvent e = new DWebBrowserEvents2_SetPhishingFilterStatusEvent(phishingFilterStatus);
            this.parent.RaiseOnSetPhishingFilterStatus(this.parent, e);
        }
        public virtual void WindowStateChanged(uint dwWindowStateFlags, uint dwValidFlagsMask)
        {
            DWebBrowserEvents2_WindowStateChangedEvent e = new DWebBrowserEvents2_WindowStateChangedEvent(dwWindowStateFlags, dwValidFlagsMask);
            this.parent.RaiseOnWindowStateChanged(this.parent, e);
        }
        /// <summary>
        /// lCauseFlag and pWB2 are input only. Only cancel is written back after the event is
        /// raised.
        /// </summary>
        public virtual void NewProcess(int lCauseFlag, object pWB2, ref bool cancel)
        {
            DWebBrowserEvents2_NewProcessEvent e = new DWebBrowserEvents2_NewProcessEvent(lCauseFlag, pWB2, cancel);
            this.parent.RaiseOnNewProcess(this.parent, e);
            cancel = e.cancel;
        }
        /// <summary>
        /// uRL is in-out and dwCount is by value, so only the URL value a handler leaves on e
        /// returns to the caller.
        /// </summary>
        public virtual void ThirdPartyUrlBlocked(ref object uRL, uint dwCount)
        {
            DWebBrowserEvents2_ThirdPartyUrlBlockedEvent e = new DWebBrowserEvents2_ThirdPartyUrlBlockedEvent(uRL, dwCount);
            this.parent.RaiseOnThirdPartyUrlBlocked(this.parent, e);
            uRL = e.uRL;
        }
        /// <summary>
        /// Four of the five parameters are ref and written back after the event is raised:
        /// startURL, redirectURL, frame and statusCode. pDisp is the only one passed by value.
        /// </summary>
        public virtual void RedirectXDomainBlocked(object pDisp, ref object startURL, ref object redirectURL, ref object frame, ref object statusCode)
        {
            DWebBrowserEvents2_RedirectXDomainBlockedEvent e = new DWebBrowserEvents2_RedirectXDomainBlockedEvent(pDisp, startURL, redirectURL, frame, statusCode);
            this.parent.RaiseOnRedirectXDomainBlocked(this.parent, e);
            startURL = e.startURL;
            redirectURL = e.redirectURL;
            frame = e.frame;
            statusCode = e.statusCode;
        }
        public virtual void BeforeScriptExecute(object pDispWindow)
        {
            DWebBrowserEvents2_BeforeScriptExecuteEvent e = new DWebBrowserEvents2_BeforeScriptExecuteEvent(pDispWindow);
            this.parent.RaiseOnBeforeScriptExecute(this.parent, e);
        }
        /// <summary>
        /// Both arguments are by value, so this event only notifies. The same holds for
        /// WebWorkerFinsihed below.
        /// </summary>
        public virtual void WebWorkerStarted(uint dwUniqueID, string bstrWorkerLabel)
        {
            DWebBrowserEvents2_WebWorkerStartedEvent e = new DWebBrowserEvents2_WebWorkerStartedEvent(dwUniqueID, bstrWorkerLabel);
            this.parent.RaiseOnWebWorkerStarted(this.parent, e);
        }
        public virtual void WebWorkerFinsihed(uint dwUniqueID)
        {
            DWebBrowserEvents2_WebWorkerFinsihedEvent e = new DWebBrowserEvents2_WebWorkerFinsihedEvent(dwUniqueID);
            this.parent.RaiseOnWebWorkerFinsihed(this.parent, e);
        }
    }
}
namespace BrowserInterop
{
    /// <summary>
    /// The *HandlerCast classes each return their argument as one specific delegate type. They use
    /// a direct cast, which throws InvalidCastException if the object is of a different type. A
    /// null argument is returned as null without throwing.
    /// </summary>
    internal sealed class WebWorkerStartedHandlerCast
    {
        internal static AxSHDocVw.DWebBrowserEvents2_WebWorkerStartedEventHandler ToWebWorkerStartedHandler(object value)
        {
            return (AxSHDocVw.DWebBrowserEvents2_WebWorkerStartedEventHandler)value;
        }
    }
    internal sealed class OnMenuBarHandlerCast
    {
        internal static AxSHDocVw.DWebBrowserEvents2_OnMenuBarEventHandler ToOnMenuBarHandler(object value)
        {
            return (AxSHDocVw.DWebBrowserEvents2_OnMenuBarEventHandler)value;
        }
    }
    internal sealed class WindowStateChangedHandlerCast
    {
        internal static AxSHDocVw.DWebBrowserEvents2_WindowStateChangedEventHandler ToWindowStateChangedHandler(object value)
        {
            return (AxSHDocVw.DWebBrowserEvents2_WindowStateChangedEventHandler)value;
        }
    }
    /// <summary>
    /// Returns a new zero-filled array of the requested size. A length of 0 gives an empty array,
    /// and a negative length makes the allocation throw OverflowException.
    /// </summary>
    internal sealed class ByteArrayFactory
    {
        internal static byte[] CreateBuffer(int length)
        {
            return new byte[length];
        }
    }
    internal sealed class ThirdPartyUrlBlockedHandlerCast
    {
        internal static AxSHDocVw.DWebBrowserEvents2_ThirdPartyUrlBlockedEventHandler ToThirdPartyUrlBlockedHandler(object value)
        {
            return (AxSHDocVw.DWebBrowserEvents2_ThirdPartyUrlBlockedEventHandler)value;
        }
    }
    /// <summary>
    /// Uses string.Concat(object, object), which treats a null argument as an empty string and
    /// otherwise uses each argument's ToString(). So ("a", null) gives "a" and (null, null) gives
    /// an empty string.
    /// </summary>
    internal sealed class StringConcatenator
    {
        internal static string Concatenate(object first, object second)
        {
            return string.Concat(first, second);
        }
    }
    internal sealed class WindowSetWidthHandlerCast
    {
        internal static AxSHDocVw.DWebBrowserEvents2_WindowSetWidthEventHandler ToWindowSetWidthHandler(object value)
        {
            return (AxSHDocVw.DWebBrowserEvents2_WindowSetWidthEventHandler)value;
        }
    }
    internal sealed class WindowSetHeightHandlerCast
    {
        internal static AxSHDocVw.DWebBrowserEvents2_WindowSetHeightEventHandler ToWindowSetHeightHandler(object value)
        {
            return (AxSHDocVw.DWebBrowserEvents2_WindowSetHeightEventHandler)value;
        }
    }
    internal sealed class WindowSetTopHandlerCast
    {
        internal static AxSHDocVw.DWebBrowserEvents2_WindowSetTopEventHandler ToWindowSetTopHandler(object value)
        {
            return (AxSHDocVw.DWebBrowserEvents2_WindowSetTopEventHandler)value;
        }
    }
    /// <summary>
    /// Uses the string == operator, an ordinal, case-sensitive comparison that tolerates null. Two
    /// nulls compare equal, and null against any non-null string, even an empty one, compares
    /// unequal.
    /// </summary>
    internal sealed class StringEqualityComparer
    {
        internal static bool AreEqual(string left, string right)
        {
            return left == right;
        }
    }
    internal sealed class OnTheaterModeHandlerCast
    {
        internal static AxSHDocVw.DWebBrowserEvents2_OnTheaterModeEventHandler ToOnTheaterModeHandler(object value)
        {
            return (AxSHDocVw.DWebBrowserEvents2_OnTheaterModeEventHandler)value;
        }
    }
    internal sealed class ClientToHostWindowHandlerCast
    {
        internal static AxSHDocVw.DWebBrowserEvents2_ClientToHostWindowEventHandler ToClientToHostWindowHandler(object value)
        {
            return (AxSHDocVw.DWebBrowserEvents2_ClientToHostWindowEventHandler)value;
        }
    }
    internal sealed class UpdatePageStatusHandlerCast
    {
        internal static AxSHDocVw.DWebBrowserEvents2_UpdatePageStatusEventHandler ToUpdatePageStatusHandler(object value)
        {
            return (AxSHDocVw.DWebBrowserEvents2_UpdatePageStatusEventHandler)value;
        }
    }
    internal sealed class BeforeScriptExecuteHandlerCast
    {
        internal static AxSHDocVw.DWebBrowserEvents2_BeforeScriptExecuteEventHandler ToBeforeScriptExecuteHandler(object value)
        {
            return (AxSHDocVw.DWebBrowserEvents2_BeforeScriptExecuteEventHandler)value;
        }
    }
    internal sealed class PrintTemplateTeardownHandlerCast
    {
        internal static AxSHDocVw.DWebBrowserEvents2_PrintTemplateTeardownEventHandler ToPrintTemplateTeardownHandler(object value)
        {
            return (AxSHDocVw.DWebBrowserEvents2_PrintTemplateTeardownEventHandler)value;
        }
    }
    internal sealed class OnFullScreenHandlerCast
    {
        internal static AxSHDocVw.DWebBrowserEvents2_OnFullScreenEventHandler ToOnFullScreenHandler(object value)
        {
            return (AxSHDocVw.DWebBrowserEvents2_OnFullScreenEventHandler)value;
        }
    }
    internal sealed class OnStatusBarHandlerCast
    {
        internal static AxSHDocVw.DWebBrowserEvents2_OnStatusBarEventHandler ToOnStatusBarHandler(object value)
        {
            return (AxSHDocVw.DWebBrowserEvents2_OnStatusBarEventHandler)value;
        }
    }
    /// <summary>
    /// A null array throws NullReferenceException when Length is read. Otherwise the non-negative
    /// int length converts to nuint without loss, so 3 elements gives 3.
    /// </summary>
    internal sealed class ArrayLengthReader
    {
        internal static nuint GetLength(string[] values)
        {
            return (nuint)values.Length;
        }
    }
    internal sealed class ProgressChangeHandlerCast
    {
        internal static AxSHDocVw.DWebBrowserEvents2_ProgressChangeEventHandler ToProgressChangeHandler(object value)
        {
            return (AxSHDocVw.DWebBrowserEvents2_ProgressChangeEventHandler)value;
        }
    }
    internal sealed class BeforeNavigate2HandlerCast
    {
        internal static AxSHDocVw.DWebBrowserEvents2_BeforeNavigate2EventHandler ToBeforeNavigate2Handler(object value)
        {
            return (AxSHDocVw.DWebBrowserEvents2_BeforeNavigate2EventHandler)value;
        }
    }
    /// <summary>
    /// A direct cast to the COM interface, which throws InvalidCastException if the object does not
    /// implement IWebBrowser2. Null passes through as null.
    /// </summary>
    internal sealed class WebBrowser2Cast
    {
        internal static SHDocVw.IWebBrowser2 ToWebBrowser2(object value)
        {
            return (SHDocVw.IWebBrowser2)value;
        }
    }
    internal sealed class WindowClosingHandlerCast
    {
        internal static AxSHDocVw.DWebBrowserEvents2_WindowClosingEventHandler ToWindowClosingHandler(object value)
        {
            return (AxSHDocVw.DWebBrowserEvents2_WindowClosingEventHandler)value;
        }
    }
    /// <summary>
    /// Unlike the other cast helpers, this one uses "as". Any object that is not a Stream,
    /// including null, yields null instead of throwing, so callers must check the result.
    /// </summary>
    internal sealed class StreamCast
    {
        internal static System.IO.Stream AsStream(object value)
        {
            return value as System.IO.Stream;
        }
    }
    internal sealed class TitleChangeHandlerCast
    {
        internal static AxSHDocVw.DWebBrowserEvents2_TitleChangeEventHandler ToTitleChangeHandler(object value)
        {
            return (AxSHDocVw.DWebBrowserEvents2_TitleChangeEventHandler)value;
        }
    }
    internal sealed class RedirectXDomainBlockedHandlerCast
    {
        internal static AxSHDocVw.DWebBrowserEvents2_RedirectXDomainBlockedEventHandler ToRedirectXDomainBlockedHandler(object value)
        {
            return (AxSHDocVw.DWebBrowserEvents2_RedirectXDomainBlockedEventHandler)value;
        }
    }
    /// <summary>
    /// Returns the runtime type handle of the DWebBrowserEvents2 interface, the same interface the
    /// sink above implements.
    /// </summary>
    internal sealed class DWebBrowserEvents2TypeHandleProvider
    {
        internal static System.RuntimeTypeHandle GetTypeHandle()
        {
            return typeof(SHDocVw.DWebBrowserEvents2).TypeHandle;
        }
    }
    internal sealed class SetSecureLockIconHandlerCast
    {
        internal static AxSHDocVw.DWebBrowserEvents2_SetSecureLockIconEventHandler ToSetSecureLockIconHandler(object value)
        {
            return (AxSHDocVw.DWebBrowserEvents2_SetSecureLockIconEventHandler)value;
        }
    }
    internal sealed class StatusTextChangeHandlerCast
    {
        internal static AxSHDocVw.DWebBrowserEvents2_StatusTextChangeEventHandler ToStatusTextChangeHandler(object value)
        {
            return (AxSHDocVw.DWebBrowserEvents2_StatusTextChangeEventHandler)value;
        }
    }
    /// <summary>
    /// Casts to the plain System.EventHandler delegate, the handler shape for events that the sink
    /// raises with a bare System.EventArgs, such as DownloadBegin or OnQuit.
    /// </summary>
    internal sealed class EventHandlerCast
    {
        internal static System.EventHandler ToEventHandler(object value)
        {
            return (System.EventHandler)value;
        }
    }
    internal sealed class WebWorkerFinishedHandlerCast
    {
        /// <summary>
        /// The method name differs from the delegate type it returns,
        /// DWebBrowserEvents2_WebWorkerFinsihedEventHandler. Callers find the method as
        /// WebWorkerFinishedHandlerCast.ToWebWorkerFinishedHandler.
        /// </summary>
        internal static AxSHDocVw.DWebBrowserEvents2_WebWorkerFinsihedEventHandler ToWebWorkerFinishedHandler(object value)
        {
            return (AxSHDocVw.DWebBrowserEvents2_WebWorkerFinsihedEventHandler)value;
        }
    }
    internal sealed class FileDownloadHandlerCast
    {
        internal static AxSHDocVw.DWebBrowserEvents2_FileDownloadEventHandler ToFileDownloadHandler(object value)
        {
            return (AxSHDocVw.DWebBrowserEvents2_FileDownloadEventHandler)value;
        }
    }
    /// <summary>
    /// Works the same way as DWebBrowserEvents2TypeHandleProvider, but returns the handle for
    /// IWebBrowser2, the interface that WebBrowser2Cast converts to.
    /// </summary>
    internal sealed class WebBrowser2TypeHandleProvider
    {
        internal static System.RuntimeTypeHandle GetTypeHandle()
        {
            return typeof(SHDocVw.IWebBrowser2).TypeHandle;
        }
    }
    internal sealed class CommandStateChangeHandlerCast
    {
        internal static AxSHDocVw.DWebBrowserEvents2_CommandStateChangeEventHandler ToCommandStateChangeHandler(object value)
        {
            return (AxSHDocVw.DWebBrowserEvents2_CommandStateChangeEventHandler)value;
        }
    }
    /// <summary>
    /// Like the other handler casts, a mismatched delegate type throws InvalidCastException and
    /// null is returned unchanged.
    /// </summary>
    internal sealed class OnVisibleHandlerCast
    {
        internal static AxSHDocVw.DWebBrowserEvents2_OnVisibleEventHandler ToOnVisibleHandler(object value)
        {
            return (AxSHDocVw.DWebBrowserEvents2_OnVisibleEventHandler)value;
        }
    }
}
