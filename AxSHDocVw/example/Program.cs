using System;
using AxSHDocVw;

namespace AxSHDocVwExample
{
    /// <summary>
    /// Handles two events of an AxWebBrowser and plays the browser's part by calling the event
    /// multicaster directly, as the control would through DWebBrowserEvents2. The control is never
    /// shown: there is no browser to host here.
    /// </summary>
    internal static class Program
    {
        private static void Main()
        {
            using (AxWebBrowser browser = new AxWebBrowser())
            {
                browser.BeforeNavigate2 += (sender, e) =>
                {
                    e.cancel = ((string)e.uRL).StartsWith("http://blocked.example");
                    Console.WriteLine("BeforeNavigate2: " + e.uRL + " -> cancel = " + e.cancel);
                };
                browser.StatusTextChange += (sender, e) => Console.WriteLine("StatusTextChange: " + e.text);

                AxWebBrowserEventMulticaster events = new AxWebBrowserEventMulticaster(browser);
                Navigate(events, "http://blocked.example/page");
                Navigate(events, "http://allowed.example/page");
                events.StatusTextChange("Done");
            }
        }

        private static void Navigate(AxWebBrowserEventMulticaster events, string address)
        {
            object uRL = address;
            object flags = 0;
            object targetFrameName = null;
            object postData = null;
            object headers = null;
            bool cancel = false;
            events.BeforeNavigate2(null, ref uRL, ref flags, ref targetFrameName, ref postData, ref headers, ref cancel);
            Console.WriteLine("browser got back: cancel = " + cancel);
        }
    }
}
