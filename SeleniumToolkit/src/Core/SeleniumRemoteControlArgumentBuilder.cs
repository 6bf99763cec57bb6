using System.IO;
using SeleniumToolkit.Config;

namespace SeleniumToolkit.Core
{
    /// <summary>
    /// Builds the java command line that starts the Selenium RC server.
    /// </summary>
    public class SeleniumRemoteControlArgumentBuilder
    {
        private readonly SeleniumConfiguration config;

        public SeleniumRemoteControlArgumentBuilder(SeleniumConfiguration config)
        {
            this.config = config;
        }

        /// <summary>
        /// For example: -jar "server/selenium-server.jar" -port 4444 -userExtensions "/tmp/x/user-extensions.js".
        /// </summary>
        public string GetArguments()
        {
            var jar = Path.Combine(config.RuntimeSettings.SeleniumRuntimePath, "selenium-server.jar");
            var arguments = string.Format("-jar \"{0}\" -port {1}", jar, config.SeleniumServerPort);
            if (config.UserExtensions.Count > 0)
            {
                arguments += string.Format(" -userExtensions \"{0}\"", config.UserExtensions.TempFile);
            }
            return arguments;
        }
    }
}
