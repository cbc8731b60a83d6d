using System.Collections.Generic;
using System.Drawing;
using Pelnero.BillingStatements.Education.Properties;
using Rallato.Shared.Nondb;

namespace Pelnero.BillingStatements.Education
{
    /// <summary>
    /// Class that controls the data for the Notification feature.
    /// </summary>
    public class NotificationDao : INotificationDao
    {
        private const string ElectronicStatements_Notifications_Section = @"eStatements\Notifications";
        private const string Show_Notification = "Show";

        /// <summary>
        /// Whether to show the Notification dialog from user settings.
        /// </summary>
        /// <returns>Whether to show the Notification dialog.</returns>
        public bool GetShowNotification()
        {
            return ReadShowNotification();
        }

        /// <summary>
        /// Sets whether the Notification dialog is hidden from being shown by the user.
        /// </summary>
        /// <param name="show"></param>
        public void SetShowNotification(bool show)
        {
            WriteShowNotification(show);
        }

        // Writes the given value to the file in the place for electronic statements. 
        private void WriteShowNotification(bool show)
        {
            // Writes under the same section and key that ReadShowNotification reads; changing
            // either constant alone orphans the saved choice.
            RegFuncs.WriteAppSettings(ElectronicStatements_Notifications_Section, Show_Notification, show);
        }
        // Reads the stored value from the file in the place for electronic statements. 
        private bool ReadShowNotification()
        {
            // When no value has been stored yet the default is true, so a user who has never
            // chosen sees the dialog.
            return RegFuncs.GetAppSettingsBool(ElectronicStatements_Notifications_Section, Show_Notification, true);
        }

        /// <summary>
        /// Loads the pages to be displayed.
        /// </summary>
        /// <returns>List of images.</returns>
        public List<Image> LoadPages()
        {
            // Order matters: the view model shows Pages[i] together with PageIndicators[i], and
            // the count sets which page is last. Seven pages give indexes 0 to 6, with 6 as the
            // last page.
            return new List<Image>
            {
                (Image)Resources.ResourceManager.GetObject("Page1"),
                (Image)Resources.ResourceManager.GetObject("Page2"),
                (Image)Resources.ResourceManager.GetObject("Page3"),
                (Image)Resources.ResourceManager.GetObject("Page4"),
                (Image)Resources.ResourceManager.GetObject("Page5"),
                (Image)Resources.ResourceManager.GetObject("Page6"),
                (Image)Resources.ResourceManager.GetObject("Page7"),
            };
        }

        /// <summary>
        /// Loads the page indicators to be displayed.
        /// </summary>
        /// <returns>List of images.</returns>
        public List<Image> LoadPageIndicators()
        {
            // Must hold at least as many entries as LoadPages, in the same order, or the indicator
            // lookup at the last pages goes out of range.
            return new List<Image>
            {
                (Image)Resources.ResourceManager.GetObject("PageNotify1"),
                (Image)Resources.ResourceManager.GetObject("PageNotify2"),
                (Image)Resources.ResourceManager.GetObject("PageNotify3"),
                (Image)Resources.ResourceManager.GetObject("PageNotify4"),
                (Image)Resources.ResourceManager.GetObject("PageNotify5"),
                (Image)Resources.ResourceManager.GetObject("PageNotify6"),
                (Image)Resources.ResourceManager.GetObject("PageNotify7"),
            };
        }
    }
}
