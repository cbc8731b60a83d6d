/*
 * Parses one pipe-separated launch instruction and starts the named program when the instruction's
 * target matches the node type read from the registry. The constructor parses the line into
 * fields. Process then decides whether to launch, and LaunchProcess starts the program. Before
 * UpdateManager.exe it kills running InhibitUpdater processes, and for InhibitUpdater.exe it
 * supplies the arguments itself. It waits for exit only for programs not on a fixed list. A failed
 * launch or an unreadable node type makes Process return false.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace Updater_OnWorkComplete.BL
{
    internal class LaunchInstruction : BaseInstruction
    {
        /// <summary>
        /// The first field is not read here, the second is the target code and the third the
        /// program path; a fourth field, if present, is the argument string.
        /// </summary>
        const int MINIMUM_DATA_LENGHT = 3;

        private string applicationPath;
        private string applicationArgs;

        /// <summary>
        /// Set from the target code: S or T selects servers, W or F selects workstations, and B
        /// selects both. Any other code leaves all three false, so nothing is launched.
        /// </summary>
        private bool launchOnServer;
        private bool launchOnWorkstation;
        private bool launchOnBoth;

        public LaunchInstruction(string instruction)
        {
            ReadInstruction(instruction);
        }

        /// <summary>
        /// Returns true whenever nothing needs launching. For example, an S instruction on a
        /// workstation skips the launch and still returns true, as does a blank path.
        /// </summary>
        public override bool Process()
        {
            bool launched = false;
            bool result = true;

            if (!string.IsNullOrWhiteSpace(applicationPath))
            {
                if (launchOnBoth)
                {
                    launched = true;
                }
                else if (launchOnServer && RegistryHelper.Instance.IsServer)
                {
                    launched = true;
                }
                else if (launchOnWorkstation && RegistryHelper.Instance.IsWorkstation)
                {
                    launched = true;
                }
                else if (!(RegistryHelper.Instance.IsServer || RegistryHelper.Instance.IsWorkstation))
                {
                    launched = false;
                    result = false;
                    this.LogMessage("Error reading NodeType registry");
                }

                if (launched)
                {
                    result = LaunchProcess();
                }
            }

            return result;
        }

        private bool LaunchProcess()
        {
            bool result = true;

            try
            {
                Process process = new Process();
                ProcessStartInfo startInfo = new ProcessStartInfo(applicationPath);
                // Exact, case-sensitive match on the file name only.
                if ((Path.GetFileName(startInfo.FileName) == "UpdateManager.exe"))
                {
                    try
                    {
                        Process[] inhibitUpdaterProcess = System.Diagnostics.Process.GetProcessesByName("InhibitUpdater");
                        // If this process is already running, kill it as this older version of Inhibit Updater will cause issues when launched.
                        if (inhibitUpdaterProcess != null && inhibitUpdaterProcess.Length > 0)
                        {
                            foreach (Process oldInhibitUpdater in inhibitUpdaterProcess)
                            {
                                try
                                {
                                    oldInhibitUpdater.Kill();
                                }
                                catch
                                {
                                    this.LogMessage("OnClose (old): LaunchInstruction for UpdateManager.exe was unable to kill InhibitUpdater.");
                                }
                            }
                        }
                    }
                    catch
                    {
                        this.LogMessage("OnClose (old): LaunchInstruction for UpdateManager.exe was unable to determine if InhibitUpdater process is running.");
                    }
                }

                if ((Path.GetFileName(startInfo.FileName) == "InhibitUpdater.exe"))
                {
                    //We need to set instruction for launch InhibitUpdator.exe for the current Pelnero process
                    string exeName = System.Diagnostics.Process.GetCurrentProcess().ProcessName;
                    // Replaces any argument string read from the instruction, and the field keeps
                    // this value afterwards.
                    applicationArgs = "/appname:" + exeName;
                }

                if (!string.IsNullOrWhiteSpace(applicationArgs))
                {
                    startInfo.Arguments = applicationArgs;
                }

                process.StartInfo = startInfo;
                process.Start();

                if (NeedToWaitForProcessExit(startInfo))
                {
                    // Blocks this instruction until the started program exits; listed programs are
                    // left running.
                    process.WaitForExit();
                }
            }
            catch
            {
                // Any exception from starting or waiting, such as a missing program file, reports
                // false.
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Returns true only when the file name is not in the list: FirstOrDefault yields null for
        /// no match, and IsNullOrWhiteSpace turns that into "wait". For example, updatemanager.exe
        /// matches UpdateManager.exe after upper-casing, so it is not waited for.
        /// </summary>
        private bool NeedToWaitForProcessExit(ProcessStartInfo psi)
        {
            // Need to compare without case sensitivity because we don't know case sensitivity in the instructions file since it can be manually updated
            return string.IsNullOrWhiteSpace((new List<string> { "UpdateManager.exe", "InhibitUpdater.exe", "WebSyncReminder.exe", "RallatoQuickLaunch.exe" })
                .FirstOrDefault(fileName => (fileName.ToUpperInvariant() == Path.GetFileName(psi.FileName).ToUpperInvariant())));
        }

        /// <summary>
        /// Splits on '|' without trimming, so spaces stay part of the code and path. With fewer
        /// than three fields every setting keeps its default and Process launches nothing.
        /// </summary>
        protected override void ReadInstruction(string instruction)
        {
            OriginalInstructionString = instruction;
            Data = instruction.Split('|');
            int dataLength = Data.Length;
            if (dataLength >= MINIMUM_DATA_LENGHT)
            {
                launchOnServer = ((Data[1] == "S") || (Data[1] == "T"));
                launchOnWorkstation = ((Data[1] == "W") || (Data[1] == "F"));
                launchOnBoth = (Data[1] == "B");
                applicationPath = Data[2];
                if (dataLength > MINIMUM_DATA_LENGHT)
                {
                    applicationArgs = Data[3];
                }
            }
        }
    }
}
