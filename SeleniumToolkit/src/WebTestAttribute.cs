/*
 * Marks a test method with optional browser profile, base URL and timeout values that
 * SessionInfoHelper copies into session settings; unset values stay null or zero and are then
 * skipped.
 */
using System;

namespace SeleniumToolkit
{
    [AttributeUsage(AttributeTargets.Method)]
    public class WebTestAttribute : Attribute
    {

        private string browserProfile;
        private string baseUrl;
        private int timeout;

        public WebTestAttribute()
        {
        }

        /// <summary>
        /// The browser profile argument fills DefaultBrowser; Timeout can only be given as a named
        /// property, for example Timeout = 30000.
        /// </summary>
        public WebTestAttribute(string seleniumBrowserProfile)
        {
            DefaultBrowser = seleniumBrowserProfile;
        }

        public WebTestAttribute(string seleniumBrowserProfile, string baseUrl)
        {
            DefaultBrowser = seleniumBrowserProfile;
            BaseUrl = baseUrl;
        }

        public string DefaultBrowser
        {
            get { return browserProfile; }
            set { browserProfile = value; }
        }

        public string BaseUrl
        {
            get { return baseUrl; }
            set { baseUrl = value; }
        }

        public int Timeout
        {
            get { return timeout; }
            set { timeout = value; }
        }
    }
}
