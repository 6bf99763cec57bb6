/*
 * Maps each supported NUnit version string to a registry key and a relative add-in path, and works
 * out where that NUnit install keeps its add-ins. The static constructor builds the lookup table
 * once, and each entry wraps a RegistryKeyHelper for its own key. AddinFolder reads the InstallDir
 * value, joins it with the relative path, creates the folder if it is missing and caches the
 * result. Any failure along the way is cached as an empty string.
 */
using System;
using System.Collections.Generic;
using SeleniumToolkit.Util;
using System.IO;

namespace SeleniumToolkit.Install {
    public class NUnitVersion {

        /// <summary>
        /// Filled only by the static constructor; its keys are the version strings that callers
        /// look up, such as "2.4.8".
        /// </summary>
        private static Dictionary<string, NUnitVersion> _versions;
        private RegistryKeyHelper _registry;
        private string _addinFolder;

        public static Dictionary<string, NUnitVersion> Versions{
            get { return _versions; }
        }

        static NUnitVersion() {
            _versions = new Dictionary<string, NUnitVersion>();
            // Version 2.4.8 keeps add-ins directly under bin\addins, while 2.5.2 nests them under
            // bin\net-2.0\addins.
            _versions.Add("2.4.8", new NUnitVersion("SOFTWARE\\Nunit.org\\NUnit\\2.4.8", "bin\\addins"));
            _versions.Add("2.5.2", new NUnitVersion("SOFTWARE\\Nunit.org\\NUnit\\2.5.2", "bin\\net-2.0\\addins"));
        }

        public NUnitVersion(string registryKey, string relativeAddinPath) {
            this._registry = new RegistryKeyHelper(registryKey);
            this.RegistryKey = registryKey;
            this.RelativeAddinPath = relativeAddinPath;
        }

        public string AddinFolder{
            get{

                //Once we have discovered the folder we don't keep checking for changes.
                if(this._addinFolder == null){

                    // Any exception, from the registry read or from creating the directory, is
                    // swallowed and cached as an empty string, so callers must treat empty as "no
                    // folder" and later reads never retry.
                    try
                    {
                        
                        if (this.Installed)
                        {

                            string installDir = _registry.GetValue("InstallDir");

                            if (installDir != null)
                            {

                                // For example, InstallDir "C:\NUnit" with "bin\addins" gives
                                // "C:\NUnit\bin\addins".
                                string nunitAddinFolder = Path.Combine(installDir, this.RelativeAddinPath);

                                //Create the addin folder.
                                if (!Directory.Exists(nunitAddinFolder))
                                {
                                    Directory.CreateDirectory(nunitAddinFolder);
                                }

                                // Once cached, this path is returned on every later read, even if
                                // the folder is removed afterwards.
                                this._addinFolder = nunitAddinFolder;

                            }
                            else
                            {
                                //Key was blank.
                                this._addinFolder = String.Empty;
                            }

                        }
                        else
                        {
                            //Key doesn't exist
                            this._addinFolder = String.Empty;
                        }

                    }catch{

                        //Record failure.
                        this._addinFolder = String.Empty;

                    }

                }

                return this._addinFolder;

            }
        }

        public string RegistryKey {
            get;
            protected set;
        }

        public string RelativeAddinPath {
            get;
            protected set;
        }

        /// <summary>
        /// Unlike AddinFolder, this is not cached and asks the registry helper on every read.
        /// </summary>
        public bool Installed {
            get { return this._registry.RegistryKeyExists; }
        }

    }

}
