using System.Configuration;

namespace SeleniumToolkit.Config
{
    /// <summary>
    /// Where the Selenium RC server's jar lies and how its process is started.
    /// </summary>
    public class RuntimeSettingsElement : ConfigurationElement
    {
        /// <summary>
        /// The folder holding selenium-server.jar.
        /// </summary>
        [ConfigurationProperty("seleniumRuntimePath", IsRequired = true)]
        public string SeleniumRuntimePath
        {
            get { return (string)this["seleniumRuntimePath"]; }
        }

        [ConfigurationProperty("hideRuntimeProcess", DefaultValue = false)]
        public bool HideRuntimeProcess
        {
            get { return (bool)this["hideRuntimeProcess"]; }
        }

        [ConfigurationProperty("userName")]
        public string UserName
        {
            get { return (string)this["userName"]; }
        }

        [ConfigurationProperty("password")]
        public string Password
        {
            get { return (string)this["password"]; }
        }
    }
}
