// Stand-in for the InstallUtil installer host: InstallUtil.exe [/u] [/name=value ...] ASSEMBLY
// Runs the assembly's public [RunInstaller(true)] installers with the /name=value pairs as context
// parameters, keeping their states in ASSEMBLY.InstallState between install and uninstall.
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;

namespace InstallUtil
{
    static class Program
    {
        static int Main(string[] args)
        {
            try
            {
                if (args.Length == 0)
                {
                    throw new ArgumentException("Usage: InstallUtil.exe [/u] [/name=value ...] ASSEMBLY");
                }
                var assemblyPath = Path.GetFullPath(args[args.Length - 1]);
                var stateFile = assemblyPath + ".InstallState";
                // Only the exact "/u" switch selects uninstall in this stub, whereas InstallUtil
                // also accepts /uninstall.
                var uninstall = args.Contains("/u");
                var states = uninstall ? Load(stateFile) : new Hashtable();

                foreach (var type in Assembly.LoadFrom(assemblyPath).GetExportedTypes())
                {
                    var attribute = (RunInstallerAttribute)Attribute.GetCustomAttribute(type, typeof(RunInstallerAttribute));
                    if (!typeof(Installer).IsAssignableFrom(type) || attribute == null || !attribute.RunInstaller)
                    {
                        continue;
                    }

                    var installer = (Installer)Activator.CreateInstance(type);
                    installer.Context = new InstallContext();
                    foreach (var arg in args.Take(args.Length - 1).Where(a => a.Contains("=")))
                    {
                        var pair = arg.TrimStart('/').Split(new[] { '=' }, 2);
                        installer.Context.Parameters[pair[0]] = pair[1];
                    }

                    if (uninstall)
                    {
                        installer.Uninstall((IDictionary)states[type.FullName] ?? new Hashtable());
                    }
                    else
                    {
                        var state = new Hashtable();
                        // Only Install is called, with no Commit afterwards and no Rollback when
                        // it throws, unlike InstallUtil, which runs Install then Commit, or
                        // Rollback on failure.
                        installer.Install(state);
                        states[type.FullName] = state;
                    }
                    Console.WriteLine("{0}: {1} done.", type.FullName, uninstall ? "uninstall" : "install");
                }

                if (uninstall)
                {
                    File.Delete(stateFile);
                }
                else
                {
                    using (var stream = File.Create(stateFile))
                    {
                        new BinaryFormatter().Serialize(stream, states);
                    }
                }
                return 0;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e.Message);
                return 1;
            }
        }

        private static Hashtable Load(string stateFile)
        {
            using (var stream = File.OpenRead(stateFile))
            {
                return (Hashtable)new BinaryFormatter().Deserialize(stream);
            }
        }
    }
}
