/*
 * Maps the application's configuration section onto typed properties: the server host and port
 * that clients connect to, the settings for starting the server process, and the user-extension
 * scripts. Current looks the section up through ConfigurationManager on every read, so callers get
 * either a usable section or a dedicated exception.
 */
using System.Configuration;
using SeleniumToolkit.Core;

namespace SeleniumToolkit.Config
{
    /// <summary>
    /// The "SeleniumConfiguration" section of the application's configuration file.
    /// </summary>
    public class SeleniumConfiguration : ConfigurationSection
    {
        const string SectionName = "SeleniumConfiguration";

        /// <summary>
        /// Reads the section; throws MissingSeleniumConfigurationException when the configuration
        /// file lacks it.
        /// </summary>
        public static SeleniumConfiguration Current
        {
            get
            {
                // The 'as' cast gives null both when the section is absent and when it is declared
                // with a handler of another type, so both cases end in the exception below.
                var section = ConfigurationManager.GetSection(SectionName) as SeleniumConfiguration;
                if (section == null)
                {
                    throw new MissingSeleniumConfigurationException("The configuration file has no \"" + SectionName + "\" section.");
                }
                return section;
            }
        }

        /// <summary>
        /// With neither attribute set, clients connect to localhost:4444.
        /// </summary>
        [ConfigurationProperty("seleniumServer", DefaultValue = "localhost")]
        public string SeleniumServer
        {
            get { return (string)this["seleniumServer"]; }
        }

        [ConfigurationProperty("seleniumServerPort", DefaultValue = 4444)]
        public int SeleniumServerPort
        {
            get { return (int)this["seleniumServerPort"]; }
        }

        [ConfigurationProperty("runtime")]
        public RuntimeSettingsElement RuntimeSettings
        {
            get { return (RuntimeSettingsElement)this["runtime"]; }
        }

        [ConfigurationProperty("userExtensions")]
        public UserExtensionsCollection UserExtensions
        {
            get { return (UserExtensionsCollection)this["userExtensions"]; }
        }
    }
}
