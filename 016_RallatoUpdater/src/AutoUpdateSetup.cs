/*
 * Lets the user choose between notify-only and download-and-wait update modes and pick a daily
 * install time, which is checked against database export and task times read from the updater
 * service. The constructor resolves services from the IoC container, reads the two flags from the
 * settings file and forces auto-install off. It then fills the controls: schedule times come from
 * the service, or from validator defaults if the call fails. Radio handlers keep the two public
 * flags in step with the selection, and each change to the time picker is re-validated. An invalid
 * time starts a 5-second timer that re-reads the service times until the chosen time fits. On any
 * close not marked Cancel, the time is sent to the service first, and the flags are saved only if
 * the service accepts; any failure keeps the form open with an error icon.
 */
using System;
using System.IO;
using System.ServiceModel;
using System.Windows.Forms;
using System.Linq;
using Rallato.Updater.Core.Proxy;
using Rallato.Updater.Interfaces;
using Rallato.Updater.MiscClasses;
using Rallato.Updater.UpdaterServiceClient;
using CertValidator;

namespace Rallato.Updater
{
    public partial class AutoUpdateSetup : BaseProxyForm
    {
        /// <summary>
        /// Path of the auto-download settings file; used only to build
        /// autoDownloadSettingsProvider, which reads and writes the two flags and the
        /// postponed-check state.
        /// </summary>
        private readonly string autoDLSettingsFileFullName;
        private readonly string productShortName;
        private readonly string phoneNumber;
        private readonly InstallationInfo installationInfo;
        private readonly AutoDownloadSettingsProvider autoDownloadSettingsProvider;

        /// <summary>
        /// Resolved once in the constructor, before SetControlsInitialState runs, because the
        /// schedule setup already calls the validator and the settings provider.
        /// </summary>
        private readonly IProductSpecificSettings ProductSettings;
        private readonly IMessageService MessageService;
        private readonly ISettingsProvider SettingsProvider;
        private readonly ILaunchApplicationService LaunchApplicationService;
        private readonly IScheduledUpdatesTimeValidator ScheduledUpdatesTimeValidator;

        // We'll set these later, when a fault condition on the web service is encountered
        private int? taskSchedTimeAsInt = null;
        /// <summary>
        /// Database export time in minutes past midnight; null means the export is off and is shown
        /// and validated as "OFF". Both nullable fields are refreshed by
        /// DetermineInitialScheduleTimes and ReadExternalScheduledSettings.
        /// </summary>
        private int? serverAdminTimeAsInt = null;

        /// <summary>
        /// {0} takes the product short name and {1} the phone number, filled in
        /// SetControlsInitialState.
        /// </summary>
        private const string CaptionText = "{0} can check to see if new updates are available. "
                                           + "This check is performed automatically, quietly in the background. "
                                           + "When a check for updates is complete, a message will notify you if new updates are available. "
                                           + "Also you can initiate a manual check for updates at any time.\n\n"
                                           + "The Check for Updates feature is available to all customers with an active customer service plan. "
                                           + "If you are not on an active service plan, please call {1}.";

        /// <summary>
        /// Shown on the time picker when the validator rejects the chosen time or the service
        /// answers with a "time-overlap" fault.
        /// </summary>
        private const string SCHEDULE_ERROR_PROVIDER_TEXT = "There is a scheduling overlap less than 30 minutes.\n"
                                                            + "To make sure all scheduled tasks have sufficient time\n"
                                                            + "to complete, please re-schedule.";
        
        /// <summary>
        /// Shown on the time picker when reading or writing the schedule through the service fails.
        /// </summary>
        private const string SERVICE_ERROR_PROVIDER_TEXT = "An error occurred during reading/writing scheduling values.\n"
                                                           + "Please try again later.";
        
        /// <summary>
        /// Shown on the mode group box when the service accepted the time but the flags could not
        /// be written to the settings file.
        /// </summary>
        private const string SETTINGS_ERROR_PROVIDER_TEXT = "An error occurred during writing auto-update settings.\n" 
                                                            + "Please try again later.";

        /// <summary>
        /// InitializeComponent must run first because SetControlsInitialState writes to the
        /// controls. Checking a radio button there raises its CheckedChanged handler, which
        /// rewrites the flags with the same stored values.
        /// </summary>
        public AutoUpdateSetup(InstallationInfo info)
        {
            InitializeComponent();

            FormID = EFormIDs.Settings;

            installationInfo = info;
            ProductSettings = info.IocContainer.ResolveProductSpecificSettings();
            MessageService = info.IocContainer.ResolveMessageService();
            SettingsProvider = info.IocContainer.ResolveSettingsProvider();
            LaunchApplicationService = info.IocContainer.ResolveLaunchApplicationService();
            ScheduledUpdatesTimeValidator = info.IocContainer.ResolveScheduledUpdatesTimeValidator();

            productShortName = ProductSettings.PMName;
            
            phoneNumber = info.Phone;
            autoDLSettingsFileFullName = info.SettingsFile;


            autoDownloadSettingsProvider = new AutoDownloadSettingsProvider(autoDLSettingsFileFullName, info.IocContainer);
            IsAutoDownloadEnabled = autoDownloadSettingsProvider.IsAutoDownloadEnaled();
            IsAutoInstallEnabled = autoDownloadSettingsProvider.IsAutoInstallEnabled();
            

            // Dump the auto install setting, we're not supporting that right now
            if (IsAutoInstallEnabled)
            {
                // Written back to the file at once, so auto-install stays off even if the dialog
                // is then cancelled.
                IsAutoInstallEnabled = false;
                autoDownloadSettingsProvider.SetIsAutoInstallEnabled(IsAutoInstallEnabled);
            }

            SetControlsInitialState();
        }

        /// <summary>
        /// Set from the settings file in the constructor and then only by the radio handlers;
        /// FormClosing saves it together with IsAutoInstallEnabled.
        /// </summary>
        public bool IsAutoDownloadEnabled
        {
            get; private set;
        }

        public bool IsAutoInstallEnabled
        {
            get; private set;
        }

        /// <summary>
        /// Schedule times are read before the radios are set. Since the constructor always clears
        /// IsAutoInstallEnabled, exactly one of the two branches matches and one radio always ends
        /// up checked.
        /// </summary>
        private void SetControlsInitialState()
        {

            // Initialize the schedule timing
            DetermineInitialScheduleTimes();

            NotifyRadioButton.Enabled = true;
            DLandWaitRadioButton.Enabled = true;

            if (!IsAutoDownloadEnabled && !IsAutoInstallEnabled)
            {
                NotifyRadioButton.Checked = true;
            }
            else if (IsAutoDownloadEnabled && !IsAutoInstallEnabled)
            {
                DLandWaitRadioButton.Checked = true;
            }

            MainMessageLabel.Text = string.Format(CaptionText,
                                       productShortName,
                                       phoneNumber);

            // Resume:
            InitResumeSection();
            InitResumeLmAddinSection();

        }

        private void InitResumeSection()
        {
            // When checks are postponed, the box shows the provider's resume date; otherwise it is
            // hidden.
            if (autoDownloadSettingsProvider.IsAutoCheckForUpdatesPostponed())
            {
                groupBoxResumeControls.Visible = true;
                string resumeDate = autoDownloadSettingsProvider.GetResumeDateString();
                labelResumeText.Text = "Automatic check for updates suspended until: " + resumeDate;
                return;
            }

            groupBoxResumeControls.Visible = false;
        }

        private void InitResumeLmAddinSection()
        {
            // The add-in box is visible whenever an ignored version is stored, and
            // ButtonResumeLmAddIn_Click clears it.
            groupBoxLmAddIn.Visible = !string.IsNullOrWhiteSpace(SettingsProvider.LmAddInIgnoreVersion);
        }

        /// <summary>
        /// Repeats DetermineInitialScheduleTimes except that it leaves DownloadTimePicker alone, so
        /// a re-read never overwrites the time the user is choosing. It is used after an overlap
        /// fault and on each timer tick.
        /// </summary>
        private void ReadExternalScheduledSettings()
        {
            // These are the initial settings in case there's a web service problem
            var defaultSchedSettings = new ScheduledSettings
            {
                BackupTime = null,
                TaskScheduleTime = ScheduledUpdatesTimeValidator.GetDefaultTaskScheduleTime(),
                ScheduledUpdatesTime = ScheduledUpdatesTimeValidator.GetDefaultUpdateScheduleTime(),
            };

            var serverError = false;
            var currSchedSettings = defaultSchedSettings;

            try
            {
                currSchedSettings = installationInfo.IocContainer.ResolveUpdaterServiceClient().GetScheduledSettings();
            }
            catch
            {
                // Any exception is swallowed, and the defaults stay in place: export off, and task
                // and update times from the validator.
                serverError = true;
            }

            serverAdminTimeAsInt = currSchedSettings.BackupTime;
            // Times arrive as minutes past midnight, for example 120 for two hours after midnight,
            // and are passed to the validator as strings for display.
            ReadOnlyExportTime.Text = currSchedSettings.BackupTime.HasValue ? ScheduledUpdatesTimeValidator.ConvertMinutesPastMidnightToTimeString(serverAdminTimeAsInt.ToString()) : "OFF";

            taskSchedTimeAsInt = currSchedSettings.TaskScheduleTime;
            ReadOnlyTasksTime.Text = currSchedSettings.TaskScheduleTime.HasValue ? ScheduledUpdatesTimeValidator.ConvertMinutesPastMidnightToTimeString(taskSchedTimeAsInt.ToString()) : "OFF";

            // Warn user that there was some error reading the webservice - either values are default or were not updated
            if (serverError)
            {
                ErrorProvider.SetError(DownloadTimePicker, SERVICE_ERROR_PROVIDER_TEXT);
            }
        }

        private void DetermineInitialScheduleTimes()
        {
            // These are the initial settings in case there's a web service problem
            var defaultSchedSettings = new ScheduledSettings
            {
                BackupTime = null,
                TaskScheduleTime = ScheduledUpdatesTimeValidator.GetDefaultTaskScheduleTime(),
                ScheduledUpdatesTime = ScheduledUpdatesTimeValidator.GetDefaultUpdateScheduleTime(),
            };

            var serverError = false;
            var currSchedSettings = defaultSchedSettings;

            try
            {
                currSchedSettings = installationInfo.IocContainer.ResolveUpdaterServiceClient().GetScheduledSettings();
            }
            catch
            {
                serverError = true;
            }

            serverAdminTimeAsInt = currSchedSettings.BackupTime;
            ReadOnlyExportTime.Text = currSchedSettings.BackupTime.HasValue ? ScheduledUpdatesTimeValidator.ConvertMinutesPastMidnightToTimeString(serverAdminTimeAsInt.ToString()) : "OFF";

            taskSchedTimeAsInt = currSchedSettings.TaskScheduleTime;
            ReadOnlyTasksTime.Text = currSchedSettings.TaskScheduleTime.HasValue ? ScheduledUpdatesTimeValidator.ConvertMinutesPastMidnightToTimeString(taskSchedTimeAsInt.ToString()) : "OFF";

            // For example, ScheduledUpdatesTime 180 gives today at 3:00. If the value changes,
            // assigning it raises DownloadTimePicker_ValueChanged, which validates against the two
            // fields set just above. That is why those fields are assigned first.
            DownloadTimePicker.Value = DateTime.Today.Add(new TimeSpan(0, currSchedSettings.ScheduledUpdatesTime, 0));

            // Warn user that there was some error reading the webservice - either values are default or were not updated
            if (serverError)
            {
                ErrorProvider.SetError(DownloadTimePicker, SERVICE_ERROR_PROVIDER_TEXT);
            }

        }

        /// <summary>
        /// FormClosing reads the DialogResult set here to decide whether to save.
        /// </summary>
        private void OKButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Saving runs for any result other than Cancel. Every failure path sets e.Cancel, so the
        /// form stays open with an error icon until the save succeeds or the user cancels.
        /// </summary>
        private void AutoUpdateSetup_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult != DialogResult.Cancel)
            {
                try
                {
                    // Whole minutes past midnight as a string; for example, 3:30 AM gives 210 and
                    // is sent as "210".
                    var time = ((int)DownloadTimePicker.Value.TimeOfDay.TotalMinutes).ToString();
                    var serviceResultSettingsOk = installationInfo.IocContainer.ResolveUpdaterServiceClient().SetScheduledUpdatesTime(time);

                    if (serviceResultSettingsOk)
                    {
                        // The settings file is written only after the service has accepted the
                        // time, so a rejected time never saves the mode flags.
                        var resultSettingsFileSettigsOk 
                            = autoDownloadSettingsProvider.SaveAutoDownloadSettings(IsAutoDownloadEnabled, IsAutoInstallEnabled);

                        if (!resultSettingsFileSettigsOk)
                        {
                            // set some error
                            ErrorProvider.SetError(groupBoxAutoUpdateSettings, SETTINGS_ERROR_PROVIDER_TEXT);
                            e.Cancel = true;
                        }
                    }
                    else
                    {
                        ErrorProvider.SetError(DownloadTimePicker, SERVICE_ERROR_PROVIDER_TEXT);
                        e.Cancel = true;
                    }
                }
                catch (FaultException<UpdaterServiceFault> ex)
                {
                    e.Cancel = true;

                    // An overlap fault means other scheduled times may have changed on the server.
                    // The times are re-read and the timer is started so the error clears once the
                    // chosen time fits again.
                    if (ex.Detail.UpdaterServiceError.Contains("time-overlap"))
                    {
                        ReadExternalScheduledSettings();
                        ErrorProvider.SetError(DownloadTimePicker, SCHEDULE_ERROR_PROVIDER_TEXT);

                        ReadonlyTextRefreshTimer.Enabled = true;
                        ReadonlyTextRefreshTimer.Start();
                    }                    
                    else
                    {
                        ErrorProvider.SetError(DownloadTimePicker, SERVICE_ERROR_PROVIDER_TEXT);
                    }
                }
                catch
                {
                    e.Cancel = true;
                    ErrorProvider.SetError(DownloadTimePicker, SERVICE_ERROR_PROVIDER_TEXT);
                }
            }
        }

        private void NotifyRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (NotifyRadioButton.Checked)
            {
                // Setting an empty string removes an error left by an earlier failed settings
                // save.
                ErrorProvider.SetError(groupBoxAutoUpdateSettings, "");
                IsAutoDownloadEnabled = false;
                IsAutoInstallEnabled = false;
            }
        }

        private void DLandWaitRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (DLandWaitRadioButton.Checked)
            {
                ErrorProvider.SetError(groupBoxAutoUpdateSettings, "");
                IsAutoDownloadEnabled = true;
                IsAutoInstallEnabled = false;
            }
        }

        private void ButtonResume_Click(object sender, EventArgs e)
        {
            // A return value of 0 is treated as failure. Otherwise InitResumeSection runs again,
            // which hides the box once checks are no longer postponed.
            if (autoDownloadSettingsProvider.ResumeAutoCheckForUpdates() == 0)
            {
                this.MessageService.ShowError("The Update Manager was unable to process the request.\n\n"
                              + "This may be caused by an interrupted network connection or incorrect rights to the '"
                              + this.SettingsProvider.COMMONPath
                              + "' directory or one of its sub-directories.");
            }
            else
            {
                InitResumeSection();
            }
        }

        private void ButtonResumeLmAddIn_Click(object sender, EventArgs e)
        {
            // Clearing the stored version makes InitResumeLmAddinSection hide the box.
            SettingsProvider.LmAddInIgnoreVersion = "";
            InitResumeLmAddinSection();
        }

        /// <summary>
        /// The time is passed in minutes and missing times as "OFF", the same encoding used by the
        /// timer tick. A valid time stops the polling timer; an invalid one starts it.
        /// </summary>
        private void DownloadTimePicker_ValueChanged(object sender, EventArgs e)
        {
            var time = ((int)DownloadTimePicker.Value.TimeOfDay.TotalMinutes).ToString();
            var backupTime = serverAdminTimeAsInt.HasValue ? serverAdminTimeAsInt.Value.ToString() : "OFF";
            var taskSchedTime = taskSchedTimeAsInt.HasValue ? taskSchedTimeAsInt.Value.ToString() : "OFF";

            if (ScheduledUpdatesTimeValidator.ScheduledTimeIsValid(time, backupTime, taskSchedTime))
            {
                ErrorProvider.SetError(DownloadTimePicker, "");
                ReadonlyTextRefreshTimer.Enabled = false;
                ReadonlyTextRefreshTimer.Stop();
            }
            else
            {
                ErrorProvider.SetError(DownloadTimePicker, SCHEDULE_ERROR_PROVIDER_TEXT);
                ReadonlyTextRefreshTimer.Enabled = true;
                ReadonlyTextRefreshTimer.Start();
            }
            
        }

        /// <summary>
        /// Runs every 5000 ms while enabled. If the time is still invalid, nothing changes and the
        /// timer keeps running. A failed re-read replaces the picker's error text with the service
        /// error.
        /// </summary>
        private void ReadonlyTextRefreshTimer_Tick(object sender, EventArgs e)
        {
            // Get the latest webservice data, because they could have changed it on their own
            ReadExternalScheduledSettings();

            var time = ((int)DownloadTimePicker.Value.TimeOfDay.TotalMinutes).ToString();
            var backupTime = serverAdminTimeAsInt.HasValue ? serverAdminTimeAsInt.Value.ToString() : "OFF";
            var taskSchedTime = taskSchedTimeAsInt.HasValue ? taskSchedTimeAsInt.Value.ToString() : "OFF";

            if (ScheduledUpdatesTimeValidator.ScheduledTimeIsValid(time, backupTime, taskSchedTime))
            {
                ErrorProvider.SetError(DownloadTimePicker, "");
                ReadonlyTextRefreshTimer.Enabled = false;
                ReadonlyTextRefreshTimer.Stop();
            }
        }

        /// <summary>
        /// The executable's signature is checked before it is started, and it is launched with the
        /// "/TAB=EXPORT" argument. If the check fails, an error message is shown and nothing is
        /// launched.
        /// </summary>
        private void OpenSrvrAdmiUtilButton_Click(object sender, EventArgs e)
        {
            var servAdminExePath = Path.Combine(SettingsProvider.EXEPath, "_ServerAdmin.exe");
            if (!CertificateChecker.EnsureFileIsProperlySigned(servAdminExePath, false))
            {
                MessageService.ShowError("Unauthorized or missing assembly.");
                return;
            }

            LaunchApplicationService.LaunchProcess(servAdminExePath, "/TAB=EXPORT", false);
        }

        /// <summary>
        /// This follows the same signature check as the server admin button, but launches without
        /// arguments.
        /// </summary>
        private void OpenTasksSchedButton_Click(object sender, EventArgs e)
        {
            var taskRunnerExePath = Path.Combine(SettingsProvider.EXEPath, "RTask.Runner.exe");
            if (!CertificateChecker.EnsureFileIsProperlySigned(taskRunnerExePath, false))
            {
                MessageService.ShowError("Unauthorized or missing assembly.");
                return;
            }

            LaunchApplicationService.LaunchProcess(taskRunnerExePath, false);
            
        }

        /// <summary>
        /// TopMost is set in the designer so the form opens above other windows. Clearing it after
        /// the first show stops the form from covering them afterwards.
        /// </summary>
        private void AutoUpdateSetup_Shown(object sender, EventArgs e)
        {
            TopMost = false;
        }
    }
}
