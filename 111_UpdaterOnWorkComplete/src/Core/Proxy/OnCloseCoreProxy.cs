/*
 * Finishes an update after the updater closes: it reads an instruction file from the install
 * folder's logs directory and applies copy, delete and launch instructions through
 * Updater_FileReplace. It then either clears the install flag or hands the remaining work to a
 * reboot or to an elevated relaunch of this program. One lazily created instance holds the run's
 * state, and StartOnCloseProcess must be called first because it sets the paths and modes the
 * steps use. ExecuteStepActions runs the steps as a state machine, each step choosing the next
 * through currentStep until Exit. Log messages from Updater_FileReplace are forwarded through this
 * class's LogRequestEvent.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Principal;
using System.Windows.Forms;
using Updater_OnWorkComplete.BL;
using Updater_OnWorkComplete.Enums;

namespace Updater_OnWorkComplete.Core.Proxy
{
    public class OnCloseCoreProxy
    {
        private static OnCloseCoreProxy _inst;
        /// <summary>
        /// Read by BaseProxyForm and BaseProxyMessage; when false, they show no UI.
        /// </summary>
        public bool ShowOldForm { get; set; } = true;

        /// <summary>
        /// Cleared when there is no instruction file, or when cleanup finds nothing left to do.
        /// </summary>
        public bool AnyInstructionsRemaining { get; private set; } = true;

        private string exePath = string.Empty;
        private string instructionFile = string.Empty;
        private readonly ServicesHelper servicesHelper = new ServicesHelper();
        private readonly Updater_FileReplace ufr = new Updater_FileReplace();

        // Private Constructor
        private OnCloseCoreProxy()
        { }

        /// <summary>
        /// Created on first access; every caller shares this instance and its step state.
        /// </summary>
        public static OnCloseCoreProxy Inst => _inst ?? (_inst = new OnCloseCoreProxy());

        public delegate void LogMessagesEventHandler(object sender, LogMessageEventArgs e);
        public event LogMessagesEventHandler LogRequestEvent;

        public void StartOnCloseProcess(bool executingAsAdmin, bool isSilentMode, bool isVerifyFiles)
        {
            // Running as the system account forces silent mode even when silent mode was not
            // requested.
            isSilentMode = isSilentMode || MessageService.Instance.IsRunningAsSystem();
            ExecutingAsAdmin = executingAsAdmin;
            ufr.IsSilentMode = isSilentMode;
            Updater_FileReplace.IsVerifyFiles = isVerifyFiles;
            MessageService.Instance.IsSilentMode = isSilentMode;
            ufr.LogRequestEvent += Ufr_LogRequestEvent;
            // exePath is the install folder read from the registry; the logs and the instruction
            // file live beneath it.
            exePath = RegistryHelper.Instance.GetPelneroRegistrySetting("General", "EXEPath", true);
            var rallatoVersion = RegistryHelper.Instance.GetPelneroRegistrySetting("General", "Installed Version", true);
            LogManager.Inst.Initialize(Path.Combine(exePath, "logs"), "Pelnero OnClose Utility", rallatoVersion, ExecutingAsAdmin, isSilentMode, isVerifyFiles);

            // An elevated run was requested but the token is not an administrator, so this records
            // the failed install, tells the user and stops without touching any files.
            if (ExecutingAsAdmin && !IsCurrentProcessAdmin())
            {
                var err = "Pelnero Update Manager needs administrator permissions to finish the update. Please log in under an administrator account and right-click " + Path.Combine(exePath, "OnClose.exe") + " and select 'Run as Administrator'.";
                RegistryHelper.Instance.SetInstallFailedFlag("N/A", "N/A", "Updater_OnWorkComplete/Core.Proxy/OnCloseCoreProxy was not run as admin");
                MessageService.Instance.ShowErrorMessage(err, "Pelnero Update Manager", true);
                LogManager.Inst.Close();
                return;
            }

            
            
            if (!string.IsNullOrWhiteSpace(exePath))
            {
                instructionFile = Path.Combine(exePath, "logs", "OnReboot.txt");
            }
            else
            {
                // With no install folder, instructionFile stays empty, so the existence check
                // below also fails and the run ends.
                RegistryHelper.Instance.ClearInstallStatusFlag();
                currentStep = Step.Exit;
            }

            if (!File.Exists(instructionFile))
            {
                AnyInstructionsRemaining = false;
                currentStep = Step.Exit;
            }
            else
            {
                // Gives a still-running UpdateManager process up to 10 seconds to exit before the
                // instructions run.
                WaitForUpdateManagerProcessFinished();
                ExecuteStepActions();
            }
            LogManager.Inst.Close();
        }

        private void Ufr_LogRequestEvent(object sender, LogMessageEventArgs e)
        {
            FireLogRequestEvent(e);
        }

        /// <summary>
        /// Waits only on the first process with that name. A timeout just returns and any exception
        /// is ignored, so this never fails the run.
        /// </summary>
        public void WaitForUpdateManagerProcessFinished()
        {
            try
            {
                var procs = Process.GetProcessesByName("UpdateManager");
                if (procs.Any())
                {
                    var proc = procs.First();
                    proc.WaitForExit(10000); // 10 seconds max
                }
            }
            catch { }
        }

        /// <summary>
        /// The retry budget shared by the step retries and the elevation retries.
        /// </summary>
        private const int ATTEMPTS_COUNT = 3;
        private Step currentStep;
        private int attemptsLeft;
        /// <summary>
        /// Counts elevation retries for the life of the instance; it is never reset.
        /// </summary>
        private int retryElevatePermissionAttempts;
        private bool ExecutingAsAdmin;

        /// <summary>
        /// Loops until a step sets Exit. The normal order is ReadInstructions, ProcessCopies,
        /// ProcessDeletes, ProcessLaunch, CleanUp, and a step may jump straight to CleanUp. An
        /// unknown value restarts from ReadInstructions.
        /// </summary>
        private void ExecuteStepActions()
        {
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
                    default:
                        LogExt.LogMessage(this, "Unexpected step. Will try to start again.");
                        currentStep = Step.ReadInstructions;
                        break;
                }
            }
        }

        private void ReadInstructionsFile()
        {
            FireLogRequestEvent(new LogMessageEventArgs("ReadInstructionsFile Started"));
            ufr.ReadInstructionFile(instructionFile);
            // Services are stopped only in an elevated run, and only after the instructions are
            // loaded.
            if (ExecutingAsAdmin)
                servicesHelper.StopPelneroServicesIfRunning();

            if (!ufr.IsAnyInstructionsRemaining())
            {
                currentStep = Step.CleanUp;
                FireLogRequestEvent(new LogMessageEventArgs("ReadInstructionsFile Finished, continue to Cleanup step"));
                return;
            }
            // Each processing step starts with a fresh budget of ATTEMPTS_COUNT retries.
            attemptsLeft = ATTEMPTS_COUNT;
            currentStep = Step.ProcessCopies;
            FireLogRequestEvent(new LogMessageEventArgs("ReadInstructionsFile Finished, continue to ProcessCopies step"));
        }

        private void ProcessFileCopyInstructions()
        {
            FireLogRequestEvent(new LogMessageEventArgs("ProcessFileCopyInstructions Started"));
            // A positive result repeats this step while budget remains. With ATTEMPTS_COUNT at 3,
            // the post-decrement returns on values 3, 2 and 1, so the step runs at most four
            // times. On the fourth pass 0 > 0 fails, and the step moves on with attemptsLeft at
            // -1.
            if (ufr.ProcessInstructions(InstructionType.Copy) > 0)
            {
                if (attemptsLeft-- > 0)
                    return;
            }

            // If instructions are still left, go to the delete step with a reset budget; if the
            // copies cleared everything, go straight to cleanup.
            if (ufr.IsAnyInstructionsRemaining())
            {
                attemptsLeft = ATTEMPTS_COUNT;
                currentStep = Step.ProcessDeletes;
                FireLogRequestEvent(new LogMessageEventArgs("ProcessFileCopyInstructions Finished"));
                return;
            }
            currentStep = Step.CleanUp;
            FireLogRequestEvent(new LogMessageEventArgs("ProcessFileCopyInstructions Finished with clean up process"));
        }

        private void ProcessFileDeleteInstructions()
        {
            FireLogRequestEvent(new LogMessageEventArgs("ProcessFileDeleteInstructions Started"));
            if (ufr.ProcessInstructions(InstructionType.Delete) > 0)
            {
                if (attemptsLeft-- > 0)
                    return;
            }

            // Launches are skipped when pending on-close instructions remain or nothing is left at
            // all; both cases go to cleanup.
            if (ufr.IsAnyPendingOnCloseInstructionsRemaining() || !ufr.IsAnyInstructionsRemaining())
            {
                currentStep = Step.CleanUp;
                FireLogRequestEvent(new LogMessageEventArgs("ProcessFileDeleteInstructions Finished with clean up process"));
                return;
            }
            attemptsLeft = ATTEMPTS_COUNT;
            currentStep = Step.ProcessLaunch;
            FireLogRequestEvent(new LogMessageEventArgs("ProcessFileDeleteInstructions Finished"));
        }

        private void ProcessLaunchInstructions()
        {
            FireLogRequestEvent(new LogMessageEventArgs("ProcessLaunchInstructions Started"));
            if (ExecutingAsAdmin)
            {
                // Services are restarted before launching, and again on each retry of this step.
                servicesHelper.RestartServicesAsNecessary();
                FireLogRequestEvent(new LogMessageEventArgs("ProcessCleanup - services have been restarted as necessary"));
            }
            
            if (ufr.ProcessInstructions(InstructionType.Launch) > 0)
            {
                if (attemptsLeft-- > 0)
                    return;
            }
            // Launch always ends in cleanup, whether or not the retries succeeded.
            currentStep = Step.CleanUp;
            FireLogRequestEvent(new LogMessageEventArgs("ProcessLaunchInstructions Finished"));
        }

        private void ProcessCleanup()
        {
            FireLogRequestEvent(new LogMessageEventArgs("ProcessCleanup Started"));
            try
            {
                // The file is removed first; if work remains, UpdateOnRebootInstructions recreates
                // it below.
                File.Delete(instructionFile);
                FireLogRequestEvent(new LogMessageEventArgs("ProcessCleanup - instructionFile Deleted"));
                if (ExecutingAsAdmin)
                {
                    servicesHelper.RestartServicesAsNecessary();
                    FireLogRequestEvent(new LogMessageEventArgs("ProcessCleanup - services have been restarted as necessary"));
                }

                // If nothing is left, clear the registry flag and remove the staged files.
                // Otherwise save the instruction lines, then either call
                // ScheduleWinCopyDuringRestart and ScheduleReboot when elevated, or relaunch
                // elevated.
                if (!ufr.IsAnyInstructionsRemaining())
                {
                    FireLogRequestEvent(new LogMessageEventArgs("ProcessCleanup - There Are No InstructionsRemaining"));
                    RegistryHelper.Instance.ClearInstallStatusFlag();
                    FireLogRequestEvent(new LogMessageEventArgs("ProcessCleanup - install status flag is cleared in registry"));
                    AnyInstructionsRemaining = false;
                    DoCleanUp();
                }
                else
                {
                    UpdateOnRebootInstructions();
                    FireLogRequestEvent(new LogMessageEventArgs("ProcessCleanup - There Are Instructions Remaining"));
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
            catch (Exception error)
            {
                LogExt.ErrorLog(this, error);
                string fullMsg = $"Exception {error.Message} encountered:\r\n{error.StackTrace}\r\n\r\n";
                FireLogRequestEvent(new LogMessageEventArgs($"ProcessCleanup Exception -{fullMsg}"));
            }
            // Exit is set even after an exception, so the loop always ends after cleanup.
            currentStep = Step.Exit;
            FireLogRequestEvent(new LogMessageEventArgs("ProcessCleanup - continue to Exit step"));
        }

        private void ScheduleFileCopiesWithWindowsFunctions()
        {
            ufr.ScheduleWinCopyDuringRestart();
            ufr.ScheduleReboot(exePath);
        }

        /// <summary>
        /// Appends the original text of every entry in InstructionList, one per line, into the file
        /// deleted just before.
        /// </summary>
        private void UpdateOnRebootInstructions()
        {
            foreach (var instr in ufr.InstructionList)
            {
                File.AppendAllText(instructionFile, $"{instr.OriginalInstructionString}\r\n");
                FireLogRequestEvent(new LogMessageEventArgs($"UpdateOnRebootInstructions -{instr.OriginalInstructionString}"));
            }
        }

        /// <summary>
        /// Deletes each '.upd' file in the install folder, matching the extension
        /// case-insensitively, and keeps going when one delete fails. A scheduled reboot is then
        /// cancelled directly only when elevated; otherwise the program relaunches itself as
        /// administrator.
        /// </summary>
        private void DoCleanUp()
        {
            var files = Directory.GetFiles(exePath);
            foreach (var filePath in files)
            {
                try
                {
                    if (Path.GetExtension(filePath)?.ToLower(System.Globalization.CultureInfo.InvariantCulture) == ".upd")
                    {
                        File.Delete(filePath);
                    }
                }
                catch (Exception exc)
                {
                    MessageService.Instance.ShowDebugMessage(exc);
                    LogExt.LogMessage(this, exc.Message);
                }
            }

            MessageService.Instance.ShowDebugMessage("Canceling Reboot Request");
            if (ufr.IsRebootScheduled())
            {
                if (ExecutingAsAdmin)
                {
                    ufr.CancelReboot();
                }
                else
                {
                    ElevatePermissions();
                }
            }

        }

        /// <summary>
        /// Relaunches this executable with ADMIN plus the current flags, so silent mode with verify
        /// gives "ADMIN /silent /verify_files", which the substring checks in Main match. The runas
        /// verb, used on Windows 6.0 and later, asks UAC for elevation and needs UseShellExecute.
        /// </summary>
        private void ElevatePermissions()
        {
            try
            {
                MessageService.Instance.ShowDebugMessage("Before Administrator Execution Request");
                var callArgs = string.Empty;
                if(ufr.IsSilentMode)
                    callArgs = " /silent";
                if(Updater_FileReplace.IsVerifyFiles)
                    callArgs += " /verify_files";
                var startInfo = new ProcessStartInfo(Assembly.GetExecutingAssembly().Location);
                startInfo.Arguments = "ADMIN" + callArgs;
                if (Environment.OSVersion.Version.Major >= 6)
                    startInfo.Verb = "runas";

                startInfo.UseShellExecute = true;

                var process = new Process { StartInfo = startInfo };
                process.Start();
            }
            catch (Win32Exception)
            {
                // Declining the UAC prompt makes Process.Start throw Win32Exception. The user may
                // retry up to ATTEMPTS_COUNT times, each retry recursing; after that, or on
                // Cancel, a reboot is scheduled instead.
                if (retryElevatePermissionAttempts < ATTEMPTS_COUNT && ElevationRetry())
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

        private bool ElevationRetry()
        {
            var message =
                "The Pelnero update process was canceled or timed out while requesting administrator permissions.\r\n" +
                "Pelnero installation is incomplete and may not function properly until the installation has completed.";
            // True only when the user picks Retry; Cancel gives false.
            return MessageService.Instance.ShowRetryCancelWarningMessage(message, "Pelnero Update Manager") == DialogResult.Retry;
        }

        // Wrap event invocations inside a protected virtual method
        // to allow derived classes to override the event invocation behavior
        protected virtual void FireLogRequestEvent(LogMessageEventArgs e)
        {
            // Copy to a temporary variable to be thread-safe.
            LogRequestEvent?.Invoke(this, e);
        }

        /// <summary>
        /// True only when the current token holds the Administrators role; under UAC, a
        /// non-elevated token does not.
        /// </summary>
        private bool IsCurrentProcessAdmin()
        {
            return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
        }
    }
}
