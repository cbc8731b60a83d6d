/*
 * Names the Continuing Care setup page and sorts its care grid by Name in ascending order once the
 * XAML is built.
 */
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Data;

namespace CalnoVan.View
{
    /// <summary>
    /// Interaction logic for ContinuingCareSetupPageView.xaml
    /// </summary>
    public partial class ContinuingCareSetupPageView : UserControl
    {
        public ContinuingCareSetupPageView()
        {
            InitializeComponent();

            Tag = "Continuing Care Views Setup";

            //Setting default sorting
            var defaultViewCareData = CollectionViewSource.GetDefaultView(CareDataGrid.ItemsSource);
            // Depends on InitializeComponent having set `CareDataGrid.ItemsSource`. The default
            // view is the one the grid displays, so sorting it sorts the grid. Existing sorts are
            // cleared first, so Name is the only sort key.
            defaultViewCareData.SortDescriptions.Clear();
            defaultViewCareData.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));
            defaultViewCareData.Refresh();
        }
    }
}
