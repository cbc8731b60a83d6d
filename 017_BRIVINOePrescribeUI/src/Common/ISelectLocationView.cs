using System.Collections.Generic;
using System.Windows;
using BRIVINO.ePrescribe.Data.Common;

namespace BRIVINO.ePrescribe.UI.Common
{
    /// <summary>
    /// Declared without an access modifier, so this interface is internal and usable only inside
    /// this assembly.
    /// </summary>
    interface ISelectLocationView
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
