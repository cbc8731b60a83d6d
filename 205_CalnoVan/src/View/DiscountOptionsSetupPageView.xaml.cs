/*
 * Stores a caption in Tag and sorts the grid's default collection view by Description in ascending
 * order.
 */
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Data;

namespace CalnoVan.View
{
    /// <summary>
    /// Interaction logic for DiscountOptionsSetupPageView.xaml
    /// </summary>
    public partial class DiscountOptionsSetupPageView : UserControl
    {
        public DiscountOptionsSetupPageView()
        {
            InitializeComponent();           
            this.Tag = "Tax/Discount Options Setup";

            // Sorting the default view affects every binding to the same collection. ItemsSource
            // must be set by InitializeComponent before this runs.
            ICollectionView view = CollectionViewSource.GetDefaultView(this.DataGridControl.ItemsSource);
            view.SortDescriptions.Clear();
            view.SortDescriptions.Add(new SortDescription("Description", ListSortDirection.Ascending));
            view.Refresh();
        }
    }
}
