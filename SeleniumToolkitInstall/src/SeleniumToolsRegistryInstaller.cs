/*
 * Writes the "targetdir" context parameter into the InstallDir value of the
 * SOFTWARE\SeleniumToolkit registry key on install, and deletes that key on uninstall.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using SeleniumToolkit.Util;

namespace SeleniumToolkit.Install {
    [RunInstaller(true)]
    public class SeleniumToolsRegistryInstaller : Installer {

        const string RegistryKeyName = "SOFTWARE\\SeleniumToolkit";
        const string InstallDir = "InstallDir";
        const string ServerFolder = "server";

        public SeleniumToolsRegistryInstaller() {
            
        }

        public override void Install(System.Collections.IDictionary stateSaver) {

            RegistryKeyHelper keyHelper = new RegistryKeyHelper(SeleniumToolsRegistryInstaller.RegistryKeyName, true);
            keyHelper.SetValue(SeleniumToolsRegistryInstaller.InstallDir, this.TargetDir);

            base.Install(stateSaver);

        }

        public override void Uninstall(System.Collections.IDictionary savedState) {

            RegistryKeyHelper keyHelper = new RegistryKeyHelper(SeleniumToolsRegistryInstaller.RegistryKeyName);

            // Delete is only called when the key exists, so an uninstall after an install that
            // never wrote the key skips it.
            if (keyHelper.RegistryKeyExists) {
                keyHelper.Delete();
            }

            base.Uninstall(savedState);

        }

        protected string TargetDir{
            get
            {
                string targetdir = this.Context.Parameters["targetdir"];
                // Only null is rejected here, so an empty targetdir would be written to the
                // registry as it stands.
                if (targetdir == null)
                {
                    throw new ArgumentNullException("targetdir", "Missing targetdir parameter.");
                }
                return targetdir;
            }
        }

    }

}
