using System;
using System.Diagnostics;
using Rallato.Updater.Interfaces;

namespace Rallato.Updater
{
    /// <summary>
    /// Starts programs for the updater; false when the program could not be started.
    /// </summary>
    public class LaunchApplicationService : ILaunchApplicationService
    {
        public bool LaunchProcess(string commandToLaunch) => LaunchProcess(commandToLaunch, string.Empty, false, false);

        public bool LaunchProcess(string commandToLaunch, bool waitForProcessToComplete) => LaunchProcess(commandToLaunch, string.Empty, waitForProcessToComplete, false);

        public bool LaunchProcess(string commandToLaunch, string commandLineParameters) => LaunchProcess(commandToLaunch, commandLineParameters, false, false);

        public bool LaunchProcess(string commandToLaunch, string commandLineParameters, bool waitForProcessToComplete) => LaunchProcess(commandToLaunch, commandLineParameters, waitForProcessToComplete, false);

        public bool LaunchProcess(string commandToLaunch, string commandLineParameters, bool waitForProcessToComplete, bool startMinimized)
        {
            try
            {
                var startInfo = new ProcessStartInfo(commandToLaunch, commandLineParameters ?? string.Empty)
                {
                    UseShellExecute = true,
                    WindowStyle = startMinimized ? ProcessWindowStyle.Minimized : ProcessWindowStyle.Normal
                };
                using (var process = Process.Start(startInfo))
                {
                    if (waitForProcessToComplete && process != null)
                    {
                        process.WaitForExit();
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool LaunchProcessAndWait(string commandToLaunch) => LaunchProcess(commandToLaunch, string.Empty, true, false);

        public bool LaunchProcessAndWait(string commandToLaunch, string commandLineParameters) => LaunchProcess(commandToLaunch, commandLineParameters, true, false);

        public bool LaunchProcessMinimized(string commandToLaunch) => LaunchProcess(commandToLaunch, string.Empty, false, true);

        public bool LaunchProcessMinimized(string commandToLaunch, bool waitForProcessToComplete) => LaunchProcess(commandToLaunch, string.Empty, waitForProcessToComplete, true);

        public bool LaunchProcessMinimized(string commandToLaunch, string commandLineParameters, bool waitForProcessToComplete) => LaunchProcess(commandToLaunch, commandLineParameters, waitForProcessToComplete, true);

        public bool LaunchProcessAndWaitMinimized(string commandToLaunch) => LaunchProcess(commandToLaunch, string.Empty, true, true);

        public bool LaunchProcessAndWaitMinimized(string commandToLaunch, string commandLineParameters) => LaunchProcess(commandToLaunch, commandLineParameters, true, true);
    }
}
