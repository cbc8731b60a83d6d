/*
 * Drives a minute-by-minute countdown toast for a pending automatic update or a module-close
 * request, built from one of two message types. The constructor records the message, sets Title
 * and DisplayText from its data, writes a PendingServerUpgrade registry value and starts a
 * one-minute DispatcherTimer. Each tick rewrites DisplayText until the count reaches zero; then
 * StartPrepareMachineForUpdateProcess checks a fixed list of process names and clears the registry
 * value. The postpone command instead stops the timer, clears the value and sends the message back
 * with a Postpone status. CancelUpdateNotification, called from the toast container's ForceHide,
 * only stops the timer and clears the value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Security.Principal;
using System.Windows.Input;
using System.Windows.Threading;
using RelayCommand = Rallato.Controls.WPF.MVVM.RelayCommand;
using Rallato.Updater.Core.Proxy;
using UpdateManager.Core.Communication;
using UpdateManager.Core.Communication.Envelopes;
using UpdateManager.Core.Communication.Messages;
using UpdateManager.Core.Logging;
using UpdateManager.Core.Utils;

namespace UpdateManager.Notification.Shell.ViewModel
{
    internal class AutoUpdateNotificationViewModel : BaseViewModel, INotifyPropertyChanged
    {
        /// <summary>
        /// Minutes left in the countdown. Each constructor overwrites the initial 5 with the
        /// message's WaitTimeout, so that value survives only in design mode.
        /// </summary>
        private int _countTimeMinutes = 5;
        /// <summary>
        /// Created and started by either constructor with a one-minute interval, and stopped at
        /// zero, on postpone and on cancel; it stays null in design mode.
        /// </summary>
        private readonly DispatcherTimer _countdownTimer;
        /// <summary>
        /// Only one of these two is set, by whichever constructor runs. CountdownTimer_Tick and
        /// SendMessage branch on which one is non-null to choose the text and the message to send
        /// back.
        /// </summary>
        private readonly GenericMessage<UpdatingProcessInfo> _updatingProcessInfoMesage;
        private readonly GenericMessage<CloseModulesRequest> _closeModulesMesage;
        private ICommand _postponeCommand;
        /// <summary>
        /// Always true after the close-modules constructor; for update messages it comes from
        /// CloseModulesRequired. It selects the DisplayText wording and whether the process list is
        /// checked when the count reaches zero.
        /// </summary>
        private readonly bool _needToCloseModules;
        /// <summary>
        /// Process names looked up one by one in StartPrepareMachineForUpdateProcess when modules
        /// must be closed.
        /// </summary>
        private readonly List<string> _pelneroModules = new List<string>
        {
            "AppLauncher",
            "ApptBook",
            "ApptList",
            "BlastAsapExe",
            "BlastEnabler",
            "CDANet",
            "Chart",
            "CheckActivation",
            "ClaimsManager",
            "colman",
            "DentReg",
            "Pelnero.DorroRix.Upgrade",
            "CalnoVan",
            "DetectVN",
            "Document.Center",
            "Document.LIR",
            "Document.UnfiledUtility",
            "Rallato.ThreeDDataLoader",
            "RallatoAd",
            "RallatoLink",
            "RallatoLinkNet",
            "RallatoLinkRegKey",
            "RALLATOMergeWatcher",
            "RallatoQuickLaunch",
            "DXPort",
            "Dxprint",
            "BridaTo",
            "ElveNia",
            "eDex",
            "ERX_GUID_Support_Utility",
            "eServicesRegistrationWizard",
            "FamFile",
            "GSW32",
            "HealthHistory",
            "HistView",
            "BRIVINO.ePrescribe",
            "iCATClient",
            "IlumaClient",
            "ImportCert",
            "InstallHelper",
            "Journal",
            "LabTrack",
            "Ledger",
            "ListManager",
            "mgrprt",
            "MonthEndWizardConverter",
            "MoveEcData",
            "MoveQbIniData",
            "NisPostSub",
            "Office",
            "OnClose",
            "OnReboot",
            "Paimport",
            "PAHandle",
            "PAMgr",
            "PatPict",
            "PaymentAgreementManager",
            "Perio",
            "PEXI",
            "PracAsst",
            "PracticeAdvisor",
            "Presenter",
            "PreviserClient",
            "ProviderCreditBalancesManager",
            "QF",
            "Query",
            "Questionnaire",
            "QuickLabels",
            "RA",
            "RCAImporter",
            "ReportManager",
            "RptAdvisor",
            "RptDailyHuddle",
            "SearchPayments",
            "SignatureMgr",
            "Snapshot",
            "TimeClock",
            "Totscr",
            "Tpman",
            "TrackDBAccess",
            "Trintf",
            "Trojan",
            "TxPlanner",
            "VoicePro",
            "WebSyncReminderExe",
            "WhatsNew",
            "_ActiveDirectoryUtility",
            "_ChangePP",
            "_ClearDatabaseCorruptionWarning",
            "_DCPU",
            "_RALLATOStartupApp",
            "_LogViewer",
            "_ServerAdmin",
            "_sncu",
            "ebcomm",
            "InhibitUpdater",
            "UpdateManager",
        };

        /// <summary>
        /// Builds the update countdown. The text states the update starts in WaitTimeout minutes
        /// and adds a close-or-reboot sentence chosen by CloseModulesRequired.
        /// </summary>
        public AutoUpdateNotificationViewModel(GenericMessage<UpdatingProcessInfo> message)
        {
            // In the designer no message exists, so every field keeps its default and no timer is
            // started and no registry value is written.
            if (IsDesignMode)
            {
                return;
            }

            _updatingProcessInfoMesage = message;

            Title = message.Data.UpdateTitle;
            _needToCloseModules = message.Data.CloseModulesRequired;

            _countTimeMinutes = message.Data.WaitTimeout;
            var closeModuleMsg = _needToCloseModules ? "This will close Pelnero on this workstation and may cause it to reboot automatically" : "Updates may cause this computer to reboot automatically if needed";

            DisplayText = $"Pelnero will automatically update in {_countTimeMinutes} Min, starting with the server. {closeModuleMsg}.";

            // One tick per minute, so the shown count drops by one each minute. With WaitTimeout
            // 5, the first four ticks show 4, 3, 2 and 1, and the fifth tick ends the countdown.
            _countdownTimer = new DispatcherTimer
            {
                Interval = new TimeSpan(0, 0, 1, 0)
            };
            _countdownTimer.Tick += CountdownTimer_Tick;
            _countdownTimer.Start();

            // Marks an upgrade as pending; PostponeUpdate, CancelUpdateNotification and
            // StartPrepareMachineForUpdateProcess each remove this value.
            RegistryHelper.SetProductRegistryObject("Install", "PendingServerUpgrade", "1");

            LogExt.TraceLog(this, $"Pelnero will automatically update in {_countTimeMinutes} Min, starting with the server. {closeModuleMsg}.");
        }

        /// <summary>
        /// Builds the module-close countdown. Modules are always treated as needing closure here,
        /// and the text only states the minutes until closing.
        /// </summary>
        public AutoUpdateNotificationViewModel(GenericMessage<CloseModulesRequest> message)
        {
            if (IsDesignMode)
            {
                return;
            }

            _closeModulesMesage = message;

            Title = message.Data.NotificationTitle;
            _needToCloseModules = true;

            _countTimeMinutes = message.Data.WaitTimeout;

            DisplayText = $"Pelnero will close on this machine in {_countTimeMinutes} minutes.";

            _countdownTimer = new DispatcherTimer
            {
                Interval = new TimeSpan(0, 0, 1, 0)
            };
            _countdownTimer.Tick += CountdownTimer_Tick;
            _countdownTimer.Start();
            RegistryHelper.SetProductRegistryObject("Install", "PendingServerUpgrade", "1");

            LogExt.TraceLog(this, $"Pelnero will close on this machine in {_countTimeMinutes} minutes.");
        }

        /// <summary>
        /// Gets or sets the display text.
        /// </summary>
        /// <value>The display text.</value>
        public string DisplayText { get; set; }

        /// <summary>
        /// Fixes a display bug in the toast pop up due to the height element not being constrained correctly
        /// </summary>
        /// <value>The display tooltip text.</value>
        public string DisplayTooltipText
        {
            // Rebuilds DisplayText with a line break after each word that brings the current line
            // to 36 or more characters. Example: four 10-character words give running line lengths
            // of 10, 21, 32 and 43, so a newline follows the fourth word and counting restarts.
            get
            {
                string resultString = string.Empty;
                string printableSegment = string.Empty;
                string[] words = DisplayText.Split(' ');

                for (int i = 0; i < words.Length; i++)
                {
                    // Words are rejoined with single spaces, so a word that follows a break is
                    // preceded by a space at the start of its new line.
                    resultString += (resultString.Length > 0) ? " " + words[i] : words[i];
                    printableSegment += (printableSegment.Length > 0) ? " " + words[i] : words[i];

                    // The test runs after each word is added, so a line can exceed 36 characters
                    // by up to one word. If the final word reaches the limit, the result ends with
                    // a newline.
                    if (printableSegment.Length >= 36)
                    {
                        printableSegment = string.Empty;
                        resultString += "\n"; // Add new line to indicate visual break for PopUpForm which does not auto wrap to maximum width
                    }
                }

                return resultString;
            }
        }

        /// <summary>
        /// Gets the postpone command.
        /// </summary>
        /// <value>The postpone command.</value>
        public ICommand PostponeCommand
        {
            // Created on first access and then reused; CanPostponeUpdate always allows it to run.
            get { return _postponeCommand ?? (_postponeCommand = new RelayCommand(PostponeUpdate, CanPostponeUpdate)); }
        }

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>The title.</value>
        public string Title { get; set; }

        public string Version { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        private void CountdownTimer_Tick(object sender, EventArgs e)
        {
            // The count is decremented before the check, so a WaitTimeout of 1, 0 or a negative
            // value ends the countdown on the very first tick, one minute after start.
            _countTimeMinutes--;

            if (_countTimeMinutes > 0)
            {
                // Update messages keep the close-or-reboot sentence chosen by _needToCloseModules.
                // DisplayText has no change notification of its own, so each branch raises
                // PropertyChanged for it by name after rewriting it.
                if (_updatingProcessInfoMesage != null)
                {
                    var closeModuleMsg = _needToCloseModules ? "This will close Pelnero on this workstation and may cause it to reboot automatically" : "Updates may cause this computer to reboot automatically if needed";

                    DisplayText = $"Pelnero will automatically update in {_countTimeMinutes} Min, starting with the server. {closeModuleMsg}.";
                    LogExt.TraceLog(this, $"Pelnero will automatically update in {_countTimeMinutes} Min, starting with the server. {closeModuleMsg}.");
                    RaisePropertyChanged("DisplayText");
                    return;
                }

                if (_closeModulesMesage != null)
                {
                    DisplayText = $"Pelnero will close on this machine in {_countTimeMinutes} minutes.";
                    LogExt.TraceLog(this, $"Pelnero will close on this machine in {_countTimeMinutes} minutes.");
                    RaisePropertyChanged("DisplayText");
                    return;
                }
            }
            else
            {
                // The timer is stopped first so that later ticks cannot push the count below zero
                // and run the preparation again.
                _countdownTimer.Stop();
                StartPrepareMachineForUpdateProcess();
            }
        }
        /// <summary>
        /// Runs when the countdown ends, and being public it can also be called directly. When
        /// modules must be closed, it looks up each listed process name for the current Windows
        /// user and logs how many FindProcess reports as found. In every case it then removes the
        /// pending-upgrade value and posts an internal ForceHide command.
        /// </summary>
        public void StartPrepareMachineForUpdateProcess()
        {
            LogExt.TraceLog(this, $"StartPrepareMachineForUpdateProcess called - NeedToCloseModules: {_needToCloseModules }");
            if (_needToCloseModules)
            {
                int openedPelneroModuleCount = 0;
                string userName = WindowsIdentity.GetCurrent().Name;
                foreach (string proc in _pelneroModules)
                {
                    // The result only feeds the logged count; the whole list is always walked.
                    var opened = ProcessHelper.FindProcess(proc, true, userName, LogManager.Inst);
                    if (opened) openedPelneroModuleCount++;
                }
                LogExt.TraceLog(this, $"Count of opened modules {openedPelneroModuleCount} for user {userName}. Should be closed now");
            }

            RegistryHelper.RemoveRegistryKey("Install", "PendingServerUpgrade");
            // Sent in an InternalMessageEnvelope, unlike the PcMessageEnvelope that SendMessage
            // uses for the returned message.
            MessageManager.Inst.Send(new InternalMessageEnvelope(new CommandMessage("ForceHide", string.Empty), typeof(CommandMessage)));
        }

        /// <summary>
        /// Writes the given status into the held message's ComputerStatus and sends that message
        /// back in a PcMessageEnvelope with two fixed name arguments. It then posts the internal
        /// ForceHide command. PostponeUpdate is its only caller here.
        /// </summary>
        private void SendMessage(EUpdateProgressStatus status)
        {
            if (_updatingProcessInfoMesage != null)
            {
                // The status is written into the received message object itself, and that same
                // object is then resent.
                _updatingProcessInfoMesage.Data.ComputerStatus = status;

                MessageManager.Inst.Send(new PcMessageEnvelope("Notifier", "UpdateManager", _updatingProcessInfoMesage,
                    typeof(GenericMessage<UpdatingProcessInfo>)));
                MessageManager.Inst.Send(new InternalMessageEnvelope(new CommandMessage("ForceHide", string.Empty), typeof(CommandMessage))); 
            }

            if (_closeModulesMesage != null)
            {
                _closeModulesMesage.Data.ComputerStatus = status;

                MessageManager.Inst.Send(new PcMessageEnvelope("Notifier", "UpdateManager", _closeModulesMesage,
                    typeof(GenericMessage<CloseModulesRequest>)));
                MessageManager.Inst.Send(new InternalMessageEnvelope(new CommandMessage("ForceHide", string.Empty), typeof(CommandMessage))); 
            }
        }

        private bool CanPostponeUpdate(object obj)
        {
            return true;
        }

        /// <summary>
        /// Postpone path: stop the countdown so it cannot reach zero, clear the pending-upgrade
        /// value, then report Postpone through SendMessage.
        /// </summary>
        private void PostponeUpdate(object obj)
        {
            _countdownTimer.Stop();
            RegistryHelper.RemoveRegistryKey("Install", "PendingServerUpgrade");
            SendMessage(EUpdateProgressStatus.Postpone);
        }

        /// <summary>
        /// Raises PropertyChanged for the given name, or for the calling member when no name is
        /// passed.
        /// </summary>
        protected virtual void RaisePropertyChanged([CallerMemberName] String propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// This is called when another aUM update notifier has canceled the update.
        /// Stops the countdown timer.
        /// </summary>
        public void CancelUpdateNotification()
        {
            // Unlike PostponeUpdate, this sends nothing back; it only stops the countdown and
            // clears the pending-upgrade value.
            LogExt.TraceLog(this, "CancelUpdateNotification - Update Postponed by another user. _countdownTimer should be stopped now.");
            _countdownTimer.Stop();
            RegistryHelper.RemoveRegistryKey("Install", "PendingServerUpgrade");
        }
    }
}
