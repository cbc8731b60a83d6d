/*
 * Backs the automatic-update settings screen: the auto-download toggles, the weekly install day
 * and time schedule, suspending and resuming update checks, launching helper programs, and
 * permission links that gate editing. The constructor loads the selectable install times from an
 * embedded JSON resource and then fills every setting on a thread-pool thread. Reads and writes go
 * through an updater service client resolved from the IoC container on each call; failures set
 * error flags and messages that the view binds to. Day and time changes flow through
 * ApplySchedule, and a 5-second timer re-checks a rejected install time until it no longer
 * overlaps.
 */
using Pelnero.Tracing.EventTracking;
using Pelnero.Tracing.EventTracking.Pendo;
using Pelnero.Tracing.EventTracking.Pendo.Enums;
using Rallato.Updater;
using RelayCommand = Rallato.Controls.WPF.MVVM.RelayCommand;
using Rallato.Updater.Core.Proxy;
using Rallato.Updater.Interfaces;
using Rallato.Updater.UpdaterServiceClient;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using UpdateManager.Core.Communication;
using UpdateManager.Core.Communication.Envelopes;
using UpdateManager.Core.Communication.Messages;
using UpdateManager.Core.Utils;
using UpdateManager.Shell.Properties;
using UpdateManager.Shell.ViewModel.BaseClasses;
using CertValidator;

namespace UpdateManager.Shell.ViewModel
{
  /// <summary>
  /// Implements IDataErrorInfo so WPF validation can query TimesText and the day checkboxes through
  /// the indexer. The TimesText check also moves a valid entry into ScheduledDateTime, so
  /// validation can trigger a schedule write.
  /// </summary>
  internal sealed class AutomaticUpdateViewModel : BaseViewModel, IDataErrorInfo
  {
    #region Class members

    /// <summary>
    /// Shown when the service answers a schedule write with a time-overlap fault, or when the
    /// loaded install time fails the validator against the backup and task times.
    /// </summary>
    private const string SCHEDULE_ERROR_TEXT = "The install time you selected is within 30 minutes of other scheduled events (database export/reports and tasks). \nTo ensure all scheduled tasks have sufficient time to complete, please select a different time.";
    /// <summary>
    /// Used for schedule read and write failures; it is shown through NetworkErrorMessage, not
    /// ScheduleErrorMessage.
    /// </summary>
    private const string SERVICE_ERROR_TEXT = "An error occurred during reading/writing scheduling values.\nPlease try again later.";
    /// <summary>
    /// Used when the auto-download flags cannot be read or written.
    /// </summary>
    private const string SETTINGS_ERROR_TEXT = "An error occurred during reading/writing auto-update settings.\nPlease try again later.";
    private const string LAUNCH_APP_ERROR_TEXT = "An error occurred during launching the application.\nPlease try again later.";
    /// <summary>
    /// Passed to CoreUpdateManagerProxy.Inst.CheckPermission when the user asks to switch to the
    /// launch and schedule reports permission.
    /// </summary>
    private const short LAUNCH_SCHEDULED_TASKS_PERMISSION = 61;

    /// <summary>
    /// The four readonly dependencies are assigned only outside design mode and stay null in the
    /// designer, so the methods that use them assume a running application.
    /// </summary>
    private readonly AutoDownloadSettingsProvider _autoDownloadSettingsProvider = null;
    private readonly ScheduledUpdatesTimeValidator _scheduledUpdatesTimeValidator = null;
    private readonly LaunchApplicationService _launchApplicationService = null;
    private readonly ISettingsProvider _settingsProvider = null;

    private readonly string _dataSaved = Properties.Resources.IDS_DATASAVED;
    private readonly string _dataSavingError = "Error Updating the auto update time";
    /// <summary>
    /// Format string that takes the common path as its single argument; it is reused for suspend
    /// and resume failures and for failed auto-download writes.
    /// </summary>
    private readonly string _suspendWriteFailMsgFormat = Properties.Resources.IDS_SUSPENDERROR;
    private ICommand _autoDownloadMinorCommand;
    private ICommand _autoDownloadMajorCommand;
    private ICommand _autoDownloadMajorMinorCommand;
    /// <summary>
    /// Starts true until InitAutoUpdateSettings replaces it with the service values.
    /// </summary>
    private bool isAutoDownloadMajorMinorEnabled = true;
    private ICommand _resumeCommand;
    private ICommand _suspendCommand;
    private ICommand _runTaskManagerCommand;
    private ICommand _runServerAdminCommand;
    private ICommand _resumeLmAddInCommand;
    private ICommand _runInlineHelpCommand;
    private ICommand _switchToAdminUtilitiesPermissionCommand;
    private ICommand _switchToLaunchScheduleReportsPermissionCommand;
    /// <summary>
    /// Only the time-of-day part is sent to the service; the date part is whatever day the value
    /// was built on.
    /// </summary>
    private DateTime _scheduledDateTime;
    private bool _isSundayChecked;
    private bool _isMondayChecked;
    private bool _isTuesdayChecked;
    private bool _isWednesdayChecked;
    private bool _isThursdayChecked;
    private bool _isFridayChecked;
    private bool _isSaturdayChecked;
    /// <summary>
    /// Created disabled with a 5000 ms interval and started only when an overlap is detected. It is
    /// stopped by RefreshTimer_Elapsed once the time is valid, or by CanClose. It stays null in
    /// design mode.
    /// </summary>
    private readonly Timer _refreshTimer;
    private string _timesText = string.Empty;
    private PelneroHyperlinkViewModel _switchToAdminUtilUserHyperLinkViewModel;
    private PelneroHyperlinkViewModel _switchToLaunchScheduleReportsUserHyperLinkViewModel;
    private bool _isEditEnabled;
    private bool _isLaunchScheduleReportsEditEnabled;
    private bool _isServicesError;
    private bool _isNetworkError;
    private bool isSuspendError;
    private bool _isLaunchAppError;
    private string _scheduleErrorMessage;
    private string _launchAppErrorMessage;
    private string _networkErrorMessage;
    private string _dayErrorMessage = string.Empty;

    /// <summary>
    /// Selectable install times; TimesText must match one of their Time strings to pass validation.
    /// </summary>
    private List<TimeViewModel> _times;

    #endregion Class members

    public AutomaticUpdateViewModel()
    {
      // Assigned before the design-mode check, so the designer instance is also published through
      // Instance.
      Instance = this;

      if (!IsDesignMode)
      {
        ShowLoading(true);

        // System.Timers.Timer repeats by default, so once started it fires every 5 seconds on a
        // thread-pool thread until it is stopped.
        _refreshTimer = new Timer(5000) { Enabled = false };
        _refreshTimer.Elapsed += RefreshTimer_Elapsed;

        var autoDownloadSettingsFile = CoreUpdateManagerProxy.Inst.InfoSettingsFile;
        _autoDownloadSettingsProvider = new AutoDownloadSettingsProvider(autoDownloadSettingsFile, CoreUpdateManagerProxy.Inst.InfoObj.IocContainer);
        _scheduledUpdatesTimeValidator = new ScheduledUpdatesTimeValidator();
        _launchApplicationService = new LaunchApplicationService();
        _settingsProvider = CoreUpdateManagerProxy.Inst.InfoObj.IocContainer.ResolveSettingsProvider();

        // The JSON is deserialized into an ObservableCollection and then copied into a List.
        // LoadTimesFromJson throws if the resource is missing, which makes the constructor fail.
        Times = new List<TimeViewModel>(JsonConvert.DeserializeObject<ObservableCollection<TimeViewModel>>(LoadTimesFromJson()));
        // Loading runs off the UI thread because it calls the service. PopulateSettings must run
        // before the hyperlink setup, because SetInitialState sets IsEditEnabled to false and
        // InitAdminUtilitiesHyperLink then computes the real value.
        System.Threading.ThreadPool.QueueUserWorkItem(s =>
{
  PopulateSettings();
  InitAdminUtilitiesHyperLink();
  InitLaunchScheduleReportsHyperLink();
});
      }
    }

    /// <summary>
    /// Gets the AutoDownloadMinorCommand which will be called when the user
    /// toggles whether to automatically download minor updates.
    /// </summary>
    public ICommand AutoDownloadMinorCommand
    {
      get
      {
        if (_autoDownloadMinorCommand == null)
        {
          _autoDownloadMinorCommand = new RelayCommand(_ => AutoDownloadMinorExecute(_), _ => true); // Always enabled.
        }

        return _autoDownloadMinorCommand;
      }
    }

    /// <summary>
    /// Gets the AutoDownloadMajorCommand which will be called when the user
    /// toggles whether to automatically download major updates.
    /// </summary>
    public ICommand AutoDownloadMajorCommand
    {
      get
      {
        if (_autoDownloadMajorCommand == null)
        {
          _autoDownloadMajorCommand = new RelayCommand(_ => AutoDownloadMajorExecute(_), _ => true); // Always enabled.
        }
        return _autoDownloadMajorCommand;
      }
    }

    /// <summary>
    /// Bound to the single combined checkbox; its execution may show a warning pop-up instead of
    /// writing.
    /// </summary>
    public ICommand AutoDownloadMajorMinorCommand
    {
      get
      {
        if (_autoDownloadMajorMinorCommand == null)
        {
          // This command applies the status of IsAutoDownloadMajorMinorEnabled for both _autoDownloadMinorCommand and _autoDownloadMajorCommand commands.
          _autoDownloadMajorMinorCommand = new RelayCommand(_ => AutoDownloadMajorMinorExecute(_), _ => true); // Always enabled.
        }
        return _autoDownloadMajorMinorCommand;
      }
    }

    /// <summary>
    /// Holds the most recently constructed view model; the constructor sets it.
    /// </summary>
    public static AutomaticUpdateViewModel Instance
    {
      get;
      private set;
    }

    /// <summary>
    /// Each day setter except Thursday stores the value and calls ApplySchedule even when the value
    /// has not changed. That call writes the full day set and time to the service before the change
    /// notification is raised.
    /// </summary>
    public bool IsSundayChecked
    {
      get
      {
        return _isSundayChecked;
      }

      set
      {
        _isSundayChecked = value;
        ApplySchedule();
        RaisePropertyChanged("IsSundayChecked");
      }
    }

    public bool IsMondayChecked
    {
      get
      {
        return _isMondayChecked;
      }

      set
      {
        _isMondayChecked = value;
        ApplySchedule();
        RaisePropertyChanged("IsMondayChecked");
      }
    }

    public bool IsTuesdayChecked
    {
      get
      {
        return _isTuesdayChecked;
      }

      set
      {
        _isTuesdayChecked = value;
        ApplySchedule();
        RaisePropertyChanged("IsTuesdayChecked");
      }
    }

    public bool IsWednesdayChecked
    {
      get
      {
        return _isWednesdayChecked;
      }

      set
      {
        _isWednesdayChecked = value;
        ApplySchedule();
        RaisePropertyChanged("IsWednesdayChecked");
      }
    }

    public bool IsThursdayChecked
    {
      get
      {
        return _isThursdayChecked;
      }

      set
      {
        // Only Thursday compares against the current value, so assigning the same value again
        // sends nothing to the service.
        if (value != _isThursdayChecked)
        {
          _isThursdayChecked = value;
          this.ApplySchedule();
          RaisePropertyChanged("IsThursdayChecked");
        }
      }
    }

    public bool IsFridayChecked
    {
      get
      {
        return _isFridayChecked;
      }

      set
      {
        _isFridayChecked = value;
        ApplySchedule();
        RaisePropertyChanged("IsFridayChecked");
      }
    }

    public bool IsSaturdayChecked
    {
      get
      {
        return _isSaturdayChecked;
      }

      set
      {
        _isSaturdayChecked = value;
        ApplySchedule();
        RaisePropertyChanged("IsSaturdayChecked");
      }
    }

    /// <summary>
    /// Set by InitAdminUtilitiesHyperLink to true only when the permission link is hidden.
    /// </summary>
    public bool IsEditEnabled
    {
      get
      {
        return _isEditEnabled;
      }

      set
      {
        _isEditEnabled = value;
        RaisePropertyChanged("IsEditEnabled");
      }
    }

    /// <summary>
    /// Set by InitLaunchScheduleReportsHyperLink to true only when its permission link is hidden.
    /// </summary>
    public bool IsLaunchScheduleReportsEditEnabled
    {
      get
      {
        return _isLaunchScheduleReportsEditEnabled;
      }

      set
      {
        _isLaunchScheduleReportsEditEnabled = value;
        RaisePropertyChanged("IsLaunchScheduleReportsEditEnabled");
      }
    }

    /// <summary>
    /// Auto-properties like this one raise no change notification of their own; the methods that
    /// assign them call RaisePropertyChanged afterwards.
    /// </summary>
    public bool IsAutoDownloadCriticalEnabled
    {
      get;
      set;
    }

    /// <summary>
    /// The setter copies the value into both the minor and major flags without raising
    /// notifications for them, and it writes nothing to the service.
    /// </summary>
    public bool IsAutoDownloadMajorMinorEnabled
    {
      get
      {
        return isAutoDownloadMajorMinorEnabled;
      }

      set
      {
        IsAutoDownloadMinorEnabled = value;
        IsAutoDownloadMajorEnabled = value;
        isAutoDownloadMajorMinorEnabled = value;
        RaisePropertyChanged("IsAutoDownloadMajorMinorEnabled");
      }
    }

    public bool IsAutoDownloadMinorEnabled
    {
      get;
      set;
    }

    public bool IsAutoDownloadMajorEnabled
    {
      get;
      set;
    }

    public bool IsDownloadSettingsLoading
    {
      get;
      set;
    }

    public bool IsScheduleSettingsLoading
    {
      get;
      set;
    }

    /// <summary>
    /// Drives the Resume and Suspend command availability, so exactly one of the two is enabled at
    /// a time.
    /// </summary>
    public bool IsAutoUpdateCheckPostponed
    {
      get;
      set;
    }

    public bool IsServicesError
    {
      get
      {
        return _isServicesError;
      }

      set
      {
        _isServicesError = value;
        RaisePropertyChanged("IsServicesError");
      }
    }

    public bool IsNetworkError
    {
      get
      {
        return _isNetworkError;
      }

      set
      {
        _isNetworkError = value;
        RaisePropertyChanged("IsNetworkError");
      }
    }

    public bool IsSuspendError
    {
      get
      {
        return isSuspendError;
      }

      set
      {
        isSuspendError = value;
        RaisePropertyChanged("IsSuspendError");
      }
    }

    public bool IsLaunchAppError
    {
      get
      {
        return _isLaunchAppError;
      }

      set
      {
        _isLaunchAppError = value;
        RaisePropertyChanged("IsLaunchAppError");
      }
    }

    public bool IsLmAddInPostponed
    {
      get;
      set;
    }

    /// <summary>
    /// Built by SetInitialState as Never, Week and Month; the first entry is the default selection
    /// after loading, after a resume and after a failed suspend.
    /// </summary>
    public List<Period> Periods
    {
      get;
      set;
    }

    public bool IsLoading
    {
      get;
      set;
    }

    /// <summary>
    /// Read from the proxy on every get, so it carries no cached state.
    /// </summary>
    public string PhoneNumber
    {
      get
      {
        return CoreUpdateManagerProxy.Inst.Phone;
      }
    }

    /// <summary>
    /// Enabled only while update checks are postponed.
    /// </summary>
    public ICommand ResumeCommand
    {
      get
      {
        if (_resumeCommand == null)
        {
          _resumeCommand = new RelayCommand(ResumeAutoUpdate, CanResumeAutoUpdate);
        }

        return _resumeCommand;
      }
    }

    public string ResumeDateString
    {
      get;
      set;
    }

    public string ScheduleErrorMessage
    {
      get
      {
        return _scheduleErrorMessage;
      }

      set
      {
        _scheduleErrorMessage = value;
        RaisePropertyChanged("ScheduleErrorMessage");
      }
    }

    public string LaunchAppErrorMessage
    {
      get
      {
        return _launchAppErrorMessage;
      }

      set
      {
        _launchAppErrorMessage = value;
        RaisePropertyChanged("LaunchAppErrorMessage");
      }
    }

    public string NetworkErrorMessage
    {
      get
      {
        return _networkErrorMessage;
      }

      set
      {
        _networkErrorMessage = value;
        RaisePropertyChanged("NetworkErrorMessage");
      }
    }

    public string SuspendErrorMessage
    {
      get;
      set;
    }

    public string ServerAdminTime
    {
      get;
      set;
    }

    public string TasksTime
    {
      get;
      set;
    }

    public Period SelectedPeriod
    {
      get;
      set;
    }

    /// <summary>
    /// Enabled only while update checks are not postponed.
    /// </summary>
    public ICommand SuspendCommand
    {
      get
      {
        if (_suspendCommand == null)
        {
          _suspendCommand = new RelayCommand(SuspendAutoUpdate, CanSuspendAutoUpdate);
        }

        return _suspendCommand;
      }
    }

    public ICommand RunTaskManagerCommand
    {
      get
      {
        if (_runTaskManagerCommand == null)
        {
          _runTaskManagerCommand = new RelayCommand(RunTaskManager);
        }

        return _runTaskManagerCommand;
      }
    }

    public ICommand RunServerAdminCommand
    {
      get
      {
        if (_runServerAdminCommand == null)
        {
          _runServerAdminCommand = new RelayCommand(RunServerAdmin);
        }

        return _runServerAdminCommand;
      }
    }

    public ICommand ResumeLmAddInCommand
    {
      get
      {
        if (_resumeLmAddInCommand == null)
        {
          _resumeLmAddInCommand = new RelayCommand(ResumeLmAddIn);
        }

        return _resumeLmAddInCommand;
      }
    }

    public ICommand RunInlineHelpCommand
    {
      get
      {
        if (_runInlineHelpCommand == null)
        {
          _runInlineHelpCommand = new RelayCommand(RunInlineHelp);
        }

        return _runInlineHelpCommand;
      }
    }

    public ICommand SwitchToAdminUtilitiesPermissionCommand
    {
      get
      {
        if (_switchToAdminUtilitiesPermissionCommand == null)
          _switchToAdminUtilitiesPermissionCommand = new RelayCommand(SwitchToAdminUtilitiesPermissionExecute);

        return _switchToAdminUtilitiesPermissionCommand;
      }
    }

    public ICommand SwitchToLaunchScheduleReportsPermissionCommand
    {
      get
      {
        if (_switchToLaunchScheduleReportsPermissionCommand == null)
          _switchToLaunchScheduleReportsPermissionCommand = new RelayCommand(SwitchToLaunchScheduleReportsPermissionExecute);

        return _switchToLaunchScheduleReportsPermissionCommand;
      }
    }

    public List<TimeViewModel> Times
    {
      get { return _times; }
      set
      {
        _times = value;
        RaisePropertyChanged("Times");
      }
    }

    public string TimesText
    {
      get { return _timesText; }
      set
      {
        _timesText = value;
        RaisePropertyChanged("TimesText");
      }
    }

    /// <summary>
    /// Only the time of day is compared. Today at 03:00 and tomorrow at 03:00 count as equal, so
    /// nothing is stored or sent. A real change is stored first and then sent through ApplySchedule
    /// before the notification.
    /// </summary>
    public DateTime ScheduledDateTime
    {
      get { return _scheduledDateTime; }
      set
      {
        if (value.TimeOfDay.Ticks != _scheduledDateTime.TimeOfDay.Ticks)
        {
          _scheduledDateTime = value;
          ApplySchedule();
          RaisePropertyChanged("ScheduledDateTime");
        }
      }
    }

    public string DayErrorMessage
    {
      get { return _dayErrorMessage; }
      set
      {
        _dayErrorMessage = value;
        RaisePropertyChanged("DayErrorMessage");
      }
    }

    /// <summary>
    /// Set by the indexer and raised there by hand, because the auto-property does not notify.
    /// </summary>
    public Visibility DayErrrorVisibility
    {
      get;
      set;
    }

    public PelneroHyperlinkViewModel SwitchToAdminUtilUserHyperLinkViewModel
    {
      get
      {
        return _switchToAdminUtilUserHyperLinkViewModel;
      }

      set
      {
        _switchToAdminUtilUserHyperLinkViewModel = value;
        RaisePropertyChanged("SwitchToAdminUtilUserHyperLinkViewModel");
      }
    }

    public PelneroHyperlinkViewModel SwitchToLaunchScheduleReportsUserHyperLinkViewModel
    {
      get
      {
        return _switchToLaunchScheduleReportsUserHyperLinkViewModel;
      }

      set
      {
        _switchToLaunchScheduleReportsUserHyperLinkViewModel = value;
        RaisePropertyChanged("SwitchToLaunchScheduleReportsUserHyperLinkViewModel");
      }
    }

    #region Public Methods

    /// <summary>
    /// Stops the overlap polling timer when the view closes and never blocks closing.
    /// </summary>
    public override bool CanClose()
    {
      if (_refreshTimer != null)
      {
        _refreshTimer.Stop();
        _refreshTimer.Enabled = false;
      }

      return true;
    }

    /// <summary>
    /// Rebuilds both permission links, which also recomputes the edit flags. It then raises a
    /// change with a null name, which INotifyPropertyChanged treats as all properties changed.
    /// </summary>
    public void Refresh()
    {
      InitLaunchScheduleReportsHyperLink();
      InitAdminUtilitiesHyperLink();
      RaisePropertyChanged(null);
    }
    
    /// <summary>
    /// Getter-only and never assigned, so it is always null and only per-property errors are
    /// reported.
    /// </summary>
    public string Error { get; }
    /// <summary>
    /// A non-empty string marks the named property as invalid in the view; properties without a
    /// case never report an error.
    /// </summary>
    public string this[string columnName]
    {
      get
      {
        switch (columnName)
        {
          // Empty text is accepted without touching the schedule. Text that matches no Times
          // entry, compared case-insensitively in the current culture, returns the format error.
          // Example: if "07:30 PM" matches an entry, DateTime.Parse gives today at 19:30; if that
          // time differs from ScheduledDateTime, the setter calls ApplySchedule.
          case "TimesText":
            if (TimesText.Length > 0 && _times.Count(c => c.Time.Equals(TimesText.ToString(), StringComparison.CurrentCultureIgnoreCase)) == 0)
            {
              return "Please enter a valid Time HH:MM PM/AM";
            }
            else if (TimesText.Length > 0)
            {
              this.ScheduledDateTime = DateTime.Parse(TimesText);
            }
            return string.Empty;
          case "IsSundayChecked":
          case "IsMondayChecked":
          case "IsTuesdayChecked":
          case "IsWednesdayChecked":
          case "IsThursdayChecked":
          case "IsFridayChecked":
          case "IsSaturdayChecked":
            // The message is cleared first and set again only when all seven days are unchecked.
            // The check only reports the problem, because the day setter has already sent the
            // schedule before WPF asks.
            DayErrorMessage = string.Empty;
            this.DayErrrorVisibility = Visibility.Collapsed;
            if (!IsSundayChecked && !IsMondayChecked && !IsTuesdayChecked && !IsWednesdayChecked && !IsThursdayChecked && !IsFridayChecked && !IsSaturdayChecked)
            {
              DayErrorMessage = "At least one day should be selected.";
              this.DayErrrorVisibility = Visibility.Visible;
            }
            // DayErrrorVisibility is an auto-property, so the change is raised here.
            RaisePropertyChanged("DayErrrorVisibility");
            return DayErrorMessage;
          default:
            return string.Empty;
        }
      }
    }
    /// <summary>
    /// Reads the whole embedded resource by its manifest name and returns the text; a missing
    /// resource throws instead of returning empty text.
    /// </summary>
    private string LoadTimesFromJson()
    {
      using (Stream stream =
                  Assembly.GetExecutingAssembly().GetManifestResourceStream("UpdateManager.Shell.Resources.json.time.json"))
      {
        if (stream == null) throw new Exception("Embedded Resource: UpdateManager.Shell.time.json not found");
        using (StreamReader reader = new StreamReader(stream))
        {
          return reader.ReadToEnd();
        }
      }
    }
    #endregion

    #region Methods

    /// <summary>
    /// Asks the rest of the application, through MessageManager, to show the automatic-updates
    /// help.
    /// </summary>
    private void RunInlineHelp(object obj)
    {
      MessageManager.Inst.Send(new InternalMessageEnvelope(new CommandMessage("ShowAutomaticUpdatesHelp", string.Empty), typeof(CommandMessage)));
    }

    /// <summary>
    /// Order matters: defaults first, then the service auto-download flags, then the schedule,
    /// which overwrites the default days, then the add-in state. The loading overlay is hidden
    /// last.
    /// </summary>
    private void PopulateSettings()
    {
      SetInitialState();
      InitAutoUpdateSettings();
      InitScheduledTime();
      InitResumeLmAddinSection();
      ShowLoading(false);
    }
    /// <summary>
    /// Writes the backing fields directly so the loaded values do not trigger ApplySchedule through
    /// the setters. Each change is then raised by hand. This also lets ApplyScheduleAction call
    /// this method without recursing.
    /// </summary>
    private void InitScheduledTime()
    {
      var currentSchedule = GetExternalScheduleSettings();
      _isSundayChecked = currentSchedule.Days.Sunday;
      _isMondayChecked = currentSchedule.Days.Monday;
      _isTuesdayChecked = currentSchedule.Days.Tuesday;
      _isWednesdayChecked = currentSchedule.Days.Wednesday;
      _isThursdayChecked = currentSchedule.Days.Thursday;
      _isFridayChecked = currentSchedule.Days.Friday;
      _isSaturdayChecked = currentSchedule.Days.Saturday;

      RaisePropertyChanged("IsSundayChecked");
      RaisePropertyChanged("IsMondayChecked");
      RaisePropertyChanged("IsTuesdayChecked");
      RaisePropertyChanged("IsWednesdayChecked");
      RaisePropertyChanged("IsThursdayChecked");
      RaisePropertyChanged("IsFridayChecked");
      RaisePropertyChanged("IsSaturdayChecked");

      var autoUpdateTime = currentSchedule.TimeOfDay;
      // Turns the stored TimeSpan into today's date at that time; for example, a TimeOfDay of
      // 03:00 becomes today at 03:00.
      _scheduledDateTime = DateTime.Now.Date.AddTicks(autoUpdateTime.Ticks);
      RaisePropertyChanged("ScheduledDateTime");

      // Formats with a 12-hour clock and AM/PM designator, so 15:30 becomes "03:30 PM" in an
      // English culture; the result must match a Times entry to validate.
      _timesText = _scheduledDateTime.ToString("hh:mm tt");
      RaisePropertyChanged("TimesText");

      // A null backup or task time is shown as "OFF"; otherwise its minutes-past-midnight value is
      // converted to display text by the validator.
      this.ServerAdminTime = currentSchedule.BackupTime == null ? "OFF" : _scheduledUpdatesTimeValidator.ConvertMinutesPastMidnightToTimeString(currentSchedule.BackupTime.ToString());
      this.TasksTime = currentSchedule.TaskScheduleTime == null ? "OFF" : _scheduledUpdatesTimeValidator.ConvertMinutesPastMidnightToTimeString(currentSchedule.TaskScheduleTime.ToString());
      RaisePropertyChanged("ServerAdminTime");
      RaisePropertyChanged("TasksTime");

      // The validator receives minutes past midnight as strings; for example, 03:00 becomes "180",
      // and a null backup or task time is passed as "OFF". A rejected time shows the schedule
      // error and starts the polling timer.
      if (!_scheduledUpdatesTimeValidator.ScheduledTimeIsValid(((int)this.ScheduledDateTime.TimeOfDay.TotalMinutes).ToString(), currentSchedule.BackupTime == null ? "OFF" : currentSchedule.BackupTime.Value.ToString(), currentSchedule.TaskScheduleTime == null ? "OFF" : currentSchedule.TaskScheduleTime.Value.ToString()))
      {
        IsServicesError = true;
        ScheduleErrorMessage = SCHEDULE_ERROR_TEXT;
        _refreshTimer.Enabled = true;
        _refreshTimer.Start();
      }
    }

    /// <summary>
    /// The minor and major flags are read only when critical auto-download is on; otherwise all
    /// three are forced off locally. A missing client or any exception shows the settings error
    /// instead.
    /// </summary>
    private void InitAutoUpdateSettings()
    {
      try
      {
        // Read the existing auto-update configuration from the service.
        var service = CoreUpdateManagerProxy.Inst.InfoObj.IocContainer?.ResolveUpdaterServiceClient();
        if (service != null)
        {
          IsAutoDownloadCriticalEnabled = service.IsAutoDownloadCriticalEnabled();
          if (IsAutoDownloadCriticalEnabled)
          {
            IsAutoDownloadMinorEnabled = service?.IsAutoDownloadMinorEnabled() == true;
            IsAutoDownloadMajorEnabled = service?.IsAutoDownloadMajorEnabled() == true;
            // Assigning the combined flag there also copies its value into both the minor and
            // major flags.
            SyncAutoDownloadMajorMinor(service);
          }
          else
          {
            IsAutoDownloadMinorEnabled = false;
            IsAutoDownloadMajorEnabled = false;
            // This assignment also sets the minor and major flags to false through the combined
            // setter.
            IsAutoDownloadMajorMinorEnabled = false;
          }

          RaisePropertyChanged("IsAutoDownloadCriticalEnabled");
          RaisePropertyChanged("IsAutoDownloadMinorEnabled");
          RaisePropertyChanged("IsAutoDownloadMajorEnabled");
          RaisePropertyChanged("IsAutoDownloadMajorMinorEnabled");
        }
        else
        {
          IsNetworkError = true;
          NetworkErrorMessage = SETTINGS_ERROR_TEXT;
        }
      }
      catch
      {
        IsNetworkError = true;
        NetworkErrorMessage = SETTINGS_ERROR_TEXT;
      }
    }

    /// <summary>
    /// Ensures that the major-minor checkbox is in the correct state
    /// relative to the separate A-D and APP checkboxres.
    /// </summary>
    private void SyncAutoDownloadMajorMinor(IUpdaterService service)
    {
      // Because the combined setter copies its value into both flags, a minor true and major false
      // state becomes true for the combined flag and for both separate flags here.
      IsAutoDownloadMajorMinorEnabled = IsAutoDownloadMinorEnabled || IsAutoDownloadMajorEnabled;

      // Do a dance to ensure that minor and major are either both-on or both-off.
      if (IsAutoDownloadMinorEnabled != IsAutoDownloadMajorEnabled)
      {
        IsAutoDownloadMajorEnabled = IsAutoDownloadMajorMinorEnabled;
        IsAutoDownloadMinorEnabled = IsAutoDownloadMajorMinorEnabled;

        if (service != null)
        {
          service?.SetAutoDownloadMajorEnabled(IsAutoDownloadMajorMinorEnabled);
        }

        if (service != null)
        {
          service?.SetAutoDownloadMinorEnabled(IsAutoDownloadMajorMinorEnabled);
        }
      }
    }

    /// <summary>
    /// Writes both flags when the combined box is on, or when the warning pop-up has already been
    /// answered with keep it on or turn it off. Turning it off also resets the schedule to every
    /// day at 03:00 AM. With no answer yet and the box off, only the pop-up is shown. The two
    /// writes run as separate background tasks and share the loading and error properties.
    /// </summary>
    private void AutoDownloadMajorMinorExecute(object obj)
    {
      AutoUpdateWarningPopUpViewModel _autoUpdateWarningPopUpViewModel = MainWindowViewModel.Instance.AutoUpdateWarningPopUpViewModel;
      if (IsAutoDownloadMajorMinorEnabled || _autoUpdateWarningPopUpViewModel.IsKeepItOn || _autoUpdateWarningPopUpViewModel.IsTurnItOff)
      {
        AutoDownloadMajorExecute(obj);
        AutoDownloadMinorExecute(obj);
        if (_autoUpdateWarningPopUpViewModel.IsTurnItOff)
        {
          InitDateAndTime();
        }
      }
      else if (!_autoUpdateWarningPopUpViewModel.IsKeepItOn && !_autoUpdateWarningPopUpViewModel.IsTurnItOff)
        _autoUpdateWarningPopUpViewModel.Show();
    }

    /// <summary>
    /// Each day setter calls ApplySchedule, so this sends up to seven schedule writes. Setting
    /// TimesText moves "03:00 AM" into ScheduledDateTime only when the indexer validates it against
    /// Times.
    /// </summary>
    private void InitDateAndTime()
    {
      IsSundayChecked = true;
      IsMondayChecked = true;
      IsTuesdayChecked = true;
      IsWednesdayChecked = true;
      IsThursdayChecked = true;
      IsFridayChecked = true;
      IsSaturdayChecked = true;
      this.TimesText = "03:00 AM";
    }
    /// <summary>
    /// Runs on a background task. It clears earlier errors, resolves a fresh client, and sends the
    /// current minor flag. A false reply or an exception inverts the flag back to its previous
    /// value and shows the failure message with the common path. The final notifications make the
    /// checkbox show the reverted state.
    /// </summary>
    private void AutoDownloadMinorExecute(object obj)
    {
      Task.Run(() =>
      {
        NetworkErrorMessage = string.Empty;
        IsNetworkError = false;
        RaisePropertyChanged("NetworkErrorMessage");
        RaisePropertyChanged("IsNetworkError");
        IsDownloadSettingsLoading = true;
        RaisePropertyChanged("IsDownloadSettingsLoading");

        ShowStatusBarMessage("Processing...");

        try
        {
          var service = CoreUpdateManagerProxy.Inst.InfoObj.IocContainer?.ResolveUpdaterServiceClient();
          if (service == null || !service.SetAutoDownloadMinorEnabled(IsAutoDownloadMinorEnabled))
          {
            NetworkErrorMessage = SETTINGS_ERROR_TEXT;
            IsNetworkError = true;
            IsAutoDownloadMinorEnabled = !IsAutoDownloadMinorEnabled;
            ShowStatusBarMessage(string.Format(_suspendWriteFailMsgFormat, CoreUpdateManagerProxy.Inst.InfoObj.GetCommonPath()));
          }
          else
          {
            ShowStatusBarMessage(_dataSaved);
          }
        }
        catch
        {
          IsNetworkError = true;
          NetworkErrorMessage = SETTINGS_ERROR_TEXT;
          IsAutoDownloadMinorEnabled = !IsAutoDownloadMinorEnabled;
          ShowStatusBarMessage(string.Format(_suspendWriteFailMsgFormat, CoreUpdateManagerProxy.Inst.InfoObj.GetCommonPath()));
        }

        IsDownloadSettingsLoading = false;
        RaisePropertyChanged("IsDownloadSettingsLoading");
        RaisePropertyChanged("IsAutoDownloadMinorEnabled");
      });
    }

    /// <summary>
    /// Same flow as AutoDownloadMinorExecute, but for the major flag; a successful write also
    /// publishes a tracking event.
    /// </summary>
    private void AutoDownloadMajorExecute(object obj)
    {
      Task.Run(() =>
      {
        NetworkErrorMessage = string.Empty;
        IsNetworkError = false;
        RaisePropertyChanged("NetworkErrorMessage");
        RaisePropertyChanged("IsNetworkError");
        IsDownloadSettingsLoading = true;
        RaisePropertyChanged("IsDownloadSettingsLoading");

        ShowStatusBarMessage("Processing...");

        try
        {
          var service = CoreUpdateManagerProxy.Inst.InfoObj.IocContainer?.ResolveUpdaterServiceClient();
          if (service == null || !service.SetAutoDownloadMajorEnabled(IsAutoDownloadMajorEnabled))
          {
            NetworkErrorMessage = SETTINGS_ERROR_TEXT;
            IsNetworkError = true;
            IsAutoDownloadMajorEnabled = !IsAutoDownloadMajorEnabled;
            ShowStatusBarMessage(string.Format(_suspendWriteFailMsgFormat, CoreUpdateManagerProxy.Inst.InfoObj.GetCommonPath()));
          }
          else
          {
            // The event name follows IsAutoDownloadMajorMinorEnabled rather than the major flag
            // that was just written.
            PublishAutoUpdateChangeTrackingEvent();
            ShowStatusBarMessage(_dataSaved);
          }
        }
        catch
        {
          IsNetworkError = true;
          NetworkErrorMessage = SETTINGS_ERROR_TEXT;
          IsAutoDownloadMajorEnabled = !IsAutoDownloadMajorEnabled;
          ShowStatusBarMessage(string.Format(_suspendWriteFailMsgFormat, CoreUpdateManagerProxy.Inst.InfoObj.GetCommonPath()));
        }

        IsDownloadSettingsLoading = false;
        RaisePropertyChanged("IsDownloadSettingsLoading");
        RaisePropertyChanged("IsAutoDownloadMajorEnabled");
      });
    }

    /// <summary>
    /// Builds one tracking event with a new GUID as its id and an on or off name taken from the
    /// enum descriptions, then publishes it.
    /// </summary>
    private void PublishAutoUpdateChangeTrackingEvent()
    {
      var trackingEventService = new TrackingEventServiceFactory().CreatePendoTrackingEventService();
      var eventName = IsAutoDownloadMajorMinorEnabled ? ((PendoTrackingEventEnum.UpdateManager_AutoUpdate_ChangeTracking_On).GetDescription()) : PendoTrackingEventEnum.UpdateManager_AutoUpdate_ChangeTracking_Off.GetDescription();

      TrackingEvent eventData = trackingEventService.GetEventBuilder()
                                            .SetEventId(Guid.NewGuid().ToString())
                                            .SetEventName(eventName)
                                            .Build();
      trackingEventService.Publish(eventData);
    }

    /// <summary>
    /// Runs the service call on the thread pool and waits by pumping Windows Forms messages with
    /// DoEvents, so the window keeps repainting. While pumping, other UI input can run, including
    /// another setter that starts a nested ApplySchedule before this one returns.
    /// RefreshTimer_Elapsed also calls this method from the timer thread.
    /// </summary>
    private bool ApplySchedule()
    {
      Task<bool> action = Task<bool>.Run(() =>
      {
        return ApplyScheduleAction();
      });

      while (!action.IsCompleted)
      {
        System.Windows.Forms.Application.DoEvents();
      }

      return action.Result;
    }
    /// <summary>
    /// Returns true only when a client exists and ScheduleAutoInstall accepts the current time of
    /// day and day set. The status bar reports saved or not saved either way, and the schedule
    /// loading flag is cleared at the end.
    /// </summary>
    private bool ApplyScheduleAction()
    {
      var result = false;

      ScheduleErrorMessage = string.Empty;
      IsServicesError = false;
      RaisePropertyChanged("ScheduleErrorMessage");
      RaisePropertyChanged("IsServicesError");
      IsScheduleSettingsLoading = true;
      RaisePropertyChanged("IsScheduleSettingsLoading");

      ShowStatusBarMessage("Processing...");

      var daysOfTheWeek = new DaysOfTheWeek
      {
        Sunday = IsSundayChecked,
        Monday = IsMondayChecked,
        Tuesday = IsTuesdayChecked,
        Wednesday = IsWednesdayChecked,
        Thursday = IsThursdayChecked,
        Friday = IsFridayChecked,
        Saturday = IsSaturdayChecked
      };

      try
      {
        var service = CoreUpdateManagerProxy.Inst.InfoObj.IocContainer?.ResolveUpdaterServiceClient();
        // Short-circuits, so a missing client yields false without a call and is reported as a
        // service error below.
        result = service != null && service.ScheduleAutoInstall(ScheduledDateTime.TimeOfDay, daysOfTheWeek);

        if (!result)
        {
          NetworkErrorMessage = SERVICE_ERROR_TEXT;
          IsNetworkError = true;
        }
      }
      catch (FaultException<UpdaterServiceFault> ex)
      {
        // A fault whose detail mentions "time-overlap" refreshes the displayed backup and task
        // times, shows the schedule error and starts the 5-second polling. Any other fault, and
        // any other exception, shows the generic service error.
        if (ex.Detail.UpdaterServiceError.Contains("time-overlap"))
        {
          var currentSchedule = GetExternalScheduleSettings();
          this.ServerAdminTime = currentSchedule.BackupTime == null ? "OFF" : _scheduledUpdatesTimeValidator.ConvertMinutesPastMidnightToTimeString(currentSchedule.BackupTime.ToString());
          this.TasksTime = currentSchedule.TaskScheduleTime == null ? "OFF" : _scheduledUpdatesTimeValidator.ConvertMinutesPastMidnightToTimeString(currentSchedule.TaskScheduleTime.ToString());
          RaisePropertyChanged("ServerAdminTime");
          RaisePropertyChanged("TasksTime");

          ScheduleErrorMessage = SCHEDULE_ERROR_TEXT;
          IsServicesError = true;
          _refreshTimer.Enabled = true;
          _refreshTimer.Start();
        }
        else
        {
          NetworkErrorMessage = SERVICE_ERROR_TEXT;
          IsNetworkError = true;
        }
      }
      catch
      {
        NetworkErrorMessage = SERVICE_ERROR_TEXT;
        IsNetworkError = true;
      }

      // On success the schedule is read back from the service, so the view shows what was stored
      // rather than what was sent.
      if (result)
        InitScheduledTime();
      ShowStatusBarMessage(result ? _dataSaved : _dataSavingError);
      IsScheduleSettingsLoading = false;
      RaisePropertyChanged("IsScheduleSettingsLoading");

      return result;
    }

    /// <summary>
    /// Posts the text as a CommandMessage through MessageManager; this view model does not own the
    /// status bar.
    /// </summary>
    private void ShowStatusBarMessage(string value)
    {
      MessageManager.Inst.Send(new InternalMessageEnvelope(new CommandMessage("StatusBarShowText", value), typeof(CommandMessage)));
    }

    private bool CanResumeAutoUpdate(object obj)
    {
      return IsAutoUpdateCheckPostponed;
    }
    /// <summary>
    /// A provider result of 0 is treated as failure and shows the suspend error with the common
    /// path. Any other value clears the error and re-reads the postponed state and resume date from
    /// the provider. The period picker returns to its first entry.
    /// </summary>
    private void ResumeAutoUpdate(object obj)
    {
      var result = _autoDownloadSettingsProvider.ResumeAutoCheckForUpdates();

      if (result == 0)
      {
        IsSuspendError = true;
        SuspendErrorMessage = string.Format(_suspendWriteFailMsgFormat, CoreUpdateManagerProxy.Inst.InfoObj.GetCommonPath());
        RaisePropertyChanged("IsSuspendError");
        RaisePropertyChanged("SuspendErrorMessage");
        ShowStatusBarMessage(SuspendErrorMessage);
      }
      else
      {
        IsSuspendError = false;
        SuspendErrorMessage = string.Empty;
        RaisePropertyChanged("IsSuspendError");
        RaisePropertyChanged("SuspendErrorMessage");
        IsAutoUpdateCheckPostponed = _autoDownloadSettingsProvider.IsAutoCheckForUpdatesPostponed();
        // While still postponed, the provider's resume date is shown; otherwise today's short date
        // is shown.
        ResumeDateString = IsAutoUpdateCheckPostponed ? _autoDownloadSettingsProvider.GetResumeDateString() : DateTime.Now.ToShortDateString();
        SelectedPeriod = Periods.FirstOrDefault();
        RaisePropertyChanged("SelectedPeriod");
        RaisePropertyChanged("IsAutoUpdateCheckPostponed");
        RaisePropertyChanged("ResumeDateString");
        ShowStatusBarMessage(_dataSaved);
      }
    }

    /// <summary>
    /// Sets defaults before the service is read: not postponed unless the provider says so,
    /// critical download off, and every day checked. The days use backing fields so no schedule
    /// write is triggered. Edit is disabled until the permission link is evaluated.
    /// </summary>
    private void SetInitialState()
    {
      IsEditEnabled = false;
      Periods = new List<Period>() { new Period("Never", PostponePeriod.None), new Period("Week", PostponePeriod.Week), new Period("Month", PostponePeriod.Month) };
      IsAutoUpdateCheckPostponed = _autoDownloadSettingsProvider.IsAutoCheckForUpdatesPostponed();
      ResumeDateString = IsAutoUpdateCheckPostponed ? _autoDownloadSettingsProvider.GetResumeDateString() : DateTime.Now.ToShortDateString();
      SelectedPeriod = Periods.FirstOrDefault();
      IsAutoDownloadCriticalEnabled = false;
      _isSundayChecked = true;
      _isMondayChecked = true;
      _isTuesdayChecked = true;
      _isWednesdayChecked = true;
      _isThursdayChecked = true;
      _isFridayChecked = true;
      _isSaturdayChecked = true;

      RaisePropertyChanged("IsAutoDownloadCriticalEnabled");
      RaisePropertyChanged("IsAutoUpdateCheckPostponed");
      RaisePropertyChanged("ResumeDateString");
      RaisePropertyChanged("Periods");
      RaisePropertyChanged("SelectedPeriod");
      RaisePropertyChanged("IsSundayChecked");
      RaisePropertyChanged("IsMondayChecked");
      RaisePropertyChanged("IsTuesdayChecked");
      RaisePropertyChanged("IsWednesdayChecked");
      RaisePropertyChanged("IsThursdayChecked");
      RaisePropertyChanged("IsFridayChecked");
      RaisePropertyChanged("IsSaturdayChecked");

    }

    private bool CanSuspendAutoUpdate(object obj)
    {
      return !IsAutoUpdateCheckPostponed;
    }
    /// <summary>
    /// Postpones update checks by the selected period's interval. A result of 0 is a failure and
    /// resets the picker to the first period. Any other result re-reads the postponed state and
    /// resume date from the provider.
    /// </summary>
    private void SuspendAutoUpdate(object obj)
    {
      var result = _autoDownloadSettingsProvider.PostponeAutoCheckForUpdates(SelectedPeriod.Interval);

      if (result == 0)
      {
        IsSuspendError = true;
        SuspendErrorMessage = string.Format(_suspendWriteFailMsgFormat, CoreUpdateManagerProxy.Inst.InfoObj.GetCommonPath());
        RaisePropertyChanged("IsSuspendError");
        RaisePropertyChanged("SuspendErrorMessage");
        ShowStatusBarMessage(SuspendErrorMessage);
        SelectedPeriod = Periods.FirstOrDefault();
        RaisePropertyChanged("SelectedPeriod");
      }
      else
      {
        IsSuspendError = false;
        SuspendErrorMessage = string.Empty;
        RaisePropertyChanged("IsSuspendError");
        RaisePropertyChanged("SuspendErrorMessage");
        IsAutoUpdateCheckPostponed = _autoDownloadSettingsProvider.IsAutoCheckForUpdatesPostponed();
        ResumeDateString = IsAutoUpdateCheckPostponed ? _autoDownloadSettingsProvider.GetResumeDateString() : DateTime.Now.ToShortDateString();
        RaisePropertyChanged("IsAutoUpdateCheckPostponed");
        RaisePropertyChanged("ResumeDateString");
        ShowStatusBarMessage(_dataSaved);
      }
    }

    /// <summary>
    /// Fires every 5 seconds while an overlap error is shown and re-reads the external schedule.
    /// When the current install time becomes valid, the error is cleared and the timer stops. The
    /// displayed backup and task times are refreshed on every tick.
    /// </summary>
    private void RefreshTimer_Elapsed(object sender, ElapsedEventArgs e)
    {
      var currentSchedule = GetExternalScheduleSettings();

      if (_scheduledUpdatesTimeValidator.ScheduledTimeIsValid(((int)this.ScheduledDateTime.TimeOfDay.TotalMinutes).ToString(), currentSchedule.BackupTime == null ? "OFF" : currentSchedule.BackupTime.Value.ToString(), currentSchedule.TaskScheduleTime == null ? "OFF" : currentSchedule.TaskScheduleTime.Value.ToString()))
      {
        IsServicesError = false;
        ScheduleErrorMessage = string.Empty;
        RaisePropertyChanged("IsServicesError");
        RaisePropertyChanged("ScheduleErrorMessage");
        _refreshTimer.Enabled = false;
        _refreshTimer.Stop();
      }

      this.ServerAdminTime = currentSchedule.BackupTime == null ? "OFF" : _scheduledUpdatesTimeValidator.ConvertMinutesPastMidnightToTimeString(currentSchedule.BackupTime.ToString());
      this.TasksTime = currentSchedule.TaskScheduleTime == null ? "OFF" : _scheduledUpdatesTimeValidator.ConvertMinutesPastMidnightToTimeString(currentSchedule.TaskScheduleTime.ToString());
      RaisePropertyChanged("ServerAdminTime");
      RaisePropertyChanged("TasksTime");

      // The schedule is re-sent only after the error has cleared. If that write meets another
      // time-overlap fault, ApplyScheduleAction shows the error again and restarts the timer.
      if (!IsServicesError)
        ApplySchedule();
    }

    /// <summary>
    /// Starts from defaults: no backup time, the validator's default task time, every day, and the
    /// default update time in minutes. These are replaced by the service schedule when a client
    /// exists and returns one. An exception sets the service error and still returns the defaults.
    /// </summary>
    private AutoInstallTaskSchedule GetExternalScheduleSettings()
    {
      var currentSchedule = new AutoInstallTaskSchedule
      {
        BackupTime = null,
        TaskScheduleTime = _scheduledUpdatesTimeValidator.GetDefaultTaskScheduleTime(),
        Days = new DaysOfTheWeek { Sunday = true, Monday = true, Tuesday = true, Wednesday = true, Thursday = true, Friday = true, Saturday = true },
        TimeOfDay = TimeSpan.FromMinutes(_scheduledUpdatesTimeValidator.GetDefaultUpdateScheduleTime())
      };

      try
      {
        var service = CoreUpdateManagerProxy.Inst.InfoObj.IocContainer?.ResolveUpdaterServiceClient();
        currentSchedule = service?.GetCurrentAutoInstallSchedule() ?? currentSchedule;
      }
      catch
      {
        IsNetworkError = true;
        NetworkErrorMessage = SERVICE_ERROR_TEXT;
      }

      return currentSchedule;
    }

    /// <summary>
    /// Builds the path from the application executable folder. CertificateChecker must accept the
    /// file before LaunchProcess is called, and because of &amp;&amp; a rejected file is never
    /// launched. Either failure shows the launch error.
    /// </summary>
    private void RunTaskManager(object obj)
    {
      var exePath = System.IO.Path.Combine(CoreUpdateManagerProxy.Inst.InfoObj.GetEXEPath(), "RTask.Runner.exe");
      if (CertificateChecker.EnsureFileIsProperlySigned(exePath, false) && _launchApplicationService.LaunchProcess(exePath, false))
      {
        IsLaunchAppError = false;
        LaunchAppErrorMessage = string.Empty;
      }
      else
      {
        IsLaunchAppError = true;
        LaunchAppErrorMessage = LAUNCH_APP_ERROR_TEXT;
      }
    }
    private void RunServerAdmin(object obj)
    {
      var exePath = System.IO.Path.Combine(CoreUpdateManagerProxy.Inst.InfoObj.GetEXEPath(), "_ServerAdmin.exe");
      // Same check-then-launch flow as RunTaskManager, but it passes the "/TAB=EXPORT" argument to
      // the launched program.
      if (CertificateChecker.EnsureFileIsProperlySigned(exePath, false) && _launchApplicationService.LaunchProcess(exePath, "/TAB=EXPORT", false))
      {
        IsLaunchAppError = false;
        LaunchAppErrorMessage = string.Empty;
      }
      else
      {
        IsLaunchAppError = true;
        LaunchAppErrorMessage = LAUNCH_APP_ERROR_TEXT;
      }
    }

    /// <summary>
    /// Clears the stored ignored add-in version, then re-reads it so IsLmAddInPostponed and its
    /// binding update.
    /// </summary>
    private void ResumeLmAddIn(object obj)
    {
      _settingsProvider.LmAddInIgnoreVersion = "";

      this.InitResumeLmAddinSection();
    }

    private void InitResumeLmAddinSection()
    {
      // The add-in counts as postponed whenever any non-blank ignored version is stored.
      this.IsLmAddInPostponed = !string.IsNullOrWhiteSpace(_settingsProvider.LmAddInIgnoreVersion);
      this.RaisePropertyChanged(nameof(IsLmAddInPostponed));
    }

    /// <summary>
    /// Whether to log in is decided from the user id before the rights are re-checked. With no
    /// user, the main window login starts; otherwise only the link and edit flag are rebuilt from
    /// the updated permission.
    /// </summary>
    private void SwitchToAdminUtilitiesPermissionExecute(object obj)
    {
      bool doLogin = string.IsNullOrWhiteSpace(MainWindowViewModel.Instance.UserId);
      MainWindowViewModel.Instance.HasAdminUtilitiesPermission = CoreUpdateManagerProxy.Inst.CheckRights();
      if (doLogin)
      {
        MainWindowViewModel.Instance.OnLogIn();
      }
      else
      {
        InitAdminUtilitiesHyperLink();
      }
    }

    /// <summary>
    /// Same flow as the admin utilities switch, but it checks permission
    /// LAUNCH_SCHEDULED_TASKS_PERMISSION and rebuilds the schedule reports link.
    /// </summary>
    private void SwitchToLaunchScheduleReportsPermissionExecute(object obj)
    {
      bool doLogin = string.IsNullOrWhiteSpace(MainWindowViewModel.Instance.UserId);
      MainWindowViewModel.Instance.HasLauchScheduleTasksPermission = CoreUpdateManagerProxy.Inst.CheckPermission(LAUNCH_SCHEDULED_TASKS_PERMISSION);
      if (doLogin)
      {
        MainWindowViewModel.Instance.OnLogIn();
      }
      else
      {
        InitLaunchScheduleReportsHyperLink();
      }
    }

    /// <summary>
    /// Creates a new link view model on each call, hidden by default. It becomes visible only when
    /// passwords are enabled and the user lacks admin utilities permission. Editing is enabled
    /// exactly when the link stays hidden; for example, passwords on and no permission means the
    /// link is shown and editing is off.
    /// </summary>
    private void InitAdminUtilitiesHyperLink()
    {

      SwitchToAdminUtilUserHyperLinkViewModel = new PelneroHyperlinkViewModel()
      {
        UrlLabel = MainWindowViewModel.Instance.PermissionLinkLabel,
        Command = SwitchToAdminUtilitiesPermissionCommand,
        Visibility = System.Windows.Visibility.Collapsed
      };
      if (MainWindowViewModel.Instance.ArePasswordsEnabled && !MainWindowViewModel.Instance.HasAdminUtilitiesPermission)
      {
        SwitchToAdminUtilUserHyperLinkViewModel.Visibility = System.Windows.Visibility.Visible;
      }

      IsEditEnabled = SwitchToAdminUtilUserHyperLinkViewModel.Visibility == Visibility.Collapsed ? true : false;
    }

    /// <summary>
    /// Same rule as InitAdminUtilitiesHyperLink, but based on the launch scheduled tasks permission
    /// and driving IsLaunchScheduleReportsEditEnabled.
    /// </summary>
    private void InitLaunchScheduleReportsHyperLink()
    {

      SwitchToLaunchScheduleReportsUserHyperLinkViewModel = new PelneroHyperlinkViewModel()
      {
        UrlLabel = MainWindowViewModel.Instance.PermissionLinkLabel,
        Command = SwitchToLaunchScheduleReportsPermissionCommand,
        Visibility = System.Windows.Visibility.Collapsed
      };
      if (MainWindowViewModel.Instance.ArePasswordsEnabled && !MainWindowViewModel.Instance.HasLauchScheduleTasksPermission)
      {
        SwitchToLaunchScheduleReportsUserHyperLinkViewModel.Visibility = System.Windows.Visibility.Visible;
      }

      IsLaunchScheduleReportsEditEnabled = SwitchToLaunchScheduleReportsUserHyperLinkViewModel.Visibility == Visibility.Collapsed ? true : false;
    }

    /// <summary>
    /// Marshals the change through DispatcherExt.BeginInvoke, so it can be called from the
    /// thread-pool loading work; the update runs later on the dispatcher, not at the point of the
    /// call.
    /// </summary>
    private void ShowLoading(Boolean isLoading)
    {
      DispatcherExt.BeginInvoke(this, () =>
      {
        this.IsLoading = isLoading;
        RaisePropertyChanged("IsLoading");
      });
    }

    #endregion Methods
  }
}
