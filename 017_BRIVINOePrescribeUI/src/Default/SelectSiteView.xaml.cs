/*
 * A modal site picker behind ISelectLocationView that fills its grid from a List<SiteListItem> and
 * exposes the chosen row. Unlike the other pickers, it decides the Select button state itself on
 * every selection change. Only an enabled site whose grouping is Individual can be selected. The
 * dialog result distinguishes Select from Cancel.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;

using BRIVINO.ePrescribe.Data.Common;
using BRIVINO.ePrescribe.UI.Common;

namespace BRIVINO.ePrescribe.UI.Default
{
    public partial class SelectSiteView : Window, ISelectLocationView
    {
        public SelectSiteView()
        {
            InitializeComponent();
            siteDataGrid.SelectionChanged += siteDataGrid_SelectionChanged; 
        }

        #region ISelectLocationView Members

        public Nullable<bool> ShowDialog(Window parentWindow)
        {
            Owner = parentWindow;
            return base.ShowDialog();
        }

        public SiteListItem SelectedSiteListItem
        {
            get
            {
                SiteListItem site = null;
                try
                {
                    // A non-SiteListItem value makes the cast throw, and the empty catch returns
                    // null, as it does for no selection.
                    site = (SiteListItem)siteDataGrid.SelectedValue;
                }
                catch
                {
                }
                return site;
            }
        }

        public void SetDataGridSource(List<SiteListItem> Sites)
        {
            // A List<T> does not report added or removed items to the grid. Changes made to the
            // list after this call need a new call before they show.
            siteDataGrid.ItemsSource = Sites;
        }
        #endregion ISelectLocationView Members

        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

        private void selectButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
            this.Close();
        }

        private void siteDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Any exception from the cast or the checks is swallowed, leaving the button in
            // whatever state it already had.
            try
            {
                SiteListItem site = (SiteListItem)siteDataGrid.SelectedValue;
                // For example, an enabled Individual site enables Select, and an enabled Child or
                // StandAlone site disables it. A null or disabled site also disables it.
                if ((site != null) && site.Enabled == true)
                {
                    if (site.Grouping == SiteGrouping.Individual)
                    {
                        selectButton.IsEnabled = true;
                    }
                    else
                    {
                        selectButton.IsEnabled = false;
                    }
                }
                else
                {
                    selectButton.IsEnabled = false;
                }
            }
            catch { }
        }
    }
}
