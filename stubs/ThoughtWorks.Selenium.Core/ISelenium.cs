// Stand-in for Selenium RC's .NET client: only the members that the toolkit calls.
namespace Selenium
{
    /// <summary>
    /// A browser session on a Selenium RC server.
    /// </summary>
    public interface ISelenium
    {
        void Start();
        void SetTimeout(string timeout);
        void Stop();
    }
}
