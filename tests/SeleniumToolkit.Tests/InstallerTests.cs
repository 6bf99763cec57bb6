/*
 * Exercises the two installers directly, as an installer host would: each test sets context
 * parameters, calls Install on a state dictionary and then Uninstall on that same dictionary,
 * checking the registry and file system in between. The registry installer must record the target
 * folder and fail without one. The NUnit add-in installer must copy into the folder registered for
 * an NUnit version and skip a version that is not registered.
 */
using System;
using System.Collections;
using System.Configuration.Install;
using System.IO;
using SeleniumToolkit.Install;
using SeleniumToolkit.Util;
using Xunit;

namespace SeleniumToolkit.Tests
{
    /// <summary>
    /// Calls the installers the way an installer host does: context parameters, Install, then
    /// Uninstall on the same state.
    /// </summary>
    public class InstallerTests
    {
        const string NUnitKey = "SOFTWARE\\Nunit.org\\NUnit\\2.5.2";

        /// <summary>
        /// pairs alternates names and values, so ("targetdir", "/opt/x") sets
        /// Parameters["targetdir"]; an odd count indexes past the end and throws.
        /// </summary>
        private static T WithParameters<T>(T installer, params string[] pairs) where T : Installer
        {
            installer.Context = new InstallContext();
            for (var i = 0; i < pairs.Length; i += 2)
            {
                installer.Context.Parameters[pairs[i]] = pairs[i + 1];
            }
            return installer;
        }

        [Fact]
        public void RegistryInstallerRecordsTargetDir()
        {
            var key = new RegistryKeyHelper("SOFTWARE\\SeleniumToolkit");
            var state = new Hashtable();
            var installer = WithParameters(new SeleniumToolsRegistryInstaller(), "targetdir", "/opt/selenium-toolkit");
            installer.Install(state);
            Assert.Equal("/opt/selenium-toolkit", key.GetValue("InstallDir"));
            installer.Uninstall(state);
            Assert.False(key.RegistryKeyExists);

            // Without a targetdir parameter Install throws, and the next assertion checks that no
            // value was recorded; the delete after it clears a key the failed call may have
            // created.
            Assert.Throws<ArgumentNullException>(() => WithParameters(new SeleniumToolsRegistryInstaller()).Install(new Hashtable()));
            Assert.Null(key.GetValue("InstallDir"));
            if (key.RegistryKeyExists) key.Delete();
        }

        [Fact]
        public void AddinInstallerCopiesIntoRegisteredNUnit()
        {
            var nunitDir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            var targetDir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            new RegistryKeyHelper(NUnitKey, true).SetValue("InstallDir", nunitDir);
            try
            {
                var state = new Hashtable();
                // Fails because the add-in dll does not yet exist under targetdir\bin; the next
                // lines create it.
                Assert.Throws<FileNotFoundException>(() => WithParameters(new SeleniumNUnitAddinInstaller(), "targetdir", targetDir, "nunit", "2.5.2").Install(state));

                Directory.CreateDirectory(Path.Combine(targetDir, "bin"));
                File.WriteAllText(Path.Combine(targetDir, "bin", "SeleniumToolkit.NUnitAddin.dll"), "add-in");
                var installer = WithParameters(new SeleniumNUnitAddinInstaller(), "targetdir", targetDir, "nunit", "2.5.2");
                installer.Install(state);
                var copy = Path.Combine(nunitDir, "bin", "net-2.0", "addins", "SeleniumToolkit.NUnitAddin.dll");
                Assert.Equal("add-in", File.ReadAllText(copy));
                // Install records the chosen version's add-in folder in the shared state under
                // "nunit-addin".
                Assert.Equal(NUnitVersion.Versions["2.5.2"].AddinFolder, state["nunit-addin"]);
                installer.Uninstall(state);
                Assert.False(File.Exists(copy));

                var unregistered = new Hashtable();
                // No registry key exists for 2.4.8, so Install skips it and leaves the state empty
                // rather than throwing.
                WithParameters(new SeleniumNUnitAddinInstaller(), "targetdir", targetDir, "nunit", "2.4.8").Install(unregistered);
                Assert.Empty(unregistered);

                Assert.Throws<ArgumentException>(() => WithParameters(new SeleniumNUnitAddinInstaller(), "targetdir", targetDir).Install(new Hashtable()));
            }
            finally
            {
                new RegistryKeyHelper(NUnitKey).Delete();
                Directory.Delete(nunitDir, true);
                Directory.Delete(targetDir, true);
            }
        }
    }
}
