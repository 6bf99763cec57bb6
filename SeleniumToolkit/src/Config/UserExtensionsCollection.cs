using System.Configuration;
using System.IO;
using SeleniumToolkit.Util;

namespace SeleniumToolkit.Config
{
    /// <summary>
    /// The user-extension scripts, merged into one file for the Selenium RC server.
    /// </summary>
    public class UserExtensionsCollection : ConfigurationElementCollection
    {
        private string _tempFile;

        /// <summary>
        /// Merges every configured path into a user-extensions.js of its own temporary folder on
        /// first use, since the server takes no other file name, and returns that file.
        /// </summary>
        public string TempFile
        {
            get
            {
                if (_tempFile == null)
                {
                    var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
                    var file = Path.Combine(folder.FullName, "user-extensions.js");
                    using (var appender = new FileAppender(file, "*.js"))
                    {
                        foreach (UserExtensionElement extension in this)
                        {
                            appender.Append(extension.Path);
                        }
                    }
                    _tempFile = file;
                }
                return _tempFile;
            }
        }

        /// <summary>
        /// Deletes the merged file and its folder.
        /// </summary>
        public void CleanupTempFile()
        {
            if (_tempFile != null)
            {
                Directory.Delete(Path.GetDirectoryName(_tempFile), true);
                _tempFile = null;
            }
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new UserExtensionElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((UserExtensionElement)element).Path;
        }
    }
}
