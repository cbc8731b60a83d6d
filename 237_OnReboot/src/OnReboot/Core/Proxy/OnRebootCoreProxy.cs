/*
 * Runs the reboot-time instruction pass synchronously. It stops the product's processes and
 * services, reads the instruction file and applies Copy, Delete and Reboot instructions in that
 * order. Launch instructions follow only when nothing is pending for on-close, and then everything
 * that was stopped is restarted. ShowOldForm on the shared instance also decides whether the proxy
 * form and message classes display anything.
 */
using System;
using System.IO;
using System.ServiceProcess;
using Updater_ReplaceOnReboot.BL;
using Updater_OnWorkComplete.BL;
using Updater_OnWorkComplete.Enums;
using OnReboot.BL;

namespace OnReboot.Core.Proxy
{
    /// <summary>
    /// Singleton that runs the same OnReboot.txt pass as RALLATO_FileReplacer with no form of its
    /// own, and records failure in IsOnRebootFailed.
    /// </summary>
    public class OnRebootCoreProxy
    {
        private static OnRebootCoreProxy _inst;
        private readonly string CANT_REPLACE_PROMPT = "Pelnero Update Manager was unable to replace the necessary files.  Please contact Support at 800.555.0100 (US), 800.555.0199 (CAN) for assistance.";
        
        /// <summary>
        /// Read by the proxy form and message classes; when false they display nothing and report
        /// OK.
        /// </summary>
        public bool ShowOldForm { get; set; } = true;

        private readonly ServicesHelper servicesHelper = new ServicesHelper();
        private readonly ProcessesHelper processesHelper = new ProcessesHelper();
        private readonly Updater_FileReplace ufr = new Updater_FileReplace();

        /// <summary>
        /// Prevents a default instance of the <see cref="OnRebootCoreProxy"/> class from being created.
        /// </summary>
        private OnRebootCoreProxy() {
        }

        public static OnRebootCoreProxy Inst
        {
            get
            {
                return _inst ?? (_inst = new OnRebootCoreProxy());
            }
        }

        /// <summary>
        /// Set only in ProcessOnRebootErrors, after the failed flag is written, and never cleared,
        /// so it stays true for the life of the instance.
        /// </summary>
        public bool IsOnRebootFailed { get; private set; }

        public void StartOnRebootProcess(bool isSilentMode, bool isVerifyFiles)
        {
            string exePath = RegistryHelper.Instance.GetPelneroRegistrySetting("General", "EXEPath", true);
            // Plain concatenation assumes EXEPath ends in a separator, so C:\App\ gives
            // C:\App\logs\OnReboot.txt.
            string fileName = exePath + "logs\\OnReboot.txt";
            
            // Without an instruction file nothing is stopped and logging is never initialized;
            // only the install-status step and Close below run.
            if (File.Exists(fileName))
            {
                string logfile = exePath + "logs\\OnReboot.failed";

                // if no one is logged on, force it to silent mode   
                isSilentMode = isSilentMode || MessageService.Instance.IsRunningAsSystem();
                ufr.IsSilentMode = isSilentMode;
                Updater_FileReplace.IsVerifyFiles = isVerifyFiles;
                MessageService.Instance.IsSilentMode = isSilentMode;
                string version = RegistryHelper.Instance.GetPelneroRegistrySetting("General", "Installed Version", true);
                string logFilePath = System.IO.Path.Combine(exePath, "logs");
                LogManager.Inst.Initialize(logFilePath, "Pelnero OnReboot Utility", version, false, isSilentMode, isVerifyFiles);


                processesHelper.StopPelneroProcessesIfRunning();
                servicesHelper.StopPelneroServicesIfRunning();

                ServiceController serviceController = null;
                processesHelper.WaitForOnCloseProcessFinished();  // Wait for any ON_CLOSE instances to finish
                ufr.ReadInstructionFile(fileName);

                // Stop ACEServer if we've got copies to do
                var checkService = false;
                // The named service is stopped only when at least one Copy instruction exists, and
                // only then is it restarted after the Reboot step.
                if (ufr.InstructionList.GetInstructions(InstructionType.Copy).Count > 0)
                {
                    serviceController = servicesHelper.StopServiceIfRunning("PelneroAceServer");
                    checkService = true;
                }

                // Process instructions
                ufr.ProcessInstructions(InstructionType.Copy);
                ufr.ProcessInstructions(InstructionType.Delete);
                ufr.ProcessInstructions(InstructionType.Reboot);

                if (checkService)
                {
                    servicesHelper.RestartServiceAsNecessary(serviceController);
                }

                //Run Post-Upgrade Utility (Release Notes)
                if (!ufr.IsAnyPendingOnCloseInstructionsRemaining())
                {
                    // Launch instructions run only after all file work is done, and are skipped
                    // while on-close instructions remain pending.
                    ufr.ProcessInstructions(InstructionType.Launch);
                }

                // Remove instructions file
                try
                {
                    // The instruction file is removed even when some instructions failed; what
                    // failed survives only in the .failed file.
                    File.Delete(fileName);
                }
                catch (Exception ex)
                {
                    this.LogMessage("Error deleting " + fileName + "\r\n Reason: " + ex.Message);
                    MessageService.Instance.ShowDebugMessage(ex);
                }

                // check to see if any remaining instructions
                if (ufr.IsAnyInstructionsRemaining())
                {
                    ProcessOnRebootErrors(logfile);
                }
                RestartProcessesAndServices();
            }

            // The install-status flag is cleared on success and also when no instruction file was
            // found.
            if (IsOnRebootFailed == false)
            {
                RegistryHelper.Instance.ClearInstallStatusFlag();
            }
            LogManager.Inst.Close();
        }

        private void RestartProcessesAndServices()
        {
            servicesHelper.RestartServicesAsNecessary();
            processesHelper.RestartProcessesAsNecessary();
        }

        /// <summary>
        /// Replaces any earlier .failed file with the original text of every instruction still in
        /// the list, one per line, then sets the failed flag and shows the error. Every exception
        /// is swallowed, so a failure part way through skips the later steps, including setting
        /// IsOnRebootFailed.
        /// </summary>
        private void ProcessOnRebootErrors(string logfile)
        {
            try
            {
                if (File.Exists(logfile))
                {
                    File.Delete(logfile);
                }
                foreach (BaseInstruction instruction in ufr.InstructionList)
                {
                    File.AppendAllText(logfile, $"{instruction.OriginalInstructionString}\r\n");
                }
                RegistryHelper.Instance.SetInstallFailedFlag("N/A", "N/A", "Failed to run all OnReboot.txt instructions");
                IsOnRebootFailed = true;
                MessageService.Instance.ShowErrorMessage(CANT_REPLACE_PROMPT, "Pelnero Update Manager", true);
            }
            catch
            {
            }
        }
    }
}
