/*
 * Implements ISeleniumFactoryProvider by building a new DefaultSelenium from the server host,
 * port, browser profile and base URL it receives.
 */
using SeleniumToolkit.Core;

namespace SeleniumTookit.Core {
    class DefaultSeleniumFactory : ISeleniumFactoryProvider {
        public Selenium.ISelenium Create(string serverHost, int serverPort, string browserProfile, string baseUrl) {
            return new Selenium.DefaultSelenium(serverHost, serverPort, browserProfile, baseUrl);
        }
    }
}
