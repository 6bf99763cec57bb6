using System.Configuration;

namespace SeleniumToolkit.Config
{
    /// <summary>
    /// A user-extension script file, or a folder whose *.js files are taken.
    /// </summary>
    public class UserExtensionElement : ConfigurationElement
    {
        [ConfigurationProperty("path", IsRequired = true, IsKey = true)]
        public string Path
        {
            get { return (string)this["path"]; }
        }
    }
}
