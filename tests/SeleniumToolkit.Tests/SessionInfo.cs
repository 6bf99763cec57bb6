using SeleniumToolkit.Core;

namespace SeleniumToolkit.Tests
{
    /// <summary>
    /// The session values that a test framework hands to the toolkit.
    /// </summary>
    class SessionInfo : ISessionInfo
    {
        public string Timeout { get; set; }
        public string DefaultBrowser { get; set; }
        public string BaseUrl { get; set; }
        public bool SessionOwner { get; set; }
    }
}
