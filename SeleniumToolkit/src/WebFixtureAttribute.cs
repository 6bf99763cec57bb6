using System;

namespace SeleniumToolkit
{
    /// <summary>
    /// Web Test Fixture Attribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class WebFixtureAttribute : WebTestAttribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WebFixtureAttribute"/> class.
        /// </summary>
        public WebFixtureAttribute() { }
        /// <summary>
        /// Initializes a new instance of the <see cref="WebFixtureAttribute"/> class.
        /// </summary>
        /// <param name="seleniumBrowserProfile">The selenium browser profile.</param>
        public WebFixtureAttribute(string seleniumBrowserProfile) : base(seleniumBrowserProfile) { }
        /// <summary>
        /// Initializes a new instance of the <see cref="WebFixtureAttribute"/> class.
        /// </summary>
        /// <param name="seleniumBrowserProfile">The selenium browser profile.</param>
        /// <param name="baseUrl">The base URL.</param>
        public WebFixtureAttribute(string seleniumBrowserProfile, string baseUrl) : base(seleniumBrowserProfile, baseUrl) { }
    }
}
