/*
 * Code-behind for the credit balance settings dialog. Assigning a settings view model as
 * DataContext initializes it. On Loaded the view focuses itself and looks up three
 * CollectionViewSource resources that the refresh handlers below rely on, so those handlers expect
 * Loaded to have run. The provider list combines an inactive toggle with a text search, and the
 * select-all toggle is recomputed after each refresh or selection change. On unload the parent
 * window's DialogResult goes back to the view model.
 */
using Rallato.Common.Helpers;
using ProviderCreditBalancesManager.Controls;
using ProviderCreditBalancesManager.Controls.Helpers;
using ProviderCreditBalancesManager.Helpers;
using ProviderCreditBalancesManager.MVVMCore;
using ProviderCreditBalancesManager.ViewModels;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;

namespace ProviderCreditBalancesManager.Views
{
    /// <summary>
    /// Interaction logic for SettingsView.xaml
    /// </summary>
    public partial class SettingsView : UserControl, ICloseable
    {
        // Constants
        public const string ProvidersViewSourceKey = "ProvidersViewSource";
        /// <summary>
        /// Resource keys looked up with FindResource in OnLoaded; the From and To billing type
        /// lists each have their own view source so they filter separately.
        /// </summary>
        public const string BillingTypesViewSourceFromKey = "BillingTypesViewSourceFrom";
        public const string BillingTypesViewSourceToKey = "BillingTypesViewSourceTo";

        public static RoutedCommand ShowInactiveCommand = new RoutedCommand("ShowInactive", typeof(SettingsView));

        // Fields
        private ProviderCreditBalancesSettingsViewModel _viewModel;
        private CollectionViewSource _providersViewSource;
        private CollectionViewSource _billingTypesViewSourceFrom;
        private CollectionViewSource _billingTypesViewSourceTo;
        /// <summary>
        /// Typed text shared by both billing type combo boxes; each text input handler overwrites
        /// it before refreshing its own view.
        /// </summary>
        private string _previewText;


        // Constructors
        public SettingsView()
        {
            InitializeComponent();

            // Keyboard.Focus only takes effect on a focusable element, so Focusable is set before
            // the Loaded handler tries to focus the view.
            this.Focusable = true;
            this.Loaded += (s, e) => Keyboard.Focus(this);
            this.Loaded += OnLoaded;
            this.DataContextChanged += OnDataContextChanged;
            this.Unloaded += OnUnloaded;
        }

        // Methods
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The view model is initialized every time the DataContext changes, not once per view.
            _viewModel = DataContext as ProviderCreditBalancesSettingsViewModel;
            _viewModel.Initialize();
        }
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            _providersViewSource = FindResource(ProvidersViewSourceKey) as CollectionViewSource;
            _billingTypesViewSourceFrom = FindResource(BillingTypesViewSourceFromKey) as CollectionViewSource;
            _billingTypesViewSourceTo = FindResource(BillingTypesViewSourceToKey) as CollectionViewSource;
        }
        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            var parentWindow = Window.GetWindow(this);
            // DialogResult is null unless Close(bool) set it, so the view model can tell a plain
            // close from an accept or cancel.
            _viewModel.OnInteractionFinished(parentWindow.DialogResult);
        }

        public void Close()
        {
            var parentWindow = Window.GetWindow(this);
            parentWindow.Close();
        }
        public void Close(bool dialogResult)
        {
            var parentWindow = Window.GetWindow(this);
            // WPF only allows DialogResult on a window shown with ShowDialog; the value set here
            // is what OnUnloaded later passes to the view model.
            parentWindow.DialogResult = dialogResult;
            parentWindow.Close();
        }

        private void OnGuarantorFromTextBoxLostFocus(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.TextBox textBox = sender as System.Windows.Controls.TextBox;
            // Blank text does nothing; otherwise the typed text goes to SelectGuarantorCommand as
            // the name for the From end of the range, and the To handler below does the same for
            // the To end.
            if (!string.IsNullOrWhiteSpace(textBox.Text))
            {
                _viewModel.SelectGuarantorCommand.Execute(new ProviderCreditBalancesSettingsViewModel.SelectGuarantorParam() { RangeOption = ProviderCreditBalancesSettingsViewModel.SelectGuarantorRangeOption.From, NameToSerach = textBox.Text });
            }
        }
        private void OnGuarantorToTextBoxLostFocus(object sender, RoutedEventArgs e)
        {
            var textBox = sender as System.Windows.Controls.TextBox;
            if (!string.IsNullOrWhiteSpace(textBox.Text))
            {
                _viewModel.SelectGuarantorCommand.Execute(new ProviderCreditBalancesSettingsViewModel.SelectGuarantorParam() { RangeOption = ProviderCreditBalancesSettingsViewModel.SelectGuarantorRangeOption.To, NameToSerach = textBox.Text });
            }
        }
        private void OnProvidersListFilter(object sender, FilterEventArgs e)
        {
            bool inActiveFilterMatch = true;
            // Only a checked toggle filters inactive providers out; unchecked or undetermined
            // keeps them.
            if (InactiveProvidersButton.IsChecked == true)
                inActiveFilterMatch = !((ProviderViewModel)e.Item).IsInactive;

            bool textFilterMatch = true;
            // A non-blank search accepts a provider when its Id, Title, Status or Name text
            // contains the search case-insensitively, e.g. "smi" matches a Name of "Smith".
            if (!string.IsNullOrWhiteSpace(FilterTextBox.Text))
            {
                ProviderViewModel pvm = e.Item as ProviderViewModel;
                textFilterMatch = 
                    pvm.Id.IndexOf(FilterTextBox.Text, System.StringComparison.OrdinalIgnoreCase) >= 0 ||
                    pvm.Title.IndexOf(FilterTextBox.Text, System.StringComparison.OrdinalIgnoreCase) >= 0 ||
                    pvm.Status.IndexOf(FilterTextBox.Text, System.StringComparison.OrdinalIgnoreCase) >= 0 ||
                    (pvm.Name.ToString().IndexOf(FilterTextBox.Text, System.StringComparison.OrdinalIgnoreCase) >= 0);
            }

            e.Accepted = (inActiveFilterMatch && textFilterMatch);
        }

        private void OnFindExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Re-running the filter changes the visible items, so the select-all toggle is
            // recomputed against the new item count.
            _providersViewSource.View.Refresh();
            SelectAllProvidersButton.IsChecked = IsAllprovidersSelected();
        }

        private void OnProvidersListSelectionChenged(object sender, SelectionChangedEventArgs e)
        {
            // Mark inactive provider items as unselected if the user does not want inactive providers to be included in the list
            foreach (var item in e.RemovedItems.OfType<IProviderViewModel>().Where(p => p.IsInactive))
            {
                // Applies while the inactive toggle is checked or undetermined.
                if (InactiveProvidersButton.IsChecked != false)
                {
                    item.IsSelected = false;
                }
            }

            SelectedProvidersCount.Content = _viewModel.SelectedProvidersCountString;

            SelectAllProvidersButton.IsChecked = IsAllprovidersSelected();
        }

        private void OnProvidersListSelectAll(object sender, ExecutedRoutedEventArgs e)
        {
            // Toggles the selection: when every visible provider is already selected it clears it,
            // otherwise it selects all of them.
            if (IsAllprovidersSelected())
            {
                ProvidersList.UnselectAll();
            }
            else
            {
                ProvidersList.SelectAll();
            }
        }

        private bool IsAllprovidersSelected()
        {
            // Items reflects the filtered view, so only visible providers count, and an empty list
            // counts as not all selected. Example: 3 visible and 3 selected gives true.
            return (ProvidersList.Items.Count > 0 && ProvidersList.SelectedItems.Count == ProvidersList.Items.Count);
        }

        private void OnShowInactiveExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Set the show inactive check box value, if the event is triggered other than from the UI
            if (e.Parameter != InactiveProvidersButton)
                InactiveProvidersButton.IsChecked = !InactiveProvidersButton.IsChecked;

            _providersViewSource.View.Refresh();
            SelectAllProvidersButton.IsChecked = IsAllprovidersSelected();
        }

        private void OnProvidersTargetUpdated(object sender, DataTransferEventArgs e)
        {
            // When the bound provider list changes, the rows are sorted again by the first grid
            // column and the select-all state is rebuilt.
            GridViewHeader.Sort(ProvidersList, (ProvidersList.View as GridView).Columns[0]);
            SelectAllProvidersButton.IsChecked = IsAllprovidersSelected();
        }

        private void OnComboBoxFromTextInput(object sender, TextCompositionEventArgs e)
        {
            // Joins the box's current text with the newly typed characters in e.Text and refilters
            // the From list. It opens the drop-down only for non-blank text and selects the first
            // remaining item; the To handler repeats this for its own box.
            _previewText = this.FromBillingTypeComboBox.Text + e.Text;
            _billingTypesViewSourceFrom.View.Refresh();
            this.FromBillingTypeComboBox.IsDropDownOpen = !string.IsNullOrWhiteSpace(_previewText);
            this.FromBillingTypeComboBox.SelectedIndex = 0;
        }
        private void OnComboBoxToTextInput(object sender, TextCompositionEventArgs e)
        {
            _previewText = this.ToBillingTypeComboBox.Text + e.Text;
            _billingTypesViewSourceTo.View.Refresh();
            this.ToBillingTypeComboBox.IsDropDownOpen = !string.IsNullOrWhiteSpace(_previewText);
            this.ToBillingTypeComboBox.SelectedIndex = 0;
        }
        private void OnComboBoxFromFilter(object sender, FilterEventArgs e)
        {
            var viewModel = e.Item as IBillingTypeViewModel;
            // Blank preview text accepts every billing type; otherwise an item stays when its
            // description contains the text case-insensitively, e.g. "pri" keeps "Private".
            if (string.IsNullOrWhiteSpace(_previewText))
            {
                e.Accepted = true;
                return;
            }
            e.Accepted = viewModel.Description.ToLower().Contains(_previewText.ToLower());
        }
        private void OnComboBoxToFilter(object sender, FilterEventArgs e)
        {
            var viewModel = e.Item as IBillingTypeViewModel;
            if (string.IsNullOrWhiteSpace(_previewText))
            {
                e.Accepted = true;
                return;
            }
            e.Accepted = viewModel.Description.ToLower().Contains(_previewText.ToLower());
        }
    }
}
