/*
 * Decides whether to offer the NPS survey to the current user and, if so, shows it after a delay.
 * Execute reads the practice id, version and user id from the DAO into fields and stops unless the
 * practice, version, feature flag and password checks all pass. It then clamps the configured
 * delay and starts a BackgroundWorker that sleeps for it, unless the user id is empty or the user
 * was prompted within 365 days. The completion handler rechecks internet access and the prompt
 * date, records the prompt date, passes a request to the presenter, and marks the work complete.
 * The worker reads the fields that Execute set, so they must be filled before it starts.
 */
using System;
using System.ComponentModel;
using System.Threading;
using Pelnero.Common.DataAccess;
using Pelnero.Common.Entities;
using FeatureFlipper.Controllers;
using Brivino.Logging;
using NetPromoterScore.Interfaces;

namespace NetPromoterScore
{
    public class NetPromoterScoreUseCase
    {
        /// <summary>
        /// Key looked up in the database-backed feature flag controller; it is static and not
        /// readonly, so it can be reassigned.
        /// </summary>
        public static string NPS_FEATUREFLIPPER_KEY = "NetPromoterScoreFeature";
        private readonly ILog _log = Logging.MakeLogger(typeof(NetPromoterScoreUseCase));
        private readonly IPasswordCheckService _passwordSystemService;
        private readonly IInternetConnectionService _internetConnectionService;
        private readonly INetPromoterScorePresenter _presenter;
        private readonly INetPromoterScoreDao _netPromoterScoreDao;

        /// <summary>
        /// Starts true, so an instance that never launched the worker reads as complete; it is
        /// cleared at launch and set back on both completion paths.
        /// </summary>
        protected bool IsBackgroundThreadComplete { get; private set; } = true;

        /// <summary>
        /// Delay in milliseconds for the worker, always passed through GetValidTimeToWait first.
        /// </summary>
        protected long TimeToWait { get; private set; }

        public readonly long WaitTimeMaximum = 300000; // 5 minutes in milliseconds
        /// <summary>
        /// Lower bound for GetValidTimeToWait, in milliseconds.
        /// </summary>
        public readonly long WaitTimeMinimum = 10;

        /// <summary>
        /// Filled by ShouldTryToShowNps on the calling thread and read later by the worker and the
        /// completion handler.
        /// </summary>
        private string _userId;
        private string _practiceId;
        private string _pelneroVersion;
        /// <summary>
        /// Set by the worker when no survey should appear; the completion handler then skips the
        /// display.
        /// </summary>
        private bool _doNotShowWindow;

        public NetPromoterScoreUseCase(
            IPasswordCheckService passwordSystemService,
            IInternetConnectionService internetConnectionService,
            INetPromoterScorePresenter presenter,
            INetPromoterScoreDao netPromoterScoreDao)
        {
            _passwordSystemService = passwordSystemService;
            _internetConnectionService = internetConnectionService;
            _presenter = presenter;
            _netPromoterScoreDao = netPromoterScoreDao;
        }

        public void Execute()
        {
            // When any check fails, the method returns before TimeToWait is set, so no worker
            // starts.
            if (!ShouldTryToShowNps())
            {
                return;
            }

            // Example: a configured 0 becomes 10 ms, and 600000 becomes 300000 ms.
            TimeToWait = GetValidTimeToWait(_netPromoterScoreDao.GetTimeToWaitInMilliseconds());
            RunNpsNotificationInBackground();
        }

        private bool ShouldTryToShowNps()
        {
            _log.Info("Checking whether to show NPS survey...");
            _practiceId = _netPromoterScoreDao.GetPracticeId();
            _pelneroVersion = _netPromoterScoreDao.GetPelneroVersion();
            _userId = _netPromoterScoreDao.GetUserId();
            // The && operators short-circuit in this order, so the feature flag and password
            // services are queried only when the practice id and version are non-empty; the user
            // id is checked later, on the worker.
            return HasValidPracticeId() && HasValidPelneroVersion() && IsFeatureFlipperEnabled() && PasswordsAreEnabled();
        }

        /// <summary>
        /// Virtual, so a derived class can replace how the delayed display is launched; the flag is
        /// cleared before the worker starts, so it reads as pending as soon as this returns.
        /// </summary>
        public virtual void RunNpsNotificationInBackground()
        {
            IsBackgroundThreadComplete = false;
            var bw = new BackgroundWorker();
            bw.DoWork += BackgroundWorker_DoWork;
            bw.RunWorkerCompleted += BackgroundWorker_RunWorkerCompleted;
            // RunWorkerCompleted is raised through the synchronization context current at this
            // call, so when started from a UI thread the window is presented on that thread.
            bw.RunWorkerAsync();
        }

        private void BackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on a thread-pool thread and only sleeps or returns early; it never presents
            // anything itself.
            WaitToGiveInitializeItemsTimeToLoadBeforeWeShowNotification();
        }

        private void BackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (_doNotShowWindow)
            {
                // Marks the work complete even when nothing is shown, so pollers are not left
                // waiting.
                IsBackgroundThreadComplete = true;
                return;
            }
            _log.Info("NPS Timer completed.");
            DisplayNetPromoterScoreWindow();
            // Set only after the display attempt returns.
            IsBackgroundThreadComplete = true;
        }

        private void WaitToGiveInitializeItemsTimeToLoadBeforeWeShowNotification()
        {
            if (!HasUserIdAndNotPromptedToday())
            {
                // Exit thread, no NPS window to display
                return;
            }
            _log.Info($"NPS Timer started for {TimeToWait / 1000} seconds.");
            // The cast fits in an int because TimeToWait is clamped to at most 300000.
            Thread.Sleep((int)TimeToWait);
        }

        private bool HasUserIdAndNotPromptedToday()
        {
            // An empty user id short-circuits, so the DAO is never asked for the prompt date of an
            // empty id.
            if (string.IsNullOrEmpty(_userId) || UserHasBeenPrompted(_userId))
            {
                _doNotShowWindow = true;
                return false;
            }

            return true;
        }

        private void DisplayNetPromoterScoreWindow()
        {
            // The prompt date is checked again after the wait, so a date recorded during the sleep
            // suppresses the survey.
            if (!UserHasInternetConnection() || UserHasBeenPrompted(_userId))
            {
                return;
            }

            var request = CreateNetPromoterScoreRequest();
            // The date is recorded before presenting, so the user counts as prompted even if
            // Present throws.
            _netPromoterScoreDao.SetLastPromptDate(_userId);
            _presenter.Present(request);
        }

        private NetPromoterScoreRequest CreateNetPromoterScoreRequest()
        {
            return new NetPromoterScoreRequest
            {
                UserId = _userId,
                PracticeId = _practiceId,
                PelneroVersion = _pelneroVersion
            };
        }

        /// <summary>
        /// Counts the whole days from the stored date to today: a prompt 100 days ago gives 100,
        /// which is under 365, so this returns true; 365 or more days returns false.
        /// </summary>
        private bool UserHasBeenPrompted(string userId)
        {
            var lastShown = _netPromoterScoreDao.GetLastPromptDate(userId);
            var daysSinceLastShown = DateTime.Today - lastShown;

            if (daysSinceLastShown.Days < 365)
            {
                _log.Info($"NPS will not be shown. User has already been shown survey within the past year.");
                _log.Debug($"{daysSinceLastShown.Days} until NPS will be shown again");
                return true;
            }

            return false;
        }

        private bool UserHasInternetConnection()
        {
            if (_internetConnectionService.DoesUserHaveInternetConnection())
            {
                return true;
            }

            _log.Warn("NPS will not be shown. User does not have internet connection.");
            return false;
        }

        private bool PasswordsAreEnabled()
        {
            if (_passwordSystemService.Enabled())
            {
                return true;
            }

            _log.Info("NPS will not be shown. Passwords not enabled.");
            return false;
        }

        private bool IsFeatureFlipperEnabled()
        {
            // A new controller is obtained through Make on each check.
            if (FeatureFlipperController.Make().IsDatabaseFeatureEnabled(NPS_FEATUREFLIPPER_KEY))
            {
                return true;
            }

            _log.Info("NPS will not be shown. NPS Feature Flipper not enabled.");
            return false;
        }

        private bool HasValidPracticeId()
        {
            if (string.IsNullOrEmpty(_practiceId))
            {
                _log.Warn("NPS will not be shown. PracticeId could not be found.");
                return false;
            }

            return true;
        }

        private bool HasValidPelneroVersion()
        {
            if (string.IsNullOrEmpty(_pelneroVersion))
            {
                _log.Warn("NPS will not be shown. PracticeVersion could not be found");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Clamps the value to the range 10 to 300000: 5 becomes 10, 42000 stays unchanged, 900000
        /// becomes 300000, and a negative value becomes 10.
        /// </summary>
        public long GetValidTimeToWait(long timeToWaitLong)
        {
            if (timeToWaitLong < WaitTimeMinimum)
            {
                timeToWaitLong = WaitTimeMinimum;
            }
            else if (timeToWaitLong > WaitTimeMaximum)
            {
                timeToWaitLong = WaitTimeMaximum;
            }

            return timeToWaitLong;
        }
    }
}
