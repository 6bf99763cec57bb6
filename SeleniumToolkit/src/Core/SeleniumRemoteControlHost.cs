/*
 * Launches and stops a Selenium Remote Control server as a java.exe child process, using settings
 * read from a SeleniumConfiguration. Start first checks that Java looks available. It skips
 * launching when the host and port already accept a TCP connection, and otherwise polls that port
 * until it answers or five seconds pass. The process id is kept only for a server this instance
 * launched, and Stop kills only that process.
 */
using System;
using SeleniumToolkit.Config;
using System.Diagnostics;

using System.Security;
using System.Threading;
using System.Net.Sockets;

namespace SeleniumToolkit.Core
{
    public class SeleniumRemoteControlHost : ISeleniumProcess
    {
        /// <summary>
        /// Source of every host, port, path and account setting; the properties below read it on
        /// each access rather than caching values.
        /// </summary>
        private readonly SeleniumConfiguration config;
        /// <summary>
        /// Id of the launched java process, or zero when none is owned; Start sets it and Stop
        /// resets it.
        /// </summary>
        private int processId;

        public SeleniumRemoteControlHost(SeleniumConfiguration config)
        {
            this.config = config;
        }

        protected string Folder
        {
            get { return config.RuntimeSettings.SeleniumRuntimePath; }

        }

        protected string ServerName
        {
            get { return config.SeleniumServer; }
        }

        protected int Port
        {
            get { return config.SeleniumServerPort; }
        }

        protected bool HideProcess
        {
            get { return config.RuntimeSettings.HideRuntimeProcess; }
        }

        protected string UserName
        {
            get { return config.RuntimeSettings.UserName; }
        }

        protected string Password
        {
            get { return config.RuntimeSettings.Password; }
        }

        #region ISeleniumProcess Members

        public void Start()
        {

            EnsureJavaRuntimeAvailable();


                // An already listening server is reused and processId is left untouched, so Stop
                // will not kill it.
                if (!Running)
                {
                    Process p = Process.Start(GetStartInfo());
                    
                    var time = 0;
                    // Polls every 200 ms, giving at most 25 waits (5000 / 200); if the port never
                    // opens, no error is raised.
                    while (!Running && time < 5000)
                    {
                        Thread.Sleep(200);
                        time += 200;
                    }

                    // The id is kept whenever the process is still alive, even if the port never
                    // answered within the wait; a process that already exited leaves processId at
                    // zero.
                    if (!p.HasExited)
                    {
                        processId = p.Id;
                    }
                }

           
            
        }

        public void Stop()
        {
            // Zero means this instance holds no process of its own (it never recorded one, or has
            // stopped it already), so a server started elsewhere is left running.
            if (processId != 0)
            {
                Process p = Process.GetProcessById(processId);
                p.Kill();
                p.WaitForExit();
                processId = 0;
                // Removes the temporary user-extensions file once the owned server is gone.
                config.UserExtensions.CleanupTempFile();
            }
        }

        private void EnsureJavaRuntimeAvailable()
        {
            var classPath = Environment.GetEnvironmentVariable("CLASSPATH");
            var path = Environment.GetEnvironmentVariable("PATH");
            var hasClasspath = !string.IsNullOrEmpty(classPath);
            // Any case-insensitive occurrence of "java" anywhere in PATH counts; either this or a
            // non-empty CLASSPATH lets Start proceed.
            var hasJavaInPath = !string.IsNullOrEmpty(path) && path.IndexOf("java", StringComparison.OrdinalIgnoreCase) >= 0;

            if (hasJavaInPath) return;
            if (hasClasspath) return;

            throw new NotSupportedException("Unable to start selenium host process because Java was not found.  Please add Java's folder location to the PATH Environment variable.  You may need to logoff to apply your changes, btw.");
        }

        public bool Running
        {
            get
            {
                // True only means something accepts TCP connections on ServerName:Port; a
                // connection failure of any exception type yields false.
                bool retValue = true;

                using (TcpClient client = new TcpClient())
                {
                    try
                    {
                        client.Connect(ServerName, Port);
                        client.Close();
                    }
                    catch
                    {
                        retValue = false;
                    }
                }
                return retValue;
            }
        }

        #endregion

        private ProcessStartInfo GetStartInfo()
        {
            // java.exe is given without a folder, so it is resolved through the search path; the
            // arguments come from SeleniumRemoteControlArgumentBuilder.
            ProcessStartInfo psi = new ProcessStartInfo("java.exe", GetArguments());

            if (HideProcess)
            {
                psi.WindowStyle = ProcessWindowStyle.Hidden;
            }

            // A password is applied only together with a user name; the plain string is copied
            // character by character because ProcessStartInfo.Password takes a SecureString.
            if (!string.IsNullOrEmpty(UserName))
            {
                psi.UserName = UserName;
                if (!string.IsNullOrEmpty(Password))
                {
                    SecureString secure = new SecureString();
                    foreach (char c in Password)
                    {
                        secure.AppendChar(c);
                    }

                    psi.Password = secure;
                }
            }

            return psi;
        }

        private string GetArguments()
        {
            return new SeleniumRemoteControlArgumentBuilder(config).GetArguments();
        }
    }
}
