/*
 * Runs the toolkit against a real Selenium RC server started from the test configuration, which
 * listens on port 4445 and lists one.js under a scripts folder and two.js as extensions. The tests
 * check that the merged extension file is served and deleted on Stop, that Browser keeps one
 * static current session whose lifetime follows the owning Browser objects, that a refused browser
 * leaves the current session alone, and that missing Java, a missing extension path and a missing
 * section each throw.
 */
using System;
using System.IO;
using System.Net;
using SeleniumToolkit.Config;
using SeleniumToolkit.Core;
using SeleniumToolkit.Util;
using Xunit;

namespace SeleniumToolkit.Tests
{
    public class RemoteControlTests
    {
        private static SessionInfo MockSession()
        {
            return new SessionInfo { SessionOwner = true, DefaultBrowser = "*mock", BaseUrl = "http://localhost/", Timeout = "30000" };
        }

        [Fact]
        public void HostServesMergedExtensionsAndBrowserRunsASession()
        {
            var config = SeleniumConfiguration.Current;
            var host = new SeleniumRemoteControlHost(config);
            host.Start();
            string merged;
            try
            {
                Assert.True(host.Running);
                merged = config.UserExtensions.TempFile;
                // Each appended source shows up in the served file after a comment line holding
                // its full path, which the asserts below look for.
                var served = new WebClient { Proxy = null }.DownloadString("http://localhost:4445/selenium-server/core/scripts/user-extensions.js");
                Assert.Contains("// " + Path.Combine(Environment.CurrentDirectory, "scripts", "one.js"), served);
                Assert.Contains("doStepOne", served);
                Assert.Contains("// " + Path.Combine(Environment.CurrentDirectory, "two.js"), served);
                Assert.Contains("doStepTwo", served);

                Selenium.ISelenium selenium;
                using (var browser = new Browser(MockSession()))
                {
                    selenium = Browser.Current;
                    Assert.NotNull(selenium);
                    Assert.Same(browser, Browser.BrowserInfo);
                }
                // Disposing the owning Browser clears the static Current.
                Assert.Null(Browser.Current);
                // The server answers ERROR for a session that has ended.
                Assert.Throws<InvalidOperationException>(() => selenium.SetTimeout("1000"));

                // Disposing an earlier owner ends its own session and leaves the later one current.
                var first = new Browser(MockSession());
                selenium = Browser.Current;
                using (var second = new Browser(MockSession()))
                {
                    first.Dispose();
                    Assert.Same(second, Browser.BrowserInfo);
                    Browser.Current.SetTimeout("1000");
                    // selenium still points at the first session, which first.Dispose() ended even
                    // though the second Browser stays current.
                    Assert.Throws<InvalidOperationException>(() => selenium.SetTimeout("1000"));
                }

                // Without SessionOwner set, constructing a Browser leaves Current null.
                new Browser(new SessionInfo { DefaultBrowser = "*mock", BaseUrl = "http://localhost/" });
                Assert.Null(Browser.Current);
            }
            finally
            {
                host.Stop();
            }
            // Stop deletes the merged file; merged was read inside the try so it can be checked
            // after the finally block.
            Assert.False(File.Exists(merged));
            Assert.False(host.Running);
        }

        [Fact]
        public void UnknownBrowserThrowsAndKeepsCurrentSession()
        {
            var host = new SeleniumRemoteControlHost(SeleniumConfiguration.Current);
            host.Start();
            try
            {
                using (new Browser(MockSession()))
                {
                    var current = Browser.Current;
                    var info = MockSession();
                    info.DefaultBrowser = "*nosuchbrowser";
                    // The server refuses an unknown browser string, and the failed constructor
                    // must not replace the session opened by the outer using.
                    var error = Assert.Throws<InvalidOperationException>(() => new Browser(info));
                    Assert.Contains("Browser not supported", error.Message);
                    Assert.Same(current, Browser.Current);
                }
            }
            finally
            {
                host.Stop();
            }
        }

        [Fact]
        public void StartWithoutJavaThrows()
        {
            var path = Environment.GetEnvironmentVariable("PATH");
            var classPath = Environment.GetEnvironmentVariable("CLASSPATH");
            // Narrows PATH to the system bin folders and clears CLASSPATH so that Start cannot
            // find java; both are restored in finally because environment variables are shared by
            // the whole process.
            Environment.SetEnvironmentVariable("PATH", "/usr/bin:/bin");
            Environment.SetEnvironmentVariable("CLASSPATH", null);
            try
            {
                Assert.Throws<NotSupportedException>(() => new SeleniumRemoteControlHost(SeleniumConfiguration.Current).Start());
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
                Environment.SetEnvironmentVariable("CLASSPATH", classPath);
            }
        }

        [Fact]
        public void AppendingAMissingRelativePathThrows()
        {
            var target = Path.GetTempFileName();
            try
            {
                using (var appender = new FileAppender(target, "*.js"))
                {
                    // A relative path that names neither a file nor a folder throws rather than
                    // being skipped.
                    Assert.Throws<FileNotFoundException>(() => appender.Append("no-such-scripts"));
                }
            }
            finally
            {
                File.Delete(target);
            }
        }

        [Fact]
        public void MissingSectionThrows()
        {
            // A separate AppDomain pointed at a configuration file that does not exist lets the
            // section lookup fail without touching this domain's loaded configuration.
            var domain = AppDomain.CreateDomain("no-config", null, new AppDomainSetup
            {
                ApplicationBase = AppDomain.CurrentDomain.BaseDirectory,
                ConfigurationFile = "none.config"
            });
            try
            {
                domain.DoCallBack(ReadSection);
                // ReadSection runs in the other domain, so it hands back only the exception's type
                // name as a string through domain data instead of the exception itself.
                Assert.Equal(typeof(MissingSeleniumConfigurationException).Name, domain.GetData("error"));
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        private static void ReadSection()
        {
            try
            {
                var unused = SeleniumConfiguration.Current;
            }
            catch (Exception e)
            {
                AppDomain.CurrentDomain.SetData("error", e.GetType().Name);
            }
        }
    }
}
