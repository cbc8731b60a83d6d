/*
 * Reads the auto-update minor and major enabled flags at most once per calendar day and logs them,
 * using a stored check date as the gate. Execute runs one check at once, then starts a repeating
 * timer whose interval comes from the options store, or one day if unset. Each tick runs the same
 * check on a thread-pool task. A check compares the stored yyyyMMdd date with today. If the date
 * is missing or a day or more old, it reads the flags through a lazily created DB helper and then
 * writes today's date.
 */
using System;
using System.Globalization;
using System.ServiceModel;
using Brivino.Logging;
using Rallato.PORep.Misc;
using System.Timers;
using Rallato.Updater;
using Rallato.Updater.Interfaces;
using System.Threading.Tasks;
using Rallato.Common;

namespace NetPromoterScore
{
    public class AutoUpdateStatusUseCase
    {
        private readonly ILog _log = Logging.MakeLogger(typeof(AutoUpdateStatusUseCase));

        /// <summary>
        /// Flags from the last successful read; this class only logs them.
        /// </summary>
        private bool _isAutoDownloadMinorEnabled;
        private bool _isAutoDownloadMajorEnabled;
        /// <summary>
        /// Created on first use by ResolveDbAccessHelper and reused by every later check, including
        /// timer ticks.
        /// </summary>
        private IDbAccessHelper DbAccessHelper;

        private Timer _serviceOncePerDayTimer;

        /// <summary>
        /// One day in milliseconds: 24 × 60 × 60 × 1000 = 86400000.
        /// </summary>
        private const double ServiceOncePerDayTimerInterval = 86400000;
        /// <summary>
        /// Eight digits (year, month, day) with no separators; both the writer and the parser of
        /// the stored check date use it.
        /// </summary>
        private const string DateFormat = "yyyyMMdd";

        public void Execute()
        {
            InitializeAutoUpdateStatus();
        }

        private void InitializeAutoUpdateStatus()
        {
            // Runs one check straight away, so a first run does not wait a full timer interval.
            SendAutoUpdateStatusToTracker();

            // The System.Timers.Timer constructor throws if the configured interval is zero,
            // negative or above Int32.MaxValue.
            _serviceOncePerDayTimer = new Timer(GetAutoUpdateStatusTimerInterval());
            _serviceOncePerDayTimer.Elapsed += ServiceOncePerDayTimer_Elapsed;
            // AutoReset is left at its default of true, so Elapsed fires again after each interval
            // until the timer is stopped.
            _serviceOncePerDayTimer.Start();
        }

        private void ServiceOncePerDayTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // The handler queues the check and returns at once, so ticks are not held up by the
            // database call.
            Task.Run(() => SendAutoUpdateStatusToTracker());
        }

        private void SendAutoUpdateStatusToTracker()
        {
            if (!CheckAutoUpdateStatusCheckDate())
            {
                return;
            }

            GetAutoUpdateMajorMinorStatus();
            // The date is written even when GetAutoUpdateMajorMinorStatus returned false, so a
            // failed read is not retried until the next day's check.
            WriteAutoUpdateStatusCheckDate();
        }

        private void WriteAutoUpdateStatusCheckDate()
        {
            const string optionKey = "StatusDateTime";
            // Uses local time, matching the local DateTime.Today used in
            // CheckAutoUpdateStatusCheckDate.
            var optionValue = DateTime.Now.ToString(DateFormat);
            SetOptionsValue(OptionSection.AutoUpdateStatus.ToString(), optionKey, optionValue);
        }

        private bool CheckAutoUpdateStatusCheckDate()
        {
            var latestCheckDate = GetAutoUpdateStatusCheckDate();
            // Stored dates parse to midnight. A date stored yesterday gives Days = 1 and proceeds.
            // A date stored today gives 0 and skips. A future date gives a negative value and also
            // skips.
            var daysSinceLastCheck = DateTime.Today - latestCheckDate;

            // MinValue means the stored date was missing or could not be parsed, so a check always
            // runs in that case.
            if (latestCheckDate == DateTime.MinValue || daysSinceLastCheck.Days >= 1)
            {
                _log.Info("Has been at least 1 day. Send auto update status to tracker");
                return true;
            }

            _log.Info("Has not been at least 1 day. No auto update status to tracker");

            return false;
        }

        /// <summary>
        /// Virtual so a subclass can replace the options store; the read and write helpers here
        /// both go through these two methods.
        /// </summary>
        protected virtual string GetOptionsValue(string optionSection, string optionKey, string defaultValue)
        {
            return OptionsRecord.GetOptionsValue(optionSection, optionKey, defaultValue);
        }

        protected virtual bool SetOptionsValue(string optionSection, string optionKey, string value)
        {
            return OptionsRecord.SetOptionsValue(optionSection, optionKey, value);
        }

        private double GetAutoUpdateStatusTimerInterval()
        {
            const string optionKey = "StatusTimerInterval";
            var optionValue = GetOptionsValue(OptionSection.AutoUpdateStatus.ToString(), optionKey, string.Empty);
            // An empty default marks the option as unset, which falls back to one day.
            if (string.IsNullOrEmpty(optionValue))
            {
                return ServiceOncePerDayTimerInterval;
            }

            // double.Parse uses the current culture and throws on non-numeric text; that exception
            // is not caught, so it leaves Execute.
            return double.Parse(optionValue);
        }

        public DateTime GetAutoUpdateStatusCheckDate()
        {
            const string optionKey = "StatusDateTime";
            var optionValue = GetOptionsValue(OptionSection.AutoUpdateStatus.ToString(), optionKey, string.Empty);

            // The parse must match the format exactly with invariant culture; any other text is
            // treated as no date.
            if (!DateTime.TryParseExact(optionValue, DateFormat, DateTimeFormatInfo.InvariantInfo,
                DateTimeStyles.None, out DateTime result))
            {
                return DateTime.MinValue;
            }

            return result;
        }

        /// <summary>
        /// Returns true only when a helper is available and both flag reads succeed. Any exception
        /// is logged as a warning and the method returns false.
        /// </summary>
        private bool GetAutoUpdateMajorMinorStatus()
        {
            bool result = false;
            _log.Info("GetAutoUpdateMajorMinorStatus: entered");

            try
            {
                IDbAccessHelper dbAccessHelper = ResolveDbAccessHelper();
                if (dbAccessHelper != null)
                {
                    _isAutoDownloadMinorEnabled = dbAccessHelper.IsMinorUpdatesEnabled();
                    _isAutoDownloadMajorEnabled = dbAccessHelper.IsMajorUpdatesEnabled();

                    _log.Info($"GetAutoUpdateMajorMinorStatus: _isAutoDownloadMinorEnabled: {_isAutoDownloadMinorEnabled}");
                    _log.Info($"GetAutoUpdateMajorMinorStatus: _isAutoDownloadMajorEnabled: {_isAutoDownloadMajorEnabled}");
                    result = true;
                }
            }
            catch (FaultException<Rallato.Updater.UpdaterServiceClient.UpdaterServiceFault> ex)
            {
                _log.Warn($"Updater Service Client Error: {ex.Detail.UpdaterServiceError}", ex);
            }
            catch (Exception e)
            {
                _log.Warn($"Failed to get AutoUpdate settings, skipping...", e);
            }

            _log.Info("GetAutoUpdateMajorMinorStatus: exit");
            return result;
        }

        private IDbAccessHelper ResolveDbAccessHelper()
        {
            // Lazily creates the helper on the first check only.
            if (DbAccessHelper == null)
            {
                DbAccessHelper = new DbAccessHelper();
            }
            return DbAccessHelper;
        }
    }
}
