/*
 * Argument objects for the DWebBrowserEvents2 events that carry data, one class per event, each
 * named after its event. Each class has public fields and one constructor that copies every
 * parameter into the field of the same name with no checks, so nulls, zeros and any other values
 * pass through unchanged. Because these are classes, one instance is shared by all handlers of an
 * event and by the code that raised it. A field a handler writes, such as cancel, can therefore be
 * read back from that instance afterwards. Fields typed object hold whatever was passed and must
 * be cast to use, as a handler casting uRL to string does.
 */
namespace AxSHDocVw
{
    /// <summary>
    /// text may be null or empty, since the constructor stores it unchecked. A handler that prints
    /// or compares it should allow for both.
    /// </summary>
    public class DWebBrowserEvents2_StatusTextChangeEvent
    {
        public string text;

        public DWebBrowserEvents2_StatusTextChangeEvent(string text)
        {
            this.text = text;
        }
    }

    /// <summary>
    /// progress and progressMax are two independent ints with no relation enforced. A handler
    /// computing progress * 100 / progressMax gets 50 for 50 and 100, but must handle a progressMax
    /// of 0 itself, because integer division by zero throws DivideByZeroException.
    /// </summary>
    public class DWebBrowserEvents2_ProgressChangeEvent
    {
        public int progress;
        public int progressMax;

        public DWebBrowserEvents2_ProgressChangeEvent(int progress, int progressMax)
        {
            this.progress = progress;
            this.progressMax = progressMax;
        }
    }

    /// <summary>
    /// command is stored as a raw int; the class gives its values no names, so handlers compare it
    /// against the codes themselves and read enable alongside it.
    /// </summary>
    public class DWebBrowserEvents2_CommandStateChangeEvent
    {
        public int command;
        public bool enable;

        public DWebBrowserEvents2_CommandStateChangeEvent(int command, bool enable)
        {
            this.command = command;
            this.enable = enable;
        }
    }

    public class DWebBrowserEvents2_TitleChangeEvent
    {
        public string text;

        public DWebBrowserEvents2_TitleChangeEvent(string text)
        {
            this.text = text;
        }
    }

    public class DWebBrowserEvents2_PropertyChangeEvent
    {
        public string szProperty;

        public DWebBrowserEvents2_PropertyChangeEvent(string szProperty)
        {
            this.szProperty = szProperty;
        }
    }

    /// <summary>
    /// Only cancel is typed. Every other field is object, so a uRL passed as a string reads back as
    /// that string after a cast, flags passed as 0 reads back as a boxed int, and targetFrameName,
    /// postData and headers may be null.
    /// </summary>
    public class DWebBrowserEvents2_BeforeNavigate2Event
    {
        public object pDisp;
        public object uRL;
        public object flags;
        public object targetFrameName;
        public object postData;
        public object headers;
        /// <summary>
        /// Starts at the value the raiser passed in. Handlers set it to true to ask that the
        /// navigation not go ahead, and the raiser can read the final value from this instance.
        /// </summary>
        public bool cancel;

        public DWebBrowserEvents2_BeforeNavigate2Event(object pDisp, object uRL, object flags, object targetFrameName, object postData, object headers, bool cancel)
        {
            this.pDisp = pDisp;
            this.uRL = uRL;
            this.flags = flags;
            this.targetFrameName = targetFrameName;
            this.postData = postData;
            this.headers = headers;
            this.cancel = cancel;
        }
    }

    /// <summary>
    /// Both ppDisp and cancel are public fields a handler can overwrite. The raiser can read either
    /// back from the same instance.
    /// </summary>
    public class DWebBrowserEvents2_NewWindow2Event
    {
        public object ppDisp;
        public bool cancel;

        public DWebBrowserEvents2_NewWindow2Event(object ppDisp, bool cancel)
        {
            this.ppDisp = ppDisp;
            this.cancel = cancel;
        }
    }

    /// <summary>
    /// Same two fields as DocumentCompleteEvent. uRL is object, not string, so it needs a cast
    /// before use as text, and a cast to string of a non-string value throws InvalidCastException.
    /// </summary>
    public class DWebBrowserEvents2_NavigateComplete2Event
    {
        public object pDisp;
        public object uRL;

        public DWebBrowserEvents2_NavigateComplete2Event(object pDisp, object uRL)
        {
            this.pDisp = pDisp;
            this.uRL = uRL;
        }
    }

    public class DWebBrowserEvents2_DocumentCompleteEvent
    {
        public object pDisp;
        public object uRL;

        public DWebBrowserEvents2_DocumentCompleteEvent(object pDisp, object uRL)
        {
            this.pDisp = pDisp;
            this.uRL = uRL;
        }
    }

    public class DWebBrowserEvents2_OnVisibleEvent
    {
        public bool visible;

        public DWebBrowserEvents2_OnVisibleEvent(bool visible)
        {
            this.visible = visible;
        }
    }

    public class DWebBrowserEvents2_OnToolBarEvent
    {
        public bool toolBar;

        public DWebBrowserEvents2_OnToolBarEvent(bool toolBar)
        {
            this.toolBar = toolBar;
        }
    }

    public class DWebBrowserEvents2_OnMenuBarEvent
    {
        public bool menuBar;

        public DWebBrowserEvents2_OnMenuBarEvent(bool menuBar)
        {
            this.menuBar = menuBar;
        }
    }

    public class DWebBrowserEvents2_OnStatusBarEvent
    {
        public bool statusBar;

        public DWebBrowserEvents2_OnStatusBarEvent(bool statusBar)
        {
            this.statusBar = statusBar;
        }
    }

    public class DWebBrowserEvents2_OnFullScreenEvent
    {
        public bool fullScreen;

        public DWebBrowserEvents2_OnFullScreenEvent(bool fullScreen)
        {
            this.fullScreen = fullScreen;
        }
    }

    public class DWebBrowserEvents2_OnTheaterModeEvent
    {
        public bool theaterMode;

        public DWebBrowserEvents2_OnTheaterModeEvent(bool theaterMode)
        {
            this.theaterMode = theaterMode;
        }
    }

    public class DWebBrowserEvents2_WindowSetResizableEvent
    {
        public bool resizable;

        public DWebBrowserEvents2_WindowSetResizableEvent(bool resizable)
        {
            this.resizable = resizable;
        }
    }

    /// <summary>
    /// WindowSetLeft, WindowSetTop, WindowSetWidth and WindowSetHeight each carry a single int. A
    /// handler given width 800 and height 600 receives them as two separate events and two separate
    /// objects.
    /// </summary>
    public class DWebBrowserEvents2_WindowSetLeftEvent
    {
        public int left;

        public DWebBrowserEvents2_WindowSetLeftEvent(int left)
        {
            this.left = left;
        }
    }

    public class DWebBrowserEvents2_WindowSetTopEvent
    {
        public int top;

        public DWebBrowserEvents2_WindowSetTopEvent(int top)
        {
            this.top = top;
        }
    }

    public class DWebBrowserEvents2_WindowSetWidthEvent
    {
        public int width;

        public DWebBrowserEvents2_WindowSetWidthEvent(int width)
        {
            this.width = width;
        }
    }

    public class DWebBrowserEvents2_WindowSetHeightEvent
    {
        public int height;

        public DWebBrowserEvents2_WindowSetHeightEvent(int height)
        {
            this.height = height;
        }
    }

    /// <summary>
    /// isChildWindow is data from the raiser; cancel is the handler's answer, left on this
    /// instance.
    /// </summary>
    public class DWebBrowserEvents2_WindowClosingEvent
    {
        public bool isChildWindow;
        public bool cancel;

        public DWebBrowserEvents2_WindowClosingEvent(bool isChildWindow, bool cancel)
        {
            this.isChildWindow = isChildWindow;
            this.cancel = cancel;
        }
    }

    /// <summary>
    /// cX and cY are plain fields a handler may change. A handler adding 20 to an incoming cY of
    /// 600 leaves 620 on this object for the raiser to read.
    /// </summary>
    public class DWebBrowserEvents2_ClientToHostWindowEvent
    {
        public int cX;
        public int cY;

        public DWebBrowserEvents2_ClientToHostWindowEvent(int cX, int cY)
        {
            this.cX = cX;
            this.cY = cY;
        }
    }

    public class DWebBrowserEvents2_SetSecureLockIconEvent
    {
        public int secureLockIcon;

        public DWebBrowserEvents2_SetSecureLockIconEvent(int secureLockIcon)
        {
            this.secureLockIcon = secureLockIcon;
        }
    }

    public class DWebBrowserEvents2_FileDownloadEvent
    {
        public bool activeDocument;
        public bool cancel;

        public DWebBrowserEvents2_FileDownloadEvent(bool activeDocument, bool cancel)
        {
            this.activeDocument = activeDocument;
            this.cancel = cancel;
        }
    }

    /// <summary>
    /// statusCode is object, so reading it as a number means unboxing, for example
    /// (int)e.statusCode. Unboxing throws InvalidCastException if the boxed value is not exactly an
    /// int.
    /// </summary>
    public class DWebBrowserEvents2_NavigateErrorEvent
    {
        public object pDisp;
        public object uRL;
        public object frame;
        public object statusCode;
        public bool cancel;

        public DWebBrowserEvents2_NavigateErrorEvent(object pDisp, object uRL, object frame, object statusCode, bool cancel)
        {
            this.pDisp = pDisp;
            this.uRL = uRL;
            this.frame = frame;
            this.statusCode = statusCode;
            this.cancel = cancel;
        }
    }

    public class DWebBrowserEvents2_PrintTemplateInstantiationEvent
    {
        public object pDisp;

        public DWebBrowserEvents2_PrintTemplateInstantiationEvent(object pDisp)
        {
            this.pDisp = pDisp;
        }
    }

    public class DWebBrowserEvents2_PrintTemplateTeardownEvent
    {
        public object pDisp;

        public DWebBrowserEvents2_PrintTemplateTeardownEvent(object pDisp)
        {
            this.pDisp = pDisp;
        }
    }

    /// <summary>
    /// nPage and fDone are object rather than int and bool, so each needs a cast, and either may be
    /// null.
    /// </summary>
    public class DWebBrowserEvents2_UpdatePageStatusEvent
    {
        public object pDisp;
        public object nPage;
        public object fDone;

        public DWebBrowserEvents2_UpdatePageStatusEvent(object pDisp, object nPage, object fDone)
        {
            this.pDisp = pDisp;
            this.nPage = nPage;
            this.fDone = fDone;
        }
    }

    public class DWebBrowserEvents2_PrivacyImpactedStateChangeEvent
    {
        public bool bImpacted;

        public DWebBrowserEvents2_PrivacyImpactedStateChangeEvent(bool bImpacted)
        {
            this.bImpacted = bImpacted;
        }
    }

    /// <summary>
    /// Unlike BeforeNavigate2Event, the URLs here are strings and can be read without a cast.
    /// dwFlags is a uint, while ppDisp stays object and can be replaced by a handler.
    /// </summary>
    public class DWebBrowserEvents2_NewWindow3Event
    {
        public object ppDisp;
        public bool cancel;
        public uint dwFlags;
        public string bstrUrlContext;
        public string bstrUrl;

        public DWebBrowserEvents2_NewWindow3Event(object ppDisp, bool cancel, uint dwFlags, string bstrUrlContext, string bstrUrl)
        {
            this.ppDisp = ppDisp;
            this.cancel = cancel;
            this.dwFlags = dwFlags;
            this.bstrUrlContext = bstrUrlContext;
            this.bstrUrl = bstrUrl;
        }
    }

    public class DWebBrowserEvents2_SetPhishingFilterStatusEvent
    {
        public int phishingFilterStatus;

        public DWebBrowserEvents2_SetPhishingFilterStatusEvent(int phishingFilterStatus)
        {
            this.phishingFilterStatus = phishingFilterStatus;
        }
    }

    /// <summary>
    /// The two uint bit sets are stored separately, and the class combines nothing, so any masking
    /// is left to handlers. For example, dwWindowStateFlags &amp; dwValidFlagsMask with 0x3 and 0x1
    /// keeps only 0x1.
    /// </summary>
    public class DWebBrowserEvents2_WindowStateChangedEvent
    {
        public uint dwWindowStateFlags;
        public uint dwValidFlagsMask;

        public DWebBrowserEvents2_WindowStateChangedEvent(uint dwWindowStateFlags, uint dwValidFlagsMask)
        {
            this.dwWindowStateFlags = dwWindowStateFlags;
            this.dwValidFlagsMask = dwValidFlagsMask;
        }
    }

    /// <summary>
    /// cancel works as in the other events: a handler's write to it stays on this instance. pWB2 is
    /// object and needs a cast.
    /// </summary>
    public class DWebBrowserEvents2_NewProcessEvent
    {
        public int lCauseFlag;
        public object pWB2;
        public bool cancel;

        public DWebBrowserEvents2_NewProcessEvent(int lCauseFlag, object pWB2, bool cancel)
        {
            this.lCauseFlag = lCauseFlag;
            this.pWB2 = pWB2;
            this.cancel = cancel;
        }
    }

    /// <summary>
    /// dwCount is a uint, so it cannot hold a negative count; uRL is object like the other URL
    /// fields.
    /// </summary>
    public class DWebBrowserEvents2_ThirdPartyUrlBlockedEvent
    {
        public object uRL;
        public uint dwCount;

        public DWebBrowserEvents2_ThirdPartyUrlBlockedEvent(object uRL, uint dwCount)
        {
            this.uRL = uRL;
            this.dwCount = dwCount;
        }
    }

    /// <summary>
    /// All five fields are object, including the two URLs and statusCode, so each needs a cast
    /// before use.
    /// </summary>
    public class DWebBrowserEvents2_RedirectXDomainBlockedEvent
    {
        public object pDisp;
        public object startURL;
        public object redirectURL;
        public object frame;
        public object statusCode;

        public DWebBrowserEvents2_RedirectXDomainBlockedEvent(object pDisp, object startURL, object redirectURL, object frame, object statusCode)
        {
            this.pDisp = pDisp;
            this.startURL = startURL;
            this.redirectURL = redirectURL;
            this.frame = frame;
            this.statusCode = statusCode;
        }
    }

    public class DWebBrowserEvents2_BeforeScriptExecuteEvent
    {
        public object pDispWindow;

        public DWebBrowserEvents2_BeforeScriptExecuteEvent(object pDispWindow)
        {
            this.pDispWindow = pDispWindow;
        }
    }

    /// <summary>
    /// Shares dwUniqueID, of the same uint type, with WebWorkerFinsihedEvent, so a handler can
    /// match a finish to its start by that value. Only this start event carries bstrWorkerLabel.
    /// </summary>
    public class DWebBrowserEvents2_WebWorkerStartedEvent
    {
        public uint dwUniqueID;
        public string bstrWorkerLabel;

        public DWebBrowserEvents2_WebWorkerStartedEvent(uint dwUniqueID, string bstrWorkerLabel)
        {
            this.dwUniqueID = dwUniqueID;
            this.bstrWorkerLabel = bstrWorkerLabel;
        }
    }

    public class DWebBrowserEvents2_WebWorkerFinsihedEvent
    {
        public uint dwUniqueID;

        public DWebBrowserEvents2_WebWorkerFinsihedEvent(uint dwUniqueID)
        {
            this.dwUniqueID = dwUniqueID;
        }
    }
}
