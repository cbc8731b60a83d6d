/*
 * Finishes a pending update by replaying the instructions in logs\OnReboot.txt under the install
 * directory read from the registry. The constructor settles silent mode and starts logging. Unless
 * admin rights were required but are missing, it shows a progress form and runs the work on a
 * BackgroundWorker. The worker waits briefly for UpdateManager, then loops through steps: read,
 * copy, delete, launch and clean up, and each step repeats while work remains and attempts last.
 * Cleanup either clears the install flag and removes .upd files, or writes the remaining
 * instructions back and schedules them for reboot, relaunching itself elevated when not admin.
 */
using Microsoft.Win32;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Principal;
using System.Windows.Forms;
using Updater_OnWorkComplete.Enums;

namespace Updater_OnWorkComplete.BL
{
    internal class RALLATO_FileReplacer
    {
        /// <summary>
        /// Retry budget for each step and for elevation prompts.
        /// </summary>
        private const int ATTEMPTS_COUNT = 3;

        private string instructionFile = string.Empty;
        private string exePath;
        private Step currentStep;
        /// <summary>
        /// Reset to ATTEMPTS_COUNT on entering each step; the post-decrement lets a step run up to
        /// four times in a row.
        /// </summary>
        private int attemptsLeft;

        private readonly ServicesHelper servicesHelper = new ServicesHelper();
        /// <summary>
        /// Holds the parsed instruction list shared by every step.
        /// </summary>
        private readonly Updater_FileReplace ufr = new Updater_FileReplace();
        private readonly string _CompleteMsg = "Pelnero Dental installation completed successfully!";

        /// <summary> Spin up another thread so the UI is responsive. </summary>
        readonly BackgroundWorker bg;
        /// <summary> UI thread. </summary>
        PleaseWaitForm form;

        readonly Timer _timer;

        private bool ExecutingAsAdmin { get; set; }
        private int retryElevatePermissionAttempts;


        public RALLATO_FileReplacer(bool executingAsAdmin, bool isSilentMode, bool isVerifyFiles)
        {
            // Running as SYSTEM forces silent mode as well.
            isSilentMode = isSilentMode || MessageService.Instance.IsRunningAsSystem();
            ExecutingAsAdmin = executingAsAdmin;
            ufr.IsSilentMode = isSilentMode;
            Updater_FileReplace.IsVerifyFiles = isVerifyFiles;
            MessageService.Instance.IsSilentMode = isSilentMode;
            exePath = RegistryHelper.Instance.GetPelneroRegistrySetting("General", "EXEPath", true);
            string version = RegistryHelper.Instance.GetPelneroRegistrySetting("General", "Installed Version", true);
            // If EXEPath is empty, Path.Combine yields just "logs" as the log location.
            LogManager.Inst.Initialize(Path.Combine(exePath, "logs"), "Pelnero OnClose Utility", version, ExecutingAsAdmin, isSilentMode, isVerifyFiles);

            // When admin rights were requested but the process lacks them, the install-failed flag
            // is set and the user is told, or the pending flag is set in silent mode. The
            // constructor then returns without creating the worker or timer.
            if (ExecutingAsAdmin && !IsCurrentProcessAdmin())
            {
                string adminPermissionRequest = "Pelnero Update Manager needs administrator permissions to finish the update. Please log in under an administrator account and right-click " + Path.Combine(exePath, "OnClose.exe") + " and select 'Run as Administrator'.";
                RegistryHelper.Instance.SetInstallFailedFlag("N/A", "N/A", "Updater_OnWorkComplete/BL/RALLATO_FileReplacer was not run as admin");

                MessageService.Instance.ShowErrorMessage(adminPermissionRequest, "Pelnero Update Manager", true);
                LogManager.Inst.Close();
                return;
            }

            bg = new BackgroundWorker();
            bg.DoWork += Bkgrnd_DoWork;
            bg.RunWorkerCompleted += Bg_RunWorkerCompleted;

            _timer = new Timer();
            _timer.Tick += Timer_Tick;
            // The interval is 60000 ms; the first tick closes the completion form.
            _timer.Interval = 60000; // Timer will tick every minute.

            Go();
        }

        public void Go()
        {
            // The form is created even in silent mode but shown only otherwise; the work runs on
            // the worker thread.
            form = new PleaseWaitForm();
            form.FormClosed += Form_FormClosed;

            if (!MessageService.Instance.IsSilentMode)
            {
                form.Show();
            }

            bg.RunWorkerAsync();
        }
        void Form_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Clearing the reference makes Closing report true once the user closes the form.
            form.FormClosed -= Form_FormClosed;
            form = null;
        }

        private void Bg_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // On success with nothing left, the completion text stays up until the one-minute
            // timer closes the form. Any other outcome just clears the form reference.
            if (e.Error != null)
            {
                this.ErrorLog(string.Format("Exception {0} encountered:\r\n{1}\r\n\r\n", e.Error.Message, e.Error.StackTrace));
            }
            LogManager.Inst.Close();

            if (e.Error == null && !MessageService.Instance.IsSilentMode && !ufr.IsAnyInstructionsRemaining())
            {
                form.SetLabel(_CompleteMsg);
                form.FillProgressToFull();
                _timer.Start();
            }
            else
            {
                form = null;
            }
            // The install status flag is cleared only when the run succeeded and no instruction is
            // left.
            if (e.Error == null && !ufr.IsAnyInstructionsRemaining())
            {
                RegistryHelper.Instance.ClearInstallStatusFlag();
            }
        }

        void Bkgrnd_DoWork(object sender, DoWorkEventArgs e)
        {
            exePath = RegistryHelper.Instance.GetPelneroRegistrySetting("General", "EXEPath", true);
            // Without an install path there is no instruction file, so the step loop is skipped by
            // going straight to Exit.
            if (!string.IsNullOrWhiteSpace(exePath))
            {
                instructionFile = Path.Combine(exePath, "logs","OnReboot.txt");
            }
            else
            {
                RegistryHelper.Instance.ClearInstallStatusFlag();
                currentStep = Step.Exit;
            }

            // Runs even when the step is already Exit.
            WaitForUpdateManagerProcessFinished();

            ExecuteStepActions();
        }

        /// <summary>
        /// True once the form reference is cleared by the user, the timer or completion.
        /// </summary>
        public bool Closing { get { return form == null; } }

        private void Timer_Tick(object sender, EventArgs e)
        {
            // Only the first tick has an effect; later ticks find the form already cleared.
            if (form != null)
            {
                form.Close();
                form = null;
            }
        }

        // 18936 - If UpdateManager.exe is running, wait up to 10 seconds for it to finish. 
        private void WaitForUpdateManagerProcessFinished()
        {
            try
            {
                Process[] processes = Process.GetProcessesByName("UpdateManager");
                if (processes.Any())
                {
                    processes.First().WaitForExit(10000);
                }
            }
            catch
            {
            }
        }

        private void ExecuteStepActions()
        {
            // Each handler sets currentStep. A handler that leaves it unchanged runs again, which
            // is how retries happen.
            while (currentStep != Step.Exit)
            {
                switch (currentStep)
                {
                    case Step.ReadInstructions:
                        ReadInstructionsFile();
                        break;

                    case Step.ProcessCopies:
                        ProcessFileCopyInstructions();
                        break;

                    case Step.ProcessDeletes:
                        ProcessFileDeleteInstructions();
                        break;

                    case Step.ProcessLaunch:
                        ProcessLaunchInstructions();
                        break;

                    case Step.CleanUp:
                        ProcessCleanup();
                        break;

                    // Any step value without a case sends the loop back to reading instructions.
                    default:
                        this.LogMessage("Unexpected step. Will try to start again.");
                        currentStep = Step.ReadInstructions;
                        break;
                }
            }
        }

        private void ReadInstructionsFile()
        {
            ufr.ReadInstructionFile(instructionFile);

            // Services are stopped after reading but before any file work, and only when running
            // as admin.
            if (ExecutingAsAdmin)
            {
                servicesHelper.StopPelneroServicesIfRunning();
            }

            if (!ufr.IsAnyInstructionsRemaining())
            {
                currentStep = Step.CleanUp;
                return;
            }

            attemptsLeft = ATTEMPTS_COUNT;
            currentStep = Step.ProcessCopies;
        }

        private void ProcessFileCopyInstructions()
        {
            // A positive count keeps this step for another pass while attempts remain. With
            // attemptsLeft at 3, positive results on passes one to three retry because 3, 2 and 1
            // are above zero, and the fourth pass stops at 0. A zero result moves on without
            // spending an attempt.
            if ((ufr.ProcessInstructions(InstructionType.Copy) > 0) && attemptsLeft-- > 0)
            {
                return;
            }

            if (!ufr.IsAnyInstructionsRemaining())
            {
                currentStep = Step.CleanUp;
                return;
            }

            attemptsLeft = ATTEMPTS_COUNT;
            currentStep = Step.ProcessDeletes;
        }

        private void ProcessFileDeleteInstructions()
        {
            if ((ufr.ProcessInstructions(InstructionType.Delete) > 0) && attemptsLeft-- > 0)
            {
                return;
            }

            // Pending on-close instructions skip the launch step and go straight to cleanup.
            if (ufr.IsAnyPendingOnCloseInstructionsRemaining() || !ufr.IsAnyInstructionsRemaining())
            {
                currentStep = Step.CleanUp;
                return;
            }

            attemptsLeft = ATTEMPTS_COUNT;
            currentStep = Step.ProcessLaunch;
        }

        private void ProcessLaunchInstructions()
        {
            // Services are restarted before launching, on every retry pass.
            if (ExecutingAsAdmin)
            {
                servicesHelper.RestartServicesAsNecessary();
            }

            if ((ufr.ProcessInstructions(InstructionType.Launch) > 0) && attemptsLeft-- > 0)
            {
                return;
            }

            currentStep = Step.CleanUp;
        }

        private void ProcessCleanup()
        {
            try
            {
                // The file is deleted before the check below; if instructions remain, it is
                // recreated with only those lines.
                File.Delete(instructionFile);

                if (ExecutingAsAdmin)
                {
                    servicesHelper.RestartServicesAsNecessary();
                }

                if (!ufr.IsAnyInstructionsRemaining())
                {
                    RegistryHelper.Instance.ClearInstallStatusFlag();
                    DoCleanUp();
                }
                else // user may have said don't allow retry with workstations in use and wants to proceed with system reboot.
                {
                    // Remaining instructions are written back so a later run can pick them up.
                    UpdateOnRebootInstructions();
                    // As admin, the copies and a reboot are scheduled with Windows; otherwise a
                    // new elevated instance is started.
                    if (ExecutingAsAdmin)
                    {
                        ScheduleFileCopiesWithWindowsFunctions();
                    }
                    else
                    {
                        ElevatePermissions();
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure is logged, and the loop still exits below.
                string exceptionMessage = string.Format("Exception {0} encountered:\r\n{1}\r\n\r\n", e.Message, e.StackTrace);
                this.ErrorLog(exceptionMessage);
            }

            // Reached whether or not cleanup succeeded, ending the step loop.
            currentStep = Step.Exit;
        }

        /// <summary> (Running as admin) Schedule the file copies during restart and schedule a reboot. </summary>
        private void ScheduleFileCopiesWithWindowsFunctions()
        {
            ufr.ScheduleWinCopyDuringRestart();
            ufr.ScheduleReboot(exePath);
        }

        /// <summary> Write the remaining instructions back to the instructions file. </summary>
        private void UpdateOnRebootInstructions()
        {
            foreach (BaseInstruction instruction in ufr.InstructionList)
            {
                // Appends one original instruction line per remaining instruction, in list order.
                File.AppendAllText(instructionFile, string.Format("{0}\r\n", instruction.OriginalInstructionString));
            }
        }

        /// <summary> Delete *.UPD and cancel reboot requested with Windows shutdown. </summary>
        private void DoCleanUp()
        {
            foreach (var fileName in Directory.GetFiles(exePath))
            {
                try
                {
                    // The extension is compared case-insensitively. A file that fails to delete is
                    // logged, and the other files are still tried.
                    if (Path.GetExtension(fileName).ToLower(CultureInfo.InvariantCulture) == ".upd")
                    {
                        File.Delete(fileName);
                    }
                }
                catch (Exception e)
                {
                    MessageService.Instance.ShowDebugMessage(e);
                    this.LogMessage(e.Message);
                }
            }

            MessageService.Instance.ShowDebugMessage("Canceling Reboot Request");
            // With no reboot scheduled there is nothing to cancel. Otherwise only an admin run
            // cancels it, and a non-admin run relaunches elevated.
            if (!ufr.IsRebootScheduled())
            {
                return;
            }

            if (ExecutingAsAdmin)
            {
                ufr.CancelReboot();
            }
            else
            {
                ElevatePermissions();
            }
        }

        // While Client/Server it's possible some Updater_OnCloseCompleted processes weren't launched 
        // with admin result in Pelnero DLLs temporarily in use and Workstations not connected to database. 
        // Best effort run as admin to replace files and then restart any workstations that may have been caught in limbo. 
        // Due to the OnClose process as a whole being pretty silent about file updates we need to restart both.
        private void ElevatePermissions()
        {
            try
            {
                MessageService.Instance.ShowDebugMessage("Before Administrator Execution Request");

                // Arguments for the new instance; with both options set, the result is "ADMIN
                // /silent /verify_files".
                string optionalArguments = String.Empty;
                if (ufr.IsSilentMode)
                {
                    optionalArguments = " /silent";
                }

                if (Updater_FileReplace.IsVerifyFiles)
                {
                    optionalArguments += " /verify_files";
                }

                ProcessStartInfo processInfo = new ProcessStartInfo(Assembly.GetExecutingAssembly().Location);
                processInfo.Arguments = "ADMIN" + optionalArguments;
                if (Environment.OSVersion.Version.Major >= 6) // is Vista or higher
                {
                    // The runas verb requests elevation, and it only takes effect because
                    // UseShellExecute is set true below.
                    processInfo.Verb = "runas";
                }
                processInfo.UseShellExecute = true;
                Process newProcess = new Process();
                newProcess.StartInfo = processInfo;
                newProcess.Start();
            }
            catch (Win32Exception)
            {
                // Elevation was refused or failed. The user may retry up to ATTEMPTS_COUNT times
                // through recursive calls. In silent mode the prompt answers Cancel, so a reboot
                // is scheduled at once.
                if ((retryElevatePermissionAttempts < ATTEMPTS_COUNT) && ElevationRetry())
                {
                    retryElevatePermissionAttempts++;
                    ElevatePermissions();
                }
                else
                {
                    ufr.ScheduleReboot(exePath);
                }
            }
        }

        /// <summary> Make an effort to get admin privileges. But don't force the issue and don't stack up too many notices. </summary>
        private bool ElevationRetry()
        {
            string elevationSomeTimeInTheFuture = "The Pelnero update process was canceled or timed out while requesting administrator permissions.\r\nPelnero installation is incomplete and may not function properly until the installation has completed.";
            return MessageService.Instance.ShowRetryCancelWarningMessage(elevationSomeTimeInTheFuture, "Pelnero Update Manager") == DialogResult.Retry;
        }

        private bool IsCurrentProcessAdmin()
        {
            // Checks the current token against the built-in Administrators role; under UAC, an
            // admin user's non-elevated token does not count.
            var identity = WindowsIdentity.GetCurrent();
            var principal = new WindowsPrincipal(identity);

            return principal.IsInRole(WindowsBuiltInRole.Administrator);
        }
    }
}
