using Microsoft.Win32;

namespace SeleniumToolkit.Util
{
    /// <summary>
    /// A key under HKEY_LOCAL_MACHINE, opened anew for each call.
    /// </summary>
    public class RegistryKeyHelper
    {
        private readonly string _key;
        private readonly bool _writable;

        public RegistryKeyHelper(string key) : this(key, false)
        {
        }

        /// <summary>
        /// A writable helper creates the key when it is missing.
        /// </summary>
        public RegistryKeyHelper(string key, bool writable)
        {
            _key = key;
            _writable = writable;
            if (writable)
            {
                Registry.LocalMachine.CreateSubKey(key).Close();
            }
        }

        public bool RegistryKeyExists
        {
            get
            {
                using (var key = Registry.LocalMachine.OpenSubKey(_key))
                {
                    return key != null;
                }
            }
        }

        /// <summary>
        /// Returns null when the key or the value is absent.
        /// </summary>
        public string GetValue(string name)
        {
            using (var key = Registry.LocalMachine.OpenSubKey(_key))
            {
                return key == null ? null : key.GetValue(name) as string;
            }
        }

        public void SetValue(string name, string value)
        {
            using (var key = Registry.LocalMachine.OpenSubKey(_key, _writable))
            {
                key.SetValue(name, value);
            }
        }

        /// <summary>
        /// Deletes the key with its subkeys.
        /// </summary>
        public void Delete()
        {
            Registry.LocalMachine.DeleteSubKeyTree(_key);
        }
    }
}
