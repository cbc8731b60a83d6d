using System.Collections.Generic;
using System.Drawing;

namespace Pelnero.BillingStatements.Education
{
    /// <summary>
    /// Base model for Notification use cases.
    /// </summary>
    public class NotificationModel
    {

        /// <summary>
        /// List of images that are shown for each page.
        /// </summary>
        public List<Image> Pages { get; set; }

        /// <summary>
        /// List of images that are shown for the pagination.
        /// </summary>
        public List<Image> PageIndicators { get; set; }

        /// <summary>
        /// Whether to show the Notification again.
        /// </summary>
        public bool ShowNotification { get; set; } = true;

        /// <summary>
        /// Override to show CheckBox.
        /// </summary>
        public bool ShowCheckBoxOverride { get; set; }
    }
}
