/*
 * Checks that AxWebBrowserEventMulticaster passes a BeforeNavigate2 call on to the AxWebBrowser's
 * handlers and carries their changes to by-ref arguments back to the caller. Each test builds a
 * browser, wraps it in a multicaster and calls BeforeNavigate2 through Navigate, which hands back
 * the cancel flag the browser would read.
 */
using AxSHDocVw;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Plays the browser's part by calling the event multicaster directly. Constructing the AxHost
    /// needs an X display under Mono (run under xvfb-run).
    /// </summary>
    public class AxWebBrowserTests
    {
        /// <summary>
        /// Calls BeforeNavigate2 as the browser would, with flags 0 and null frame, post data and
        /// headers, and returns cancel as the call left it; uRL holds whatever the handlers set.
        /// </summary>
        private static bool Navigate(AxWebBrowserEventMulticaster events, ref object uRL)
        {
            object flags = 0, targetFrameName = null, postData = null, headers = null;
            bool cancel = false;
            events.BeforeNavigate2(null, ref uRL, ref flags, ref targetFrameName, ref postData, ref headers, ref cancel);
            return cancel;
        }

        [Fact]
        public void HandlerChangesToByRefValuesReachTheBrowser()
        {
            using (AxWebBrowser browser = new AxWebBrowser())
            {
                browser.BeforeNavigate2 += (sender, e) =>
                {
                    e.uRL = "about:blank";
                    e.cancel = true;
                };
                object uRL = "http://example.com/";
                // The handler's cancel = true comes back as Navigate's result, and its new URL
                // through the ref argument.
                Assert.True(Navigate(new AxWebBrowserEventMulticaster(browser), ref uRL));
                Assert.Equal("about:blank", uRL);
            }
        }

        [Fact]
        public void EventWithoutHandlerDoesNothing()
        {
            using (AxWebBrowser browser = new AxWebBrowser())
            {
                object uRL = "http://example.com/";
                // With no handler attached, cancel stays false and the URL comes back as passed.
                Assert.False(Navigate(new AxWebBrowserEventMulticaster(browser), ref uRL));
                Assert.Equal("http://example.com/", uRL);
            }
        }
    }
}
