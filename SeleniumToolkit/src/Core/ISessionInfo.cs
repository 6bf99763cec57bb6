/*
 * Per-session settings: timeout as text, default browser, base URL and an ownership flag.
 */
namespace SeleniumToolkit.Core
{
    public interface ISessionInfo
    {
        string Timeout { get; set; }
        string DefaultBrowser { get; set; }
        string BaseUrl { get; set; }
        bool SessionOwner { get; set; }
    }
}
