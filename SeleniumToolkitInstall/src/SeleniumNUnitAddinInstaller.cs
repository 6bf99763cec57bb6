/*
 * Copies the add-in assembly into the add-in folder of the NUnit version named by the "nunit"
 * context parameter, and deletes it again on uninstall. Install looks up the NUnitVersion and
 * copies the assembly from targetdir\bin. It then stores the folder in stateSaver under
 * "nunit-addin", and Uninstall reads that same key back to find the file to delete. Both the copy
 * and the delete retry through a Retry/Cancel dialog while they keep failing. Choosing Cancel
 * throws OperationCanceledException.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using System.IO;
using System.Windows.Forms;

namespace SeleniumToolkit.Install {
    [RunInstaller(true)]
    public class SeleniumNUnitAddinInstaller : Installer {

        const string assemblyName = "SeleniumToolkit.NUnitAddin.dll";

        public SeleniumNUnitAddinInstaller() {

        }

        public override void Install(System.Collections.IDictionary stateSaver) {

            // The dictionary indexer throws for any version other than the two registered in
            // NUnitVersion.Versions, and TargetVersion throws first if the parameter is absent.
            NUnitVersion version = NUnitVersion.Versions[this.TargetVersion];

            //If nunit exists install plugin.
            if(version.Installed && !string.IsNullOrEmpty(version.AddinFolder)){

                // When NUnit is absent or its folder could not be resolved, nothing is copied and
                // no state is saved, so Uninstall later finds no path and skips deletion.
                this.DeployAddin(version.AddinFolder);

                //Store the path so we can find it on uninstall.
                stateSaver.Add("nunit-addin", version.AddinFolder);

            }
            base.Install(stateSaver);
        }

        public override void Uninstall(System.Collections.IDictionary savedState) {

            // A missing or non-string entry leaves null here, which the check below treats as
            // nothing to delete.
            string nunitAddinFolder = savedState["nunit-addin"] as string;

            if (!string.IsNullOrEmpty(nunitAddinFolder)) {
                DeleteAddin(nunitAddinFolder);
            }

            base.Uninstall(savedState);
        }

        private void DeployAddin(string nunitAddinFolder) {

            // The source path is resolved before the retry loop, so a missing source file fails at
            // once with FileNotFoundException instead of showing the retry dialog.
            string nunitAddin = this.NUnitAddinSourcePath;
            string addinPath = Path.Combine(nunitAddinFolder, assemblyName);

            bool deployed = false;

            // Any exception from the copy, not only a locked file, shows the dialog, and Retry
            // loops back; the overwrite flag lets a previous copy of the add-in be replaced.
            while(!deployed){
                try
                {
                    File.Copy(nunitAddin, addinPath, true);
                    deployed = true;
                }catch
                {

                    DialogResult result = MessageBox.Show("Unable to deploy nunit addin, is the addin in use?  Please close all programs referencing the addin and try again.", "File in Use", MessageBoxButtons.RetryCancel);

                    //Prevent deployment, cancel installation.
                    if(result == DialogResult.Cancel){

                        // This leaves Install before stateSaver records the folder.
                        throw new OperationCanceledException("Installation cancelled by user.");

                    }
                }
            }
        }

        private static void DeleteAddin(string nunitAddinFolder) {

            string addinPath = Path.Combine(nunitAddinFolder, assemblyName);

            // The loop re-checks existence on each pass, so it ends as soon as the file is gone,
            // and an already missing file never shows the dialog.
            while(File.Exists(addinPath)){
                
                try
                {
                    File.Delete(addinPath);
                }
                catch
                {

                    DialogResult result = MessageBox.Show("Unable to uninstall nunit addin, is the addin in use?  Please close all programs referencing the addin and try again.", "File in Use", MessageBoxButtons.RetryCancel);

                    if (result == DialogResult.Cancel)
                    {
                        throw new OperationCanceledException("Installation cancelled by user.");
                    }

                }

            }

        }

        private string NUnitAddinSourcePath {
            get {
                // For example, targetdir "C:\Tools" gives
                // "C:\Tools\bin\SeleniumToolkit.NUnitAddin.dll".
                string nunitAddin = Path.Combine(this.TargetDir, "bin\\" + assemblyName);

                if (!File.Exists(nunitAddin)) {
                    throw new FileNotFoundException("Unable to locate NUnit Addin.", nunitAddin);
                }
                return nunitAddin;
            }
        }

        /// <summary>
        /// A missing or empty "nunit" parameter throws ArgumentException.
        /// </summary>
        private string TargetVersion{
            get{
                //Which version are we working with
                string nunitVersion = this.Context.Parameters["nunit"];
                if (string.IsNullOrEmpty(nunitVersion)) {
                    throw new ArgumentException("The installer is missing the \"nunit\" context parameter.");
                }
                return nunitVersion;
            }
        }

        private string TargetDir {
            get {
                string targetDir = this.Context.Parameters["targetdir"];
                if(string.IsNullOrEmpty(targetDir)){
                    throw new ArgumentException("The installer is missing the \"targetdir\" context parameter.");
                }
                return targetDir;
            }
        }
    }
}
