/*
 * Drives the import once the user leaves the start page. On Import it checks the user's
 * permission, makes sure no other instance is running, claims the run with a shared GUID and a
 * heartbeat timestamp, then shows the progress page and converts the report files in parallel.
 * State is shared through the option store: the import status, heartbeat time, claiming GUID and
 * chosen range, which StartViewModel reads back on a later launch. Workers pause on a reset event
 * while the cancel dialog is open and post every log line and count change back through the
 * captured synchronization context.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using Pelnero.Common.DataAccess;
using Rallato.Common;
using Rallato.Common.eDexEntities;
using Rallato.Common.Helpers;
using Rallato.Common.Reports;
using Rallato.Common.Security;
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
    public class MainViewModel : BaseViewModel
    {
        private readonly ILog _log;
        private readonly IOptionsProviderService _optionsProvider;
        private readonly IDirectoryService _directoryService;
        private readonly IConnection _connection;
        private readonly IEnvironmentService _environmentService;
        private readonly PAReportsInfo _paInfo;
        /// <summary>
        /// Starts signalled so workers run freely; CancelImport resets it to hold each worker at
        /// WaitOne while the confirmation dialog is open, then sets it again whatever the answer.
        /// </summary>
        private readonly ManualResetEvent _cancelEvent;
        /// <summary>
        /// Cancelled only after the user confirms; Parallel.ForEach observes it through
        /// ParallelOptions and ends with OperationCanceledException, which ConvertAsync catches.
        /// </summary>
        private readonly CancellationTokenSource _cancellationTokenSource;

        private object _pageData;
        private readonly StartViewModel _startData;
        private readonly ProgressViewModel _progressData;
        private readonly IPAConverter _paConverter;
        private readonly IPasswordCheckService _passwordCheckService;

        /// <summary>
        /// Heartbeat timer created in SetThisMachineRun; it stays null if the import never started,
        /// hence the null-conditional Stop calls.
        /// </summary>
        private DispatcherTimer _timer;

        #region Internal

        // Can be mocked for unit tests
        // So can be treated as dependency
        public Func<DateTime> GetToday { get; set; } = () => DateTime.Today;

        #endregion Internal

        public MainViewModel(ILog log, [Named("RegOptionsProvider")] IOptionsProviderService registryOptionsProvider,
            IOptionsProviderService optionsProvider, IDirectoryService directoryService,
            IEnvironmentService environmentService, StartViewModel startData, ProgressViewModel progressData,
            IPAConverter paConverter, IPasswordCheckService passwordCheckService, IConnection connection)
        {
            _log = log;
            _optionsProvider = optionsProvider;
            _directoryService = directoryService;
            _environmentService = environmentService;
            _paConverter = paConverter;
            _passwordCheckService = passwordCheckService;

            // Built from the registry-backed provider, not from the general option store.
            _paInfo = new PAReportsInfo(registryOptionsProvider, _directoryService);
            _connection = connection;
            _cancelEvent = new ManualResetEvent(true);
            _cancellationTokenSource = new CancellationTokenSource();

            _startData = startData;
            _progressData = progressData;

            // Import can run only while the start page reports that the chosen range holds
            // reports.
            _startData.ImportCommand = new RelayCommand(StartImport, () => !_startData.IsNoReportsWarningShown);
            _startData.DoNotImportCommand = new RelayCommand(DoNotImport);

            _progressData.CancelCommand = new RelayCommand(CancelImport);
            _progressData.CloseCommand = new RelayCommand(Close);

            CurrentPage = _startData;

            _log?.Info("Import PA History utility started.");
            // Wait before each of the two GUID re-reads in ThisMachineCanStartConvert; with 500 ms
            // the claim is checked after about 0.5 s and again after 1 s.
            Delay = TimeSpan.FromMilliseconds(500);
        }

        #region Binding properties

        public object CurrentPage
        {
            get { return _pageData; }
            set { this.SetValue(ref _pageData, value); }
        }

        private bool _isCheckingRights;

        public bool IsCheckingRights
        {
            get { return _isCheckingRights; }
            set { this.SetValue(ref _isCheckingRights, value); }
        }

        public TimeSpan Delay { get; set; }

        #endregion Binding properties

        #region Commands

        private async void StartImport()
        {
            // A user without permission simply stays on the start page.
            if (!GetDoesUserHaveRights())
            {
                return;
            }

            // The instance check runs before and again after the GUID wait, because another
            // instance may have marked itself InProgress during that second; any failed check
            // closes the process.
            if (!CanThisInstanceProceed() || !await ThisMachineCanStartConvert() || !CanThisInstanceProceed())
            {
                Close();
                return;
            }

            // Range and heartbeat are stored before the progress page appears and ConvertAsync
            // marks the status InProgress.
            SetThisMachineRun();

            CurrentPage = _progressData;

            _log.Info("PA History import started by " + _passwordCheckService.GetLoggedUserId() + " user.");
            await ConvertAsync();
        }

        private bool GetDoesUserHaveRights()
        {
            // Brackets the synchronous rights call so the view can reflect that a check is under
            // way.
            IsCheckingRights = true;

            bool hasRights = _passwordCheckService.CheckRights(EPermission.PrintPAReports);

            IsCheckingRights = false;

            return hasRights;
        }

        /// <summary>
        /// Checks global server running status
        /// </summary>
        private bool CanThisInstanceProceed()
        {
            var serverTime = _connection.GetServerTime();
            var last5MinutesString = _optionsProvider.GetOptionValue(OptionKey.PALastRunning5Minutes, string.Empty);
            var importStatus = EnumHelper.ToEnum<PAImportStatus>(
                _optionsProvider.GetOptionValue(OptionKey.PAHistoryImportStatus, EnumHelper.ToInt32(PAImportStatus.None)));

            // An empty heartbeat becomes DateTime.MinValue, so the difference is huge and the run
            // is allowed.
            var @lock = !string.IsNullOrWhiteSpace(last5MinutesString)
                ? DateTime.Parse(last5MinutesString)
                : default(DateTime);
            var diff = serverTime - @lock;

            // The heartbeat is rewritten every 5 minutes, so a gap of at most 6 means the other
            // run is alive: last beat 10:00 and server time 10:04 gives 4 minutes and, with status
            // InProgress, blocks this instance. A stale beat or any other status lets it proceed.
            if (diff.TotalMinutes <= 6 && importStatus == PAImportStatus.InProgress)
            {
                _environmentService.ShowMessage(Resources.AlreadyRunning, MessageBoxButton.OK,
                    MessageBoxImage.Exclamation);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks local machine running status
        /// </summary>
        private async Task<bool> ThisMachineCanStartConvert()
        {
            // Last writer wins: each starting instance writes its own GUID, then re-reads it
            // twice; if another instance wrote after this one the value differs and this one backs
            // off, leaving the later writer to continue.
            var guid = Guid.NewGuid().ToString();
            _optionsProvider.SetOptionValue(OptionKey.PALastRunningGUID, guid);
            foreach (var i in Enumerable.Range(0, 2))
            {
                await Task.Delay(Delay);

                var optionValue = _optionsProvider.GetOptionValue(OptionKey.PALastRunningGUID, string.Empty);
                if (guid == optionValue)
                {
                    continue;
                }

                _environmentService.ShowMessage(Resources.AlreadyRunning, MessageBoxButton.OK,
                    MessageBoxImage.Exclamation);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sets global server running status.
        /// Will be kept till process finished.
        /// </summary>
        private void SetThisMachineRun()
        {
            // Stores the chosen range as an int so a later launch can restore it after a cancel or
            // crash through StartViewModel.ApplyPreviousDateRange.
            _optionsProvider.SetOptionValue(OptionKey.PAImportOption, EnumHelper.ToInt32(_startData.SelectedDateRange));

            _timer = new DispatcherTimer
            {
                Interval = TimeSpan.FromMinutes(5)
            };
            _timer.Tick += (o, e) => UpdateLast5Minutes();
            // Written once right away so the heartbeat is fresh from the start rather than after
            // the first 5-minute tick; DispatcherTimer ticks on the UI thread.
            UpdateLast5Minutes();
            _timer.Start();
        }

        private void UpdateLast5Minutes()
        {
            // Stored as UTC in the "u" sortable format; CanThisInstanceProceed and StartViewModel
            // read it back with DateTime.Parse.
            var serverTime = _connection.GetServerTime().ToUniversalTime();
            _optionsProvider.SetOptionValue(OptionKey.PALastRunning5Minutes, serverTime.ToString("u"));
        }

        private void CancelImport()
        {
            // Each worker now blocks at WaitOne before starting its next file until Set below
            // runs; files already converting carry on.
            _cancelEvent.Reset();

            var result = _environmentService.ShowMessage(Resources.CancelMessage, MessageBoxButton.YesNo,
                MessageBoxImage.Exclamation);
            if (result == MessageBoxResult.Yes)
            {
                // Canceled is recorded here, before the token fires, so the
                // OperationCanceledException branch in ConvertAsync only has to log.
                _optionsProvider.SetOptionValue(OptionKey.PAHistoryImportStatus,
                    EnumHelper.ToInt32(PAImportStatus.Canceled));

                _timer?.Stop();

                _progressData.IsFinished = true;
                _cancellationTokenSource.Cancel();
            }

            // Runs on either answer: after No the workers simply continue, after Yes they wake
            // into a cancelled loop and stop.
            _cancelEvent.Set();
        }

        #endregion Commands

        #region Implementation

        private async Task ConvertAsync()
        {
            try
            {
                // Marked InProgress before any work so other instances and later launches see a
                // running import, together with the heartbeat.
                _optionsProvider.SetOptionValue(OptionKey.PAHistoryImportStatus,
                    EnumHelper.ToInt32(PAImportStatus.InProgress));

                // GetDateRange returns today first and the older bound second, so from is the
                // newer date and to the older one.
                var timePeriod = _startData.GetDateRange();
                var from = timePeriod.Item1;
                var to = timePeriod.Item2;

                // PAReportsInfo takes the older bound first. Materialised once so the total count
                // and the parallel loop see the same list of
                // files.
                var rptFiles = _paInfo.EnumeratePAReportsFiles(to, from).ToList();

                // Captured on the UI thread, where the command runs, so workers can marshal UI
                // updates back; the plain SynchronizationContext fallback runs Send callbacks
                // inline on the calling thread.
                var syncContext = SynchronizationContext.Current ?? new SynchronizationContext();

                CultureInfo logCulture = BuildLogCulture();

                _log.Info("Time period: " + _startData.SelectedDateRange.GetDescription() + " (" +
                          to.ToString("d", logCulture) + " - " +
                          from.ToString("d", logCulture) + ") " + "selected for PA history reports import.");

                // Setting TotalCount turns off the indeterminate bar; resetting ImportedCount
                // afterwards lets an empty list count as finished at once (0 of 0).
                _progressData.TotalCount = rptFiles.Count;
                _log.Info($"{rptFiles.Count} PA history reports for selected time period available for import.");                
                _progressData.ImportedCount = 0;

                // Task.Run keeps the blocking loop off the UI thread, which must stay free to run
                // the Send callbacks and the heartbeat timer.
                await Task.Run(() =>
                {
                    // Leaves two processors free but never drops below one worker: 8 processors
                    // give 6, while 2 or 1 give 1.
                    var options = new ParallelOptions
                    {
                        CancellationToken = _cancellationTokenSource.Token,
                        MaxDegreeOfParallelism = Math.Max(_environmentService.GetProcessorCount() - 2, 1),
                    };

                    Parallel.ForEach(rptFiles, options, (file, loop) => Convert(file, loop, syncContext));
                });

                // Reached only when the loop ran to the end without cancellation or exception.
                _optionsProvider.SetOptionValue(OptionKey.PAHistoryImportStatus,
                    EnumHelper.ToInt32(PAImportStatus.Finished));

                _progressData.LogItems.Add(string.Empty);
                _progressData.LogItems.Add("PA history import completed.");

                _log.Info("PA History import completed.");

                _timer?.Stop();
            }
            catch (OperationCanceledException)
            {
                _log.Info("PA History import process canceled by " + _passwordCheckService.GetLoggedUserId() + " user.");
            }
            catch (Exception ex)
            {
                // After the await this runs back on the captured context, so the log collection
                // can be changed directly; recording Canceled makes a later launch show the
                // canceled notice and restore the stored range.
                _log.Error("Unknown error ", ex);

                _timer?.Stop();
                _optionsProvider.SetOptionValue(OptionKey.PAHistoryImportStatus,
                    EnumHelper.ToInt32(PAImportStatus.Canceled));

                _progressData.LogItems.Add(string.Empty);
                _progressData.LogItems.Add("PA history import failed: " + ex.Message);
                _progressData.IsFinished = true;
            }
        }

        private void Convert(string file, ParallelLoopState loop, SynchronizationContext syncContext)
        {
            // Blocks here while a cancel confirmation is pending.
            _cancelEvent.WaitOne();

            // Introduce cooldown period, when other converting tasks are waiting for finish to close disk queue, and disk starting to be cooldown.
            Task.Delay(TimeSpan.FromMilliseconds(100)).Wait();
            // True once the token is cancelled, so files not yet started are skipped.
            if (loop.ShouldExitCurrentIteration)
            {
                return;
            }

            // Stays null if the converter never calls back, leaving an empty title in the log
            // line.
            string title = null;
            string fileName = Path.GetFileName(file);
            if (_paConverter.Convert(file, (date, t) => { title = t; }))
            {
                // Send is synchronous, so the worker waits until the UI thread has added the line
                // to the bound collection.
                syncContext.Send(s =>
                {
                    _progressData.LogItems.Add($" + {title} ({fileName}) was imported.");
                }, null);
            }
            else
            {
                syncContext.Send(s =>
                {
                    _progressData.LogItems.Add($" - {title} ({fileName}) failed to import.");
                }, null);
            }

            // Incrementing on the UI thread serialises the read-modify-write across parallel
            // workers so no count is lost; the setter also decides IsFinished.
            syncContext.Send(s =>
            {
                _progressData.ImportedCount = _progressData.ImportedCount + 1;
            }, null);
        }

        private void Close()
        {
            _environmentService.Exit(EnumHelper.ToInt32(ImportResult.Ok));
        }

        private void DoNotImport()
        {
            // Another running instance closes this one before rights are checked; a refused rights
            // check keeps the start page open.
            if (!CanThisInstanceProceed())
            {
                Close();
                return;
            }

            if (!GetDoesUserHaveRights())
            {
                return;
            }

            _log?.Info("Import PA History utility is closed using Do Not Import option by " + _passwordCheckService.GetLoggedUserId() + " user.");
            _log?.Info("PA History reports import was not performed.");
            // Finished makes later launches skip the previous-run handling in StartViewModel.
            _optionsProvider.SetOptionValue(OptionKey.PAHistoryImportStatus,
                EnumHelper.ToInt32(PAImportStatus.Finished));
            _environmentService.Exit(EnumHelper.ToInt32(ImportResult.DoNotImport));
        }

        private CultureInfo BuildLogCulture()
        {
            // Builds the log culture from the regional culture name and short date pattern with
            // '/' separators, so the "d" format in ConvertAsync follows the regional setting.
            return new CultureInfo(RegionSpecificStringGetter.GetCultureName())
            {
                DateTimeFormat =
                {
                    ShortDatePattern = RegionSpecificStringGetter.GetSmallDateFormat(),
                    DateSeparator = "/"
                }
            };
        }

        #endregion Implementation
    }
}
