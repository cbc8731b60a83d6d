using System.Collections.Generic;
using System.Windows;
using BRIVINO.ePrescribe.Data.Common;

namespace BRIVINO.ePrescribe.UI.Common
{
    /// <summary>
    /// The site picker that the site presenter opens.
    /// </summary>
    public interface ISelectLocationView
    {
        SiteListItem SelectedSiteListItem
        {
            get;
        }

        /// <summary>
        /// Replaces the rows the location grid shows.
        /// </summary>
        void SetDataGridSource(List<SiteListItem> Sites);

        /// <summary>
        /// Modal; the nullable result follows WPF Window.ShowDialog, where null means no result was
        /// set.
        /// </summary>
        bool? ShowDialog(Window parentWindow);
    }
}
