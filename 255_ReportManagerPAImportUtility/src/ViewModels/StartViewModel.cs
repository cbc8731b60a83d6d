/*
 * Backs the start page: it holds the chosen import range, turns it into a date interval and flags
 * when that interval has no reports, which disables MainViewModel's Import command. Init logs the
 * report location and overall count, and PreviousRunHandle reads the shared import status to
 * restore the range of a canceled or crashed run, or to exit when another run's heartbeat is
 * recent. Postpone records today's date through the registry-backed provider and exits; the Import
 * and Do Not Import commands are assigned by MainViewModel.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Pelnero.Common.DataAccess;
using Rallato.Common;
using Rallato.Common.eDexEntities;
using Rallato.Common.Helpers;
using Rallato.Common.Reports;
using Rallato.Controls.WPF.MVVM;
using Rallato.Persist.Common;
using Rallato.ReportManager.Core;
using Brivino.Logging;
using Ninject;
using ReportManager.PAImportUtility.Models;
using ReportManager.PAImportUtility.Properties;
using ReportManager.PAImportUtility.Services;

namespace ReportManager.PAImportUtility.ViewModels
{
    public class StartViewModel : BaseViewModel, IInitializableViewModel
    {
        private readonly ILog _log;
        private readonly IOptionsProviderService _registryOptionsProvider;
        private readonly IOptionsProviderService _optionsProvider;
        private readonly IEnvironmentService _environmentService;
        private readonly IPasswordCheckService _passwordCheckService;
        private readonly PAReportsInfo _paInfo;
        private readonly IConnection _connection;

        #region Internal

        // Can be mocked for unit tests
        // So can be treated as dependency
        public Func<DateTime> GetToday { get; set; } = () => DateTime.Today;
        #endregion Internal

        public StartViewModel(ILog log, [Named("RegOptionsProvider")] IOptionsProviderService registryOptionsProvider,
            IOptionsProviderService optionsProvider, IEnvironmentService environmentService,
            IPasswordCheckService passwordCheckService, IDirectoryService directoryService, IConnection connection)
        {
            _log = log;
            _registryOptionsProvider = registryOptionsProvider;
            _optionsProvider = optionsProvider;
            _environmentService = environmentService;
            _passwordCheckService = passwordCheckService;
            // Must be assigned before SelectedDateRange below, whose setter queries it.
            _paInfo = new PAReportsInfo(_registryOptionsProvider, directoryService);
            _connection = connection;

            InitCommand = new RelayCommand(Init);
            PreviousRunHandleCommand = new RelayCommand(PreviousRunHandle);
            PostponeCommand = new RelayCommand(Postpone);

            // Goes through the setter, so the no-reports flag is already computed at construction.
            SelectedDateRange = ImportRange.All;
        }

        #region Binding properties

        private ICommand _initCommand;

        public ICommand InitCommand
        {
            get { return _initCommand; }
            set { this.SetValue(ref _initCommand, value); }
        }

        private ICommand _previousRunHandleCommand;

        public ICommand PreviousRunHandleCommand
        {
            get { return _previousRunHandleCommand; }
            set { this.SetValue(ref _previousRunHandleCommand, value); }
        }

        private ICommand _importCommand;

        public ICommand ImportCommand
        {
            get { return _importCommand; }
            set { this.SetValue(ref _importCommand, value); }
        }

        private ICommand _postponeCommand;

        public ICommand PostponeCommand
        {
            get { return _postponeCommand; }
            set { this.SetValue(ref _postponeCommand, value); }
        }

        private ICommand _doNotImportCommand;

        public ICommand DoNotImportCommand
        {
            get { return _doNotImportCommand; }
            set { this.SetValue(ref _doNotImportCommand, value); }
        }

        private bool _isNoReportsWarningShown;
        private ImportRange _selectedDateRange;

        public ImportRange SelectedDateRange
        {
            get { return _selectedDateRange; }
            set
            {
                // Stored first so GetDateRange reads the new range.
                this.SetValue(ref _selectedDateRange, value);
                var timePeriod = GetDateRange();
                var from = timePeriod.Item1;
                var to = timePeriod.Item2;
                // PAReportsInfo takes the older bound first, hence (to, from); the flag is true
                // when no report falls in the interval.
                IsNoReportsWarningShown = !_paInfo.GetIsAnyPAReports(to, from);
            }
        }

        public bool IsNoReportsWarningShown
        {
            get { return _isNoReportsWarningShown; }
            set { this.SetValue(ref _isNoReportsWarningShown, value); }
        }

        private string _previousRunText;

        public string PreviousRunText
        {
            get { return _previousRunText; }
            set { this.SetValue(ref _previousRunText, value); }
        }

        #endregion Binding properties

        #region Interface implementation

        /// <summary>
        /// from is today and to is the older bound; All gives DateTime.MinValue so every report
        /// qualifies. A positive enum value counts years back and a negative one months back: a
        /// value of 2 gives today minus two years, a value of -6 today minus six months.
        /// </summary>
        public (DateTime from, DateTime to) GetDateRange()
        {
            var from = GetToday();
            var to = DateTime.MinValue;
            if (SelectedDateRange != ImportRange.All)
            {
                to = SelectedDateRange > 0
                    ? GetToday().AddYears((int)SelectedDateRange * -1)
                    : GetToday().AddMonths((int)SelectedDateRange);
            }

            return (from, to);
        }

        #endregion Interface implementation

        #region Commands

        private void Init()
        {
            try
            {
                _log?.Info("PA Reports location: " + _paInfo.FilesPath + ".");
                // Counts every report regardless of range; any exception is logged and swallowed
                // so the page still opens.
                var total = _paInfo.EnumeratePAReportsFiles().Count();
                _log?.Info($"{total} PA history reports available for import.");
            }
            catch (Exception ex)
            {
                _log?.Error("Init fail", ex);
            }
        }

        private void PreviousRunHandle()
        {
            var importStatus = EnumHelper.ToEnum<PAImportStatus>(
                _optionsProvider.GetOptionValue(OptionKey.PAHistoryImportStatus, EnumHelper.ToInt32(PAImportStatus.None)));

            // None and Finished need nothing, Canceled shows a notice and restores the stored
            // range, InProgress is decided by heartbeat age, and any other value throws.
            switch (importStatus)
            {
                case PAImportStatus.Canceled:
                    PreviousRunText = Resources.PreviousCanceledMessage;
                    ApplyPreviousDateRange();
                    break;
                case PAImportStatus.InProgress:
                    {
                        var serverTime = _connection.GetServerTime();
                        var last5MinutesString = _optionsProvider.GetOptionValue(
                            OptionKey.PALastRunning5Minutes, string.Empty);

                        // A missing heartbeat becomes DateTime.MinValue, which always counts as
                        // stale.
                        var last5Minutes = !string.IsNullOrWhiteSpace(last5MinutesString)
                            ? DateTime.Parse(last5MinutesString)
                            : default(DateTime);
                        var diff = serverTime - last5Minutes;

                        // Unexpected utility exit
                        if (diff.TotalMinutes > 6)
                        {
                            // A heartbeat older than 6 minutes, though refreshed every 5, means
                            // the earlier run died: last beat 10:00 and server time 10:10 gives 10
                            // minutes, so it is reported as failed and its range restored.
                            _log?.Info("Import PA History utility started after unexpected issue.");
                            PreviousRunText = Resources.PreviousFailedMessage;
                            ApplyPreviousDateRange();
                        }
                        else
                        {
                            // A fresh heartbeat means another run is active, so this instance
                            // exits with Ok.
                            _environmentService.Exit(
                                EnumHelper.ToInt32(ImportResult.Ok)
                            );
                        }

                        break;
                    }
                case PAImportStatus.None:
                case PAImportStatus.Finished:
                    return;
                default:
                    throw new InvalidOperationException("status is out of range.");
            }
        }

        private void ApplyPreviousDateRange()
        {
            // Reads the range saved when the earlier import started, defaulting to All; assigning
            // through the property refreshes the no-reports flag.
            var dateRange = _optionsProvider.GetOptionValue(
                OptionKey.PAImportOption, EnumHelper.ToInt32(ImportRange.All));

            SelectedDateRange = EnumHelper.ToEnum<ImportRange>(dateRange);
        }

        private void Postpone()
        {
            // Today's date is written as a short date string in the current culture's format.
            _registryOptionsProvider.SetOptionValue(OptionKey.PAImportPostponeDate,
                GetToday().ToShortDateString());

            _log.Info("PA History import utility is closed using Import Later option by " + _passwordCheckService.GetLoggedUserId() + " user.");
            _environmentService.Exit(EnumHelper.ToInt32(ImportResult.Postpone));
        }

        #endregion Commands
    }
}
