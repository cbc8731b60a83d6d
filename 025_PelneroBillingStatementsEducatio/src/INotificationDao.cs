using System.Collections.Generic;
using System.Drawing;

namespace Pelnero.BillingStatements.Education
{
    /// <summary>
    /// Interface for NotificationDao.
    /// </summary>
    public interface INotificationDao
    {
        /// <summary>
        /// Whether to show the Notification dialog from user settings.
        /// </summary>
        /// <returns>Whether to show the Notification dialog.</returns>
        bool GetShowNotification();

        /// <summary>
        /// Sets whether the Notification dialog is hidden from being shown by the user.
        /// </summary>
        /// <param name="show"></param>
        void SetShowNotification(bool show);

        /// <summary>
        /// Loads the pages to be displayed.
        /// </summary>
        /// <returns>List of images.</returns>
        List<Image> LoadPages();

        /// <summary>
        /// Loads the page indicators to be displayed.
        /// </summary>
        /// <returns>List of images.</returns>
        List<Image> LoadPageIndicators();
    }
}
