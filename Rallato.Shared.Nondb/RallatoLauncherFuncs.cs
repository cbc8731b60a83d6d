using System;
using System.Diagnostics;

namespace Rallato.Shared.Nondb
{
    /// <summary>
    /// Starts the suite's modules from the suite's folder. The class derives from
    /// MarshalByRefObject because the Launcher creates it in its own AppDomain before calling it.
    /// </summary>
    public partial class RallatoLauncherFuncs : MarshalByRefObject
    {
        /// <summary>
        /// Starts appName from the suite's folder with the given arguments; false when it could
        /// not be started.
        /// </summary>
        public static bool LaunchPelneroApp(string appName, string args)
        {
            string exePath = RegFuncs.GetPelneroExePath();
            try
            {
                ProcessStartInfo startInfo = new ProcessStartInfo(exePath + appName, args ?? string.Empty);
                startInfo.WorkingDirectory = exePath;
                startInfo.UseShellExecute = false;
                return Process.Start(startInfo) != null;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error launching " + appName + " : " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Starts appName from the suite's folder and waits until it ends; false when it could not
        /// be started.
        /// </summary>
        public static bool LaunchPelneroAppAndWait(string appName, string args)
        {
            string exePath = RegFuncs.GetPelneroExePath();
            try
            {
                ProcessStartInfo startInfo = new ProcessStartInfo(exePath + appName, args ?? string.Empty);
                startInfo.WorkingDirectory = exePath;
                startInfo.UseShellExecute = false;
                using (Process process = Process.Start(startInfo))
                {
                    if (process == null)
                        return false;
                    process.WaitForExit();
                    return true;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error launching " + appName + " : " + ex.Message);
                return false;
            }
        }
    }
}
