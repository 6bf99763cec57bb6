/*
 * Starts a local Selenium RC server from the configuration, builds session settings from the
 * WebFixture attribute on the class and the WebTest attribute on Main, and opens and closes one
 * browser session while that server runs. The finally block stops the server even when the session
 * fails.
 */
using System;
using System.Reflection;
using SeleniumToolkit;
using SeleniumToolkit.Config;
using SeleniumToolkit.Core;

namespace Example
{
    [WebFixture("*mock", "http://localhost/")]
    class Program
    {
        class SessionInfo : ISessionInfo
        {
            public string Timeout { get; set; }
            public string DefaultBrowser { get; set; }
            public string BaseUrl { get; set; }
            public bool SessionOwner { get; set; }
        }

        [WebTest(Timeout = 30000)]
        static void Main()
        {
            var host = new SeleniumRemoteControlHost(SeleniumConfiguration.Current);
            host.Start();
            try
            {
                var info = new SessionInfo { SessionOwner = true };
                SessionInfoHelper.CopyAttributes(info, typeof(Program));
                // Copied after the class attributes so that values set on the method override the
                // fixture's; here the method supplies the 30000 timeout.
                SessionInfoHelper.CopyAttributes(info, (MethodInfo)MethodBase.GetCurrentMethod());

                using (new Browser(info))
                {
                    Console.WriteLine("Session open: {0}", Browser.Current != null);
                    Console.WriteLine("Browser: {0}, URL: {1}, timeout: {2}", Browser.BrowserInfo.BrowserString, Browser.BrowserInfo.BaseUrl, Browser.BrowserInfo.Timeout);
                }
                // Printed after the using block to show the session state once the Browser has
                // been disposed.
                Console.WriteLine("Session open: {0}", Browser.Current != null);
            }
            finally
            {
                host.Stop();
            }
        }
    }
}
