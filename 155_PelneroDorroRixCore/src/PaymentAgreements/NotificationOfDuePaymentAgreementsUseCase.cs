/*
 * Decides whether to show the due payment agreements notification, and counts the due agreements
 * off the calling thread. Execute checks activation, two feature flags, the default display
 * setting and the today flag in that order. It starts a BackgroundWorker only when all of them
 * pass. The worker loads the agreements, counts those with credit cards and amounts due, and then
 * sleeps for InitializeWaitTime. The completion handler stores the count and asks the presenter to
 * show it when the count is above zero. IsBackgroundThreadComplete becomes true at the end of
 * either completion path.
 */
using Pelnero.Common.DataAccess;
using Pelnero.Common.Services;
using Pelnero.DorroRix.Core.PaymentAgreements;
using Brivino.Core;
using Brivino.Pos.Core.FeatureFlipper;
using Brivino.Pos.Core.Settings;
using System.ComponentModel;

namespace Pelnero.DorroRix.Core.PaymentAgreements {
    public class NotificationOfDuePaymentAgreementsUseCase {
        private readonly IPosFeatureFlipperService featureFlipperService;
        private readonly IOptionsDao optionsDao;
        private readonly IPaymentAgreementsDao paymentAgreementsDao;
        private readonly IShowPaymentAgreementNotificationDao notificationDao;
        private readonly INotificationOfDuePaymentAgreementsPresenter notificationOfDuePaymentAgreementsPresenter;
        private readonly IPaymentAgreementDefaultSettingDao paymentAgreementDefaultSettingDao;

        public bool IsBackgroundThreadComplete { get; private set; }
        public int ResultCount { get; set; }
        /// <summary>
        /// Delay in milliseconds, 2000 by default. The worker sleeps this long after counting, so
        /// the notification appears at least this long after Execute.
        /// </summary>
        public int InitializeWaitTime { get; set; } = 2000;
        public NotificationOfDuePaymentAgreementsUseCase(IPosFeatureFlipperService featureFlipperService, IOptionsDao optionsDao, IPaymentAgreementsDao paymentAgreementsDao, IShowPaymentAgreementNotificationDao notificationDao, INotificationOfDuePaymentAgreementsPresenter notificationOfDuePaymentAgreementsPresenter, IPaymentAgreementDefaultSettingDao paymentAgreementDefaultSettingDao) {
            this.featureFlipperService = featureFlipperService;
            this.optionsDao = optionsDao;
            this.paymentAgreementsDao = paymentAgreementsDao;

            this.notificationOfDuePaymentAgreementsPresenter = notificationOfDuePaymentAgreementsPresenter;
            this.notificationDao = notificationDao;
            this.paymentAgreementDefaultSettingDao = paymentAgreementDefaultSettingDao;
        }

        public void Execute() {
            // The && chain stops at the first false condition. The default setting is loaded only
            // when DorroRix is activated and the DorroRix feature is available.
            if (optionsDao.IsDorroRixActivated &&
                featureFlipperService.IsDorroRixFeatureAvailable() &&
                paymentAgreementDefaultSettingDao.Get().DisplayPaymentAgreementsDueNotifications &&
                featureFlipperService.IsDorroRixPaymentAgreementFeatureAvailable() &&
                notificationDao.ShowNotificationToday) {
                RunNotificationInBackground();
            }
        }

        public virtual void RunNotificationInBackground() {
            var notificationThread = new BackgroundWorker();
            notificationThread.DoWork += BackgroundWorker_DoWork;
            notificationThread.RunWorkerCompleted += BackgroundWorker_RunWorkerCompleted;
            // Returns at once. RunWorkerCompleted is raised through the synchronization context
            // captured here, so a start from the UI thread brings the presenter call back onto
            // that thread.
            notificationThread.RunWorkerAsync();
        }

        private void BackgroundWorker_DoWork(object sender, DoWorkEventArgs e) {
            var dueToProcessList = PaymentAgreementsService.GetAgreementsWithCreditCardsAndAmountsDue(paymentAgreementsDao.Load());
            // The count is stored before the sleep, so it is ready but is only delivered once the
            // wait ends.
            e.Result = dueToProcessList.Count;
            WaitToGiveInitializeItemsTimeToLoadBeforeWeShowNotification();
        }

        private void BackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            // When DoWork threw, reading e.Result would rethrow. This path therefore shows nothing
            // and only flags completion.
            if (e.Error != null) {
                IsBackgroundThreadComplete = true;
                return;
            }
            ResultCount = (int)e.Result;
            // A count of 0 is kept in ResultCount, but no notification is shown.
            if (ResultCount > 0) {
                this.notificationOfDuePaymentAgreementsPresenter.Show(ResultCount);
            }
            IsBackgroundThreadComplete = true;
        }

        private void WaitToGiveInitializeItemsTimeToLoadBeforeWeShowNotification() {
            System.Threading.Thread.Sleep(InitializeWaitTime);
        }
    }
}
