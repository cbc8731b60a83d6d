/*
 * Runs the reboot-time instruction pass on a BackgroundWorker while an optional wait form shows
 * progress. The constructor sets silent and verify modes, starts logging and launches the work.
 * The worker stops processes and services, applies Copy, Delete and Reboot instructions, runs
 * Launch instructions when nothing is pending for on-close, and restarts what it stopped. On
 * completion the form shows the result for a minute, or in silent mode is dropped at once;
 * releasing the form lets Program's loop end.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Updater_ReplaceOnReboot.BL;
using Updater_OnWorkComplete;
using Updater_OnWorkComplete.BL;
using OnReboot.BL;
using Updater_OnWorkComplete.Enums;
using System.ServiceProcess;

namespace Updater_ReplaceOnReboot
{
    class RALLATO_FileReplacer
    {
        private readonly BackgroundWorker bg;
        private PleaseWaitForm form;
        private readonly Timer _timer;
        private readonly ServicesHelper servicesHelper = new ServicesHelper();
        private readonly ProcessesHelper processesHelper = new ProcessesHelper();
        private readonly Updater_FileReplace ufr = new Updater_FileReplace();
        /// <summary>
        /// Replaced by a failure text when instructions remain or the worker throws, and shown on
        /// the form at completion.
        /// </summary>
        private string _CompleteMsg = "Pelnero Dental installation completed successfully!";
        private readonly string CANT_REPLACE_PROMPT = "Pelnero Update Manager was unable to replace the necessary files.  Please contact Support at 800.555.0100 (US), 800.555.0199 (CAN) for assistance.";


        public RALLATO_FileReplacer( bool isSilentMode, bool isVerifyFiles)
        {
            // if no one is logged on, force it to silent mode
            isSilentMode = isSilentMode || MessageService.Instance.IsRunningAsSystem();
            ufr.IsSilentMode = isSilentMode;
            // IsVerifyFiles is static, so it applies to every copy instruction's version check.
            Updater_FileReplace.IsVerifyFiles = isVerifyFiles;
            MessageService.Instance.IsSilentMode = isSilentMode;

            string exePath = RegistryHelper.Instance.GetPelneroRegistrySetting("General", "EXEPath", true);
            string version = RegistryHelper.Instance.GetPelneroRegistrySetting("General", "Installed Version", true);
            string logFilePath = Path.Combine(exePath, "logs");
            LogManager.Inst.Initialize(logFilePath, "Pelnero OnReboot Utility", version, false, isSilentMode, isVerifyFiles);

            bg = new BackgroundWorker();
            bg.DoWork += new DoWorkEventHandler(Worker_DoWork);
            bg.RunWorkerCompleted += new RunWorkerCompletedEventHandler(Bg_RunWorkerCompleted);
            _timer = new Timer();
            _timer.Tick += Timer_Tick;
            _timer.Interval = 60000; // wait 1 minute
            Go();
        }

        /// <summary>
        /// The form is created before the worker starts, so this stays false until the timer or
        /// silent completion clears it.
        /// </summary>
        public bool Closing { get { return form == null; } }
        public void Go()
        {
            form = new PleaseWaitForm();
            // The form is created even in silent mode; it is what keeps Closing false while the
            // worker runs.
            if (!MessageService.Instance.IsSilentMode)
            {
                form.Show();
            }
            bg.RunWorkerAsync();
        }

        /// <summary>
        /// The timer starts only on non-silent completion, and its first tick, a minute later,
        /// closes the form and so ends the main loop.
        /// </summary>
        private void Timer_Tick(object sender, EventArgs e)
        {
            if (form != null)
            {
                form.Close();
                form = null;
            }
        }

        private void Bg_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // An exception from Worker_DoWork skips its own restart step, so processes and
            // services are restarted here.
            if (e.Error != null)
            {
                this.LogMessage("Error processing OnReboot instructions\r\n Reason: " + e.Error.Message);
                _CompleteMsg = CANT_REPLACE_PROMPT;
                try
                {
                    RestartProcessesAndServices();
                }
                catch (Exception ex)
                {
                    this.LogMessage("Error restarting programs and services\r\n Reason: " + ex.Message);
                }
            }
            // Logging stops here, before the form update and flag clearing, so any later log calls
            // are not written.
            LogManager.Inst.Close();
            if (!MessageService.Instance.IsSilentMode)
            {
                form.SetLabel(_CompleteMsg);
                form.FillProgressToFull();
                _timer.Start();
            }
            else
            {
                form = null;
            }
            // The install-status flag is cleared whether or not the pass failed.
            RegistryHelper.Instance.ClearInstallStatusFlag();
        }


        private void Worker_DoWork(object sender, DoWorkEventArgs e)
        {
            string exePath = RegistryHelper.Instance.GetPelneroRegistrySetting("General", "EXEPath", true);
            // Plain concatenation expects EXEPath to end in a separator, so C:\App\ gives
            // C:\App\logs\OnReboot.txt. Without that file the worker does nothing.
            string fileName = exePath + "logs\\OnReboot.txt";
            if (File.Exists(fileName))
            {
                string logfile = exePath + "logs\\OnReboot.failed";

                processesHelper.StopPelneroProcessesIfRunning();
                servicesHelper.StopPelneroServicesIfRunning();

                ServiceController serviceController = null;
                processesHelper.WaitForOnCloseProcessFinished();  // Wait for any ON_CLOSE instances to finish
                ufr.ReadInstructionFile(fileName);

                // Stop ACEServer if we've got copies to do
                var checkService = false;
                // The named service is stopped, and later restarted right after the Reboot step,
                // only when at least one Copy instruction exists.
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
                    ufr.ProcessInstructions(InstructionType.Launch);
                }

                // Remove instructions file
                try
                {
                    // The instruction file is removed even if instructions failed; failures are
                    // kept only in the .failed file.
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
        }

        private void RestartProcessesAndServices()
        {
            servicesHelper.RestartServicesAsNecessary();
            processesHelper.RestartProcessesAsNecessary();
        }

        /// <summary>
        /// Overwrites any earlier .failed file with the original text of each instruction still
        /// listed. It then switches the completion text, sets the failed flag and shows the error.
        /// Every exception is swallowed, so an error part way through skips the remaining steps.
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
                _CompleteMsg = "Please check the OnReboot.failed file for details of what failed.";
                RegistryHelper.Instance.SetInstallFailedFlag("N/A", "N/A", "Updater_OnReboot/BL/RALLATO_FileReplacer worker has instructions remaining");
                MessageService.Instance.ShowErrorMessage(CANT_REPLACE_PROMPT, "Pelnero Update Manager", true);
            }
            catch
            {
            }
        }
    }
}
