/*
 * Finds other running processes by name, can kill them, and launches an executable after a
 * signature check. A process's user name comes from the Terminal Services API: it is the user
 * logged on to that process's session, read with WTSQuerySessionInformationW. Failures are caught
 * and, when a LogManager is given, logged as error lines; the overloads without a LogManager log
 * nothing.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Pelnero.Common.Helpers;
using Pelnero.Common.Helpers.Interfaces;
using CertValidator;
using UpdateManager.Core.Logging;

namespace UpdateManager.Core.Utils {
    public static class ProcessHelper {
        public static bool FindProcess(string processFriendlyName, bool killProcess)
        {
            return FindProcess(processFriendlyName, killProcess, (LogManager)null);
        }

        public static bool FindProcess(string processFriendlyName,bool killProcess,LogManager logger) {
            var found = false;
            // This is the caller's own session user, used only in the kill-failure message.
            var CurrentUser = GetCurrentUser(logger);

            try {
                // The current process is excluded. The location test doesn't depend on p, so when
                // the executing assembly's upper-cased path lacks the fixed text, no process
                // matches and the result is false.
                var mockProcesses = MockableProcess.GetProcessesByName(processFriendlyName)
                .Where(p => p.Id != MockableProcess.GetCurrentProcess().Id
                && Assembly.GetExecutingAssembly().Location.ToUpperInvariant().Contains("PELNERO"))
                .ToArray();
                found = mockProcesses.Any();

                if (found & killProcess) {
                    foreach (var item in mockProcesses) {
                        // Read before Kill so the log line can still name the session user.
                        var processUserName = GetProcessUserName(item, logger);
                        try {
                            // Kill is followed by a wait of up to one second; a failure is logged
                            // and the loop goes on with the next process.
                            item.Kill();
                            item.WaitForExit(1000);
                            logger?.Log($"FindProcess for {processFriendlyName} for {processUserName} killed Process with Id = {item.Id}", false);
                        }
                        catch(Exception ex) {
                            logger?.Log($"FindProcess running as {CurrentUser} for {processFriendlyName} for {processUserName} failed to kill Process with Id = {item.Id}", false);
                            logger?.Log("Error--UpdateManager.Core.Utils.ProcessHelper:" + ex.Message + "-" + ex.StackTrace, false);
                        }
                    }
                }
            }
            catch (Exception ex) {
                // A failure while listing processes leaves found false.
                logger?.Log("Error--UpdateManager.Core.Utils.ProcessHelper:" + ex.Message + "-" + ex.StackTrace, false);
            }

            return found;
        }


        public static bool FindProcess(string processFriendlyName, bool killProcess, string userName) {
            return FindProcess(processFriendlyName, killProcess, userName, null);
        }

        public static bool FindProcess(string processFriendlyName, bool killProcess, string userName, LogManager logger) {
            var found = false;
            try {
                // Note: userName will be passed as "[ServerName]\[Username]." but we must only use the [Username" part.
                if (userName.Contains("\\"))
                    userName = userName.Split('\\')[1];

                // An empty userName matches every process of that name except this one. Otherwise
                // the session user name must contain userName as a case-sensitive substring, so
                // "user1" also matches "user10".
                var mockProcesses = string.IsNullOrEmpty(userName)
                    ? MockableProcess.GetProcessesByName(processFriendlyName)
                        .Where(p => p.Id != Process.GetCurrentProcess().Id)
                        .ToArray()
                    : MockableProcess.GetProcessesByName(processFriendlyName)
                        .Where(p => p.Id != Process.GetCurrentProcess().Id
                                    && GetProcessUserName(p, logger).Contains(userName))
                        .ToArray();
                found = mockProcesses.Any();
                if (found & killProcess)
                    foreach (var item in mockProcesses)
                        try {
                            item.Kill();
                            item.WaitForExit(1000);
                            logger?.Log(
                                $"FindProcess for {processFriendlyName} for {userName} killed Process with Id = {item.Id}",
                                false);
                        }
                        catch (Exception ex) {
                            logger?.Log(
                                $"FindProcess for {processFriendlyName} for {userName} failed to kill Process with Id = {item.Id}",
                                false);
                            logger?.Log("Error--UpdateManager.Core.Utils.ProcessHelper:" + ex.Message + "-" + ex.StackTrace, false);
                        }
            }
            catch (Exception ex) {
                logger?.Log("Error--UpdateManager.Core.Utils.ProcessHelper:" + ex.Message + "-" + ex.StackTrace, false);
            }

            return found;
        }

        [DllImport("Wtsapi32.dll", EntryPoint = "WTSQuerySessionInformationW")]
        static extern bool WTSQuerySessionInformationW(
            IntPtr hServer, int SessionId, int WTSInfoClass, out IntPtr ppBuffer, out IntPtr pBytesReturned
        );

        /// <summary>
        /// This is the info class passed to WTSQuerySessionInformationW; the zero handle is the
        /// API's current-server handle, meaning the local machine.
        /// </summary>
        const int WTS_UserName = 5;
        static readonly IntPtr WTS_CURRENT_SERVER_HANDLE = IntPtr.Zero;

        private static string GetCurrentUser(LogManager logger)
        {
            return GetProcessUserName(MockableProcess.GetCurrentProcess(), logger);
        }

        private static string GetProcessUserName(IMockableProcess proc, LogManager logger)
        {
            var result = "Undefined";
            try
            {
                // The Idle process is skipped; Idle, a failed call or an exception all yield
                // "Undefined". The buffer is read as UTF-16 because the wide version of the API is
                // called.
                if (proc.ProcessName != "Idle" && WTSQuerySessionInformationW(WTS_CURRENT_SERVER_HANDLE, proc.SessionId, WTS_UserName, out var buffer, out _))
                {
                    result = Marshal.PtrToStringUni(buffer);
                }
            }
            catch (Exception ex)
            {
                logger?.Log("Error--ProcessHelper:" + ex.Message + "-" + ex.StackTrace, false);
            }
            return result;
        }

        public static void LaunchApplication(string updateManagerApp, LogManager logger)
        {
            if (!string.IsNullOrEmpty(updateManagerApp))
            {

                try
                {
                    // The file is started only when CertificateChecker accepts its signature, and
                    // a rejected file is logged; null or empty paths do nothing.
                    if (CertificateChecker.EnsureFileIsProperlySigned(updateManagerApp, false))
                    {
                        Process.Start(updateManagerApp);
                    }
                    else
                    {
                        logger?.Log("Error--ProcessHelper: Unable to validate '" + updateManagerApp + "'", false);
                    }
                }
                catch (Exception ex)
                {
                    logger?.Log("Error--ProcessHelper:" + ex.Message + "-" + ex.StackTrace, false);
                }
            }
        }
    }
}
