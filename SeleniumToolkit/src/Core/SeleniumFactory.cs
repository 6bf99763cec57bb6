using Selenium;
using SeleniumToolkit.Config;
using SeleniumTookit.Core;

namespace SeleniumToolkit.Core
{
    /// <summary>
    /// Creates Selenium clients for the server named in the configuration.
    /// </summary>
    public static class SeleniumFactory
    {
        private static readonly ISeleniumFactoryProvider provider = new DefaultSeleniumFactory();

        public static ISelenium Create(string browser, string baseUrl)
        {
            var config = SeleniumConfiguration.Current;
            return provider.Create(config.SeleniumServer, config.SeleniumServerPort, browser, baseUrl);
        }
    }
}
