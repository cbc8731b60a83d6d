/*
 * Shows pending and installed updates in two list boxes that share one UpdatesListViewModel.
 * Picking an item in either list makes it the model's SelectedItem and clears the selection in the
 * other list, so at most one item is selected across both.
 */
using System.Windows;
using System.Windows.Controls;

namespace UpdateManager.Shell.View
{
    /// <summary>
    /// Interaction logic for UpdatesListView.xaml
    /// </summary>
    public partial class UpdatesListView : UserControl
    {
        private ViewModel.UpdatesListViewModel model;

        public UpdatesListView()
        {
            InitializeComponent();
            model = DataContext as ViewModel.UpdatesListViewModel;
            // If there's no viewmodel we need to set the constructor one.            
            if (model == null)
            {
                // Keeps the field and DataContext on the same instance, so the selection handlers
                // update the model the XAML is bound to.
                DataContext = model = new ViewModel.UpdatesListViewModel();
            }
        }

        /// <summary>
        /// Opens the clicked button's context menu directly below it; a button without a menu is
        /// ignored.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Button mnu = sender as Button;

            ContextMenu m = mnu?.ContextMenu;

            if (m != null)
            {
                m.PlacementTarget = mnu;
                m.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
                m.IsOpen = true;
            }
        }

        private void ListBox_Selected(object sender, RoutedEventArgs e)
        {
            if (lsb_pending.SelectedItem != null && model != null)
            {
                // The cast yields null if the item is not an UpdateItem, which clears the model's
                // selection.
                model.SelectedItem =
                    lsb_pending.SelectedItem as Rallato.Updater.Core.Proxy.UpdateItem;
                lsb_installed.UnselectAll();
            }
        }

        private void lsb_installed_Selected(object sender, RoutedEventArgs e)
        {
            if (lsb_installed.SelectedItem != null && model != null)
            {

                model.SelectedItem =
                    lsb_installed.SelectedItem as Rallato.Updater.Core.Proxy.UpdateItem;

                lsb_pending.UnselectAll();
            }
        }
    }
}
