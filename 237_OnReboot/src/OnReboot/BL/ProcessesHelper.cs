using CertValidator;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Updater_ReplaceOnReboot.BL;

namespace OnReboot.BL
{
    internal class ProcessesHelper
    {
        /// <summary>
        /// The path is used as a plain prefix for the executable name, so it must already end with
        /// a separator.
        /// </summary>
        private readonly string PelneroExePath;
        // Stop any running Pelnero programs if associated system files need to be replaced.
        private readonly List<string> PelneroProcesses = new List<string> { "PAMgr", "PracAsst", "AppLauncher", "RallatoQuickLaunch", "WebSyncReminder", "WebSyncReminderExe", "eSyncReminder", "TimeClock", "EasyWeb", "SystemTray" };

        /// <summary>
        /// Only processes this instance actually stopped are restarted, and each one only once per
        /// stop pass.
        /// </summary>
        private readonly List<string> PelneroProcessesStopped = new List<string>();

        public ProcessesHelper()
        {
            // Setup the Pelnero System Info
            PelneroExePath = RegistryHelper.Instance.GetPelneroRegistrySetting("General", "EXEPath", true);
        }

        internal void StopPelneroProcessesIfRunning()
        {
            foreach (string processName in PelneroProcesses)
            {
                if (IsProcessRunning(processName))
                {
                    FindProcess(processName, true);
                    PelneroProcessesStopped.Add(processName);
                }
            }
        }

        internal void RestartProcessesAsNecessary()
        {
            foreach (string processName in PelneroProcessesStopped)
            {
                Process theProcess = new Process();

                string fileFullPath = PelneroExePath + processName + ".exe";

                // Only executables that pass the signature check are restarted. Any others stay
                // stopped with no message.
                if (CertificateChecker.EnsureFileIsProperlySigned(fileFullPath, false))
                {
                    ProcessStartInfo processStartInfo = new ProcessStartInfo(fileFullPath);
                    theProcess.StartInfo = processStartInfo;
                    theProcess.Start();
                }
            }
        }

        internal void WaitForOnCloseProcessFinished()
        {
            try
            {
                Process[] processList = Process.GetProcesses();

                // Wait up to 10 seconds to let the newer OnClose.exe process finish first
                var onCloseProcessList = processList.Where(p => p.ProcessName.ToLowerInvariant().Contains("onclose")).ToArray();

                // Only the first matching process is waited on, for at most 10 seconds. Any errors
                // are ignored.
                if (onCloseProcessList.Any())
                {
                    onCloseProcessList.First().WaitForExit(10000);
                }
            }
            catch { }
        }

        internal bool IsProcessRunning(string name)
        {
            return FindProcess(name, false) != string.Empty;
        }

        /// <summary>
        ///     Method that finds a process by friendly name and optionally terminates it.
        /// </summary>
        /// <param name="processFriendlyName">The process name to terminate without .exe</param>
        /// <param name="killprocess">Whether the found processes should be terminated</param>
        /// <returns>Name of process that was found</returns>
        private string FindProcess(string processFriendlyName, bool killprocess)
        {
            // Clear the result
            string result = string.Empty;
            try
            {
                // Ask the system for the process given
                Process[] theProcess = Process.GetProcessesByName(processFriendlyName);

                // Check if we found the process
                if (theProcess.Length > 0)
                {
                    result = processFriendlyName;
                }

                // The non-short-circuit & is harmless here because both operands are plain bools.
                if (theProcess.Length > 0 & killprocess)
                {
                    foreach (Process aProcess in theProcess)
                    {
                        // Kill it and wait for it to terminate
                        aProcess.Kill();
                        // Each kill waits at most one second. A kill that throws stops the loop
                        // for any remaining processes with the same name.
                        aProcess.WaitForExit(1000);
                    }
                }
            }
            catch (Exception e)
            {
                LogExt.LogMessage(this, "Attempting to find/terminate " + processFriendlyName + " generated the error: " + e.Message);
                MessageService.Instance.ShowDebugMessage(e);
            }

            return result;
        }
    }
}
