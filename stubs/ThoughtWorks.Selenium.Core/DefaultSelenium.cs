// Stand-in for Selenium RC's .NET client: only the members that the toolkit calls.
using ThoughtWorks.Selenium.Core;

namespace Selenium
{
    /// <summary>
    /// Drives one browser session through the server's RC commands.
    /// </summary>
    public class DefaultSelenium : ISelenium
    {
        private readonly HttpCommandProcessor _processor;
        private readonly string _browserString;
        private readonly string _browserUrl;
        private string _sessionId;

        public DefaultSelenium(string serverHost, int serverPort, string browserString, string browserUrl)
        {
            _processor = new HttpCommandProcessor(serverHost, serverPort);
            _browserString = browserString;
            _browserUrl = browserUrl;
        }

        public void Start()
        {
            _sessionId = _processor.DoCommand("getNewBrowserSession", null, _browserString, _browserUrl);
        }

        public void SetTimeout(string timeout)
        {
            _processor.DoCommand("setTimeout", _sessionId, timeout);
        }

        public void Stop()
        {
            _processor.DoCommand("testComplete", _sessionId);
        }
    }
}
