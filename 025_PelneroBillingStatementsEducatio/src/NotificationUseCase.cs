using Pelnero.BillingStatements.Education.Properties;
using Brivino.Logging;
using Brivino.Pos.Core.Settings;
using System.Collections.Generic;
using System.Drawing;

namespace Pelnero.BillingStatements.Education
{
    /// <summary>
    /// Base use case for displaying a Notification process.
    /// </summary>
    public class NotificationUseCase : INotificationUseCase
    {
        private readonly ILog log = Logging.MakeLogger(typeof(NotificationUseCase));
        private readonly INotificationDao notificationDao;
        private readonly INotificationView notificationView;
        private readonly IOptionsDao optionsDao;

        /// <summary>
        /// Constructor that receives dependencies.
        /// </summary>
        public NotificationUseCase(INotificationDao notificationDao, INotificationView notificationView, IOptionsDao optionsDao)
        {
            this.notificationDao = notificationDao;
            this.notificationView = notificationView;
            this.optionsDao = optionsDao;
        }

        /// <summary>
        /// Starts the Notification process.
        /// </summary>
        public void Execute()
        {
            Execute(false);
        }

        /// <summary>
        /// Starts the Notification process, but with the option to include the checkbox.
        /// </summary>
        /// <param name="hideCheckbox">Whether to hide the possibility of not showing Notification upon closing.</param>
        public void Execute(bool hideCheckbox)
        {
            List<Image> pages = notificationDao.LoadPages();
            List<Image> pageIndicators = notificationDao.LoadPageIndicators();
            if (ArePagesAndIndicatorsPresent(pages, pageIndicators))
            {
                // A true hideCheckbox skips the stored setting, so the dialog opens even after the
                // user chose not to see it again.
                if (hideCheckbox || ShowNotificationDialog())
                {
                    LaunchNotificationDialog(pages, pageIndicators, hideCheckbox);
                }
            }
            else
            {
                // Only empty lists are caught here; a missing resource that comes back as null
                // still counts as present.
                log.Error("Missing Pages or Indicators");
            }
        }

        /// <summary>
        /// Sets the DoNotShow setting to true.
        /// </summary>
        public void HideWalkthrough()
        {
            // Stores false, the opposite of the default true that GetShowNotification returns when
            // nothing has been saved.
            notificationDao.SetShowNotification(false);
        }

        // Get everything configured and go.
        private void LaunchNotificationDialog(List<Image> pages, List<Image> pageIndicators, bool hideCheckbox)
        {
            NotificationModel model = new NotificationModel()
            {
                Pages = pages,
                PageIndicators = pageIndicators,
                ShowCheckBoxOverride = !hideCheckbox
            };
            NotificationViewModel viewModel = CreateViewModel(model);
            notificationView.View(viewModel);
        }

        // Whether to show the Notification dialog.
        private bool ShowNotificationDialog()
        {
            return notificationDao.GetShowNotification();
        }

        // Both the Pages and Indicator Lists must have at least one image, else, do not show a dialog.
        private static bool ArePagesAndIndicatorsPresent(List<Image> pages, List<Image> pageIndicators)
        {
            // Only checks that each list is non-empty; it does not compare the two counts.
            return pages.Count > 0 && pageIndicators.Count > 0;
        }

        // Prepares the ViewModel. There is no complex logic here to pull off to a static class.
        private NotificationViewModel CreateViewModel(NotificationModel model)
        {
            return new NotificationViewModel(notificationView, model);
        }
    }
}
