/*
 * Finds running processes by name, terminates them and works out each process's owner from its
 * access token. StopProcess only ends processes owned by the same account as the current process.
 * When the code runs under the system account, StopProcessSpecial ends every matching process and
 * merges the owners' names into a semicolon-separated registry list under Autorun. Owner lookup
 * goes through the native API helper and each kill is logged through the message service. Failures
 * come back as a false return rather than being thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;

using Microsoft.Win32;

using Pelnero.Common.Helpers;
using Pelnero.Common.Helpers.Interfaces;

using Rallato.Updater.Interfaces;

namespace Rallato.Updater
{
    public class ProcessHelper : IProcessHelper
    {
        readonly INativeApiHelper nativeApiHelper;
        readonly ISystemHelper systemHelper;
        readonly IRegistryHelper registryHelper;
        readonly IMessageService messageService;

        public ProcessHelper(IIocContainer container)
        {
            nativeApiHelper = container.ResolveNativeApiHelper();
            systemHelper = container.ResolveSystemHelper();
            registryHelper = container.ResolveRegistryHelper();
            messageService = container.ResolveMessageService();
        }

        /// <summary>
        /// Terminates the calling process itself, so nothing after this call is meant to run.
        /// </summary>
        public void KillCurrentProcess()
        {
            MockableProcess.GetCurrentProcess().Kill();
        }

        /// <summary>
        /// processFound is true when any process with the name exists, even if none belongs to the
        /// current user. Processes owned by other accounts are skipped and leave done unchanged. A
        /// failure to enumerate processes returns false with processFound still false.
        /// </summary>
        public bool StopProcess(string processName, out bool processFound)
        {
            bool done = true;
            processFound = false;
            // Uses the same token lookup as for the other processes, so the ownership test below
            // is a plain string match on the account names.
            string currentUserName = GetCurrentUser();

            try
            {
                var processes = MockableProcess.GetProcessesByName(processName);
                processFound = processes.Any();

                if (processFound)
                {
                    foreach (IMockableProcess process in processes)
                    {
                        try
                        {
                            if (GetProcessUser(process) == currentUserName)
                            {
                                process.Kill();
                                // Waits at most 500 ms for the process to exit. The result
                                // replaces done, so the value returned is that of the last process
                                // the loop tried to kill.
                                done = process.WaitForExit(500);
                                messageService.LogMessage($"StopProcess for {processName} for {currentUserName} killed Process with Id = {process.Id}");
                            }
                        }
                        catch (Exception ex)
                        {
                            // A kill that throws is logged with the process Id and the exception
                            // text, and the loop moves on to the next process.
                            done = false;
                            messageService.LogMessage($"StopProcess for {processName} for {currentUserName} failed to kill Process with Id = {process.Id}");
                            messageService.LogMessage(ex.Message);
                        }
                    }
                }
            }
            catch
            {
                done = false;
            }

            return done;
        }

        /// <summary>
        /// Any error while enumerating processes is reported as not running.
        /// </summary>
        public bool IsProcessRunning(string processName)
        {
            try
            {
                var processes = MockableProcess.GetProcessesByName(processName);
                return processes.Any();
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Outside the system account this is exactly StopProcess. Under it, every process with the
        /// name is killed whatever its owner, and the owners are added to the registry list named
        /// after the process.
        /// </summary>
        public bool StopProcessSpecial(string processName, out bool processFound)
        {
            if (!systemHelper.IsRunningAsSystem())
            {
                return StopProcess(processName, out processFound);
            }

            bool done = true;
            processFound = false;
            List<string> users = new List<string>();

            try
            {
                var processes = MockableProcess.GetProcessesByName(processName);
                processFound = processes.Any();

                if (processFound)
                {
                    foreach (IMockableProcess process in processes)
                    {
                        string userName = GetProcessUser(process);
                        if (!string.IsNullOrWhiteSpace(userName))
                        {
                            // Owners are upper-cased before merging, for example DOM\ann becomes
                            // DOM\ANN. Entries already stored are added as they are, so Distinct
                            // only collapses names with identical case.
                            users.Add(userName.ToUpperInvariant());
                        }

                        try
                        {
                            process.Kill();
                            done = process.WaitForExit(500);
                            messageService.LogMessage($"StopProcessSpecial for {processName} for {userName} killed Process with Id = {process.Id}");
                        }
                        catch (Exception ex)
                        {
                            done = false;
                            messageService.LogMessage($"StopProcessSpecial for {processName} for {userName} failed to kill Process with Id = {process.Id}");
                            messageService.LogMessage(ex.Message);
                        }
                    }

                    // The list is read only when a matching process existed. Example: owners
                    // [DOM\ANN] and a stored "DOM\BOB;DOM\ANN" build ANN, BOB, ANN, which is
                    // written back as "DOM\ANN;DOM\BOB". An empty stored value splits into one
                    // empty entry, which stays in the joined result as a trailing ";".
                    string currentUsers = registryHelper.GetProductRegistryValue("Autorun", $"{processName}RunForUsers", string.Empty, true);
                    users.AddRange(currentUsers.Split(';').ToList());
                    registryHelper.SetProductRegistryObject(Registry.LocalMachine, "Autorun", $"{processName}RunForUsers", string.Join(";", users.Distinct()));
                }
            }
            catch
            {
                done = false;
            }

            return done;
        }

        protected virtual string GetProcessUser(IMockableProcess process)
        {
            IntPtr tokenHandle = IntPtr.Zero;

            try
            {
                nativeApiHelper.GetOpenProcessToken(process.Handle, ProcessAccessTokenFilter.TOKEN_QUERY, out tokenHandle);
                WindowsIdentity windowsIdentity = new WindowsIdentity(tokenHandle);
                return windowsIdentity.Name;
            }
            catch
            {
                return string.Empty;
            }
            finally
            {
                if (tokenHandle != IntPtr.Zero)
                {
                    nativeApiHelper.CloseProcessHandle(tokenHandle);
                }
            }
        }

        protected virtual string GetCurrentUser()
        {
            return GetProcessUser(MockableProcess.GetCurrentProcess());
        }
    }
}
