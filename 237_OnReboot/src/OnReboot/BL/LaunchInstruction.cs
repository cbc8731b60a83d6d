using System;
using System.Collections.Generic;
using System.Linq;
using Updater_OnWorkComplete.BL;
using Updater_OnWorkComplete.Enums;
using System.IO;
using System.Diagnostics;
using Updater_ReplaceOnReboot.BL;

namespace OnReboot.BL
{
    /// <summary>
    /// This class has methods that handle "Launch Application" instructions
    /// </summary>
    internal class LaunchInstruction : BaseInstruction
    {
        /// <summary>
        /// Fields are split on '|' and a usable LAUNCH line needs at least three of them: tag,
        /// target node and application path. A fourth field, when present, holds the arguments.
        /// </summary>
        private const int MINIMUM_DATA_LENGHT = 3;

        private string applicationPath;
        private string applicationArgs;
        private bool launchOnServer;
        private bool launchOnWorkstation;
        private bool launchOnBoth;

        /// <summary>
        /// Constructor that  reads the given instruction and sets the properties according with the given data.
        /// </summary>
        public LaunchInstruction(string instruction)
        {
            ReadInstruction(instruction);
        }

        /// <summary>
        /// Checks if it's supposed to run on given NodeType from Registry.
        /// If conditions are met LaunchInstruction will run the given process and return result.
        /// </summary>
        /// <returns>Execution result</returns>
        public override bool Process()
        {
            bool needToLaunch = false;
            bool result = true;

            if (!string.IsNullOrWhiteSpace(applicationPath))
            {
                // The checks run in order. "B" launches on any node, while "S" and "W" launch only
                // on a matching node type.
                if (launchOnBoth) // B - Both
                {
                    needToLaunch = true;
                }
                else if (launchOnServer && RegistryHelper.Instance.IsServer) // S - target server
                {
                    needToLaunch = true;
                }
                else if (launchOnWorkstation && RegistryHelper.Instance.IsWorkstation) // W - Target workstation
                {
                    needToLaunch = true;
                }
                else if (!RegistryHelper.Instance.IsServer && !RegistryHelper.Instance.IsWorkstation)    // fallback
                {
                    needToLaunch = false;
                    result = false;

                    LogExt.LogMessage(this, "Error reading NodeType registry");
                }

                if (needToLaunch)
                {
                    result = LaunchProcess();
                }
            }

            return result;
        }

        /// <summary>
        /// Launch given process.
        /// </summary>
        /// <returns>Execution result</returns>
        private bool LaunchProcess()
        {
            bool success = true;
            try
            {
                Process process = new Process();
                ProcessStartInfo startInfo = new ProcessStartInfo(applicationPath);
                // Before UpdateManager.exe starts, any running InhibitUpdater is killed. A failure
                // to kill it is logged and does not stop the launch.
                if (Path.GetFileName(startInfo.FileName) == "UpdateManager.exe")
                {
                    try
                    {
                        Process[] updaterProcesses = System.Diagnostics.Process.GetProcessesByName("InhibitUpdater");
                        foreach (Process p in updaterProcesses)
                        {
                            try
                            {
                                p.Kill();
                            }
                            catch
                            {
                                LogExt.LogMessage(this, "OnReboot (old): LaunchInstruction for UpdateManager.exe was unable to kill InhibitUpdater.");
                            }
                        }
                    }
                    catch
                    {
                        LogExt.LogMessage(this, "OnReboot (old): LaunchInstruction for UpdateManager.exe was unable to determine if InhibitUpdater process is running.");
                    }
                }
                // For InhibitUpdater.exe, any arguments read from the instruction are overwritten
                // with the name of this process.
                if (Path.GetFileName(startInfo.FileName) == "InhibitUpdater.exe")
                {
                    var processName = System.Diagnostics.Process.GetCurrentProcess().ProcessName;
                    applicationArgs = "/appname:" + processName;
                }

                if (!string.IsNullOrWhiteSpace(applicationArgs))
                {
                    startInfo.Arguments = applicationArgs;
                }

                process.StartInfo = startInfo;
                process.Start();

                // The listed helper programs are left running and not waited on. Any other program
                // blocks this instruction until it exits, so a program that never exits stalls the
                // whole run.
                if (NeedToWaitForProcessExit(startInfo))
                {
                    process.WaitForExit();
                }
            }
            catch
            {
                success = false;
            }

            return success;
        }

        /// <summary>
        /// Checks if "LAUNCH" instruction need to wait the given process ends to go ahead. 
        /// </summary>
        /// <param name="psi">Start info of the launched process</param>
        /// <returns>Result of process VS instruction to wait analysis</returns>
        private bool NeedToWaitForProcessExit(ProcessStartInfo psi)
        {
            // The match on file name ignores case. If a name is found the result is non-empty,
            // which yields false, meaning "do not wait".
            return string.IsNullOrWhiteSpace(
                new List<string> {
                    "UpdateManager.exe",
                    "InhibitUpdater.exe",
                    "WebSyncReminder.exe",
                    "RallatoQuickLaunch.exe"
                }
                    .FirstOrDefault(
                    fileName =>
                        fileName.ToUpperInvariant() == Path.GetFileName(psi.FileName).ToUpperInvariant()
                ));
        }

        /// <summary>
        /// Reads "LAUNCH" instruction and store it in properties.
        /// </summary>
        /// <param name="instruction">Instruction string read from command file</param>
        protected override void ReadInstruction(string instruction)
        {
            OriginalInstructionString = instruction;
            Data = instruction.Split(new char[] { '|' });
            int dataLenght = Data.Length;

            // With fewer than three fields, nothing is set and the path stays null, so Process
            // reports success without launching anything.
            if (dataLenght >= MINIMUM_DATA_LENGHT)
            {
                // "T" and "F" are accepted as alternative codes for server and workstation.
                launchOnServer = (Data[1] == "S") || (Data[1] == "T");
                launchOnWorkstation = (Data[1] == "W") || (Data[1] == "F");
                launchOnBoth = (Data[1] == "B");
                applicationPath = Data[2];

                if (dataLenght > MINIMUM_DATA_LENGHT)
                {
                    applicationArgs = Data[3];
                }
            }
        }
    }
}
