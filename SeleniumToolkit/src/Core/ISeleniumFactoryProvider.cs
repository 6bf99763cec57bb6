/*
 * Builds an ISelenium client for a server, browser profile and base URL.
 */
using ThoughtWorks.Selenium.Core;
using Selenium;

namespace SeleniumToolkit.Core
{
    public interface ISeleniumFactoryProvider
    {        
        ISelenium Create(string serverHost, int serverPort, string browserProfile, string baseUrl);
    }
}
