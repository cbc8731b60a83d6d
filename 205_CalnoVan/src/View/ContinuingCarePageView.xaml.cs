/*
 * Stores a caption in Tag and sorts the care grid's default collection view by Type in ascending
 * order.
 */
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Data;

namespace CalnoVan.View
{
    /// <summary>
    /// Interaction logic for ContinuingCarePageView.xaml
    /// </summary>
    public partial class ContinuingCarePageView : UserControl
    {
        public ContinuingCarePageView()
        {
            InitializeComponent();
            this.Tag = "Continuing Care Setup";
            // The default view is shared by every binding to the same collection, so the sort
            // applies there too. ItemsSource must already be set by InitializeComponent.
            ICollectionView view = CollectionViewSource.GetDefaultView(this.CareDataGrid.ItemsSource);
            view.SortDescriptions.Clear();
            view.SortDescriptions.Add(new SortDescription("Type", ListSortDirection.Ascending));
            view.Refresh();
        }
    }
}
