/*
 * A modal provider picker that serves as the passive view for ISelectProviderView. The constructor
 * and Search_Click turn control events into the five interface events: the all-locations box on
 * both check and uncheck, name and id text changes, grid selection, and the search button. A
 * presenter listens, reads NameText, IdText, ShowAllClinicsChecked and SelectedProvider, and
 * pushes back the list, the Select button state and search visibility. SetProduct adapts labels
 * and columns to the product type, and Select, a grid double-click or Cancel end the dialog.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

using BRIVINO.ePrescribe.Data.Common;
using BRIVINO.ePrescribe.UI.Common;

namespace BRIVINO.ePrescribe.UI.Default
{
    /// <summary>
    /// Interaction logic for SelectProviderView.xaml
    /// </summary>
    public partial class SelectProviderView : Window, ISelectProviderView
    {
        public SelectProviderView()
        {
            InitializeComponent();
            // Checked and Unchecked feed the same event, so a subscriber must read
            // ShowAllClinicsChecked to learn the new state.
            allLocationsCheckBox.Checked += allLocationsCheckBox_Checked;
            allLocationsCheckBox.Unchecked += allLocationsCheckBox_Unchecked;
            nameTextBox.TextChanged += nameTextBox_TextChanged;            
            idTextBox.TextChanged += idTextBox_TextChanged;
            providerDataGrid.SelectionChanged += providerDataGrid_SelectionChanged;
        }

        #region ISelectProviderView Members
        public event EventHandler ShowAllClinicsClicked;
        public event EventHandler NameTextChanged;
        public event EventHandler IdTextChanged;
        public event EventHandler ProviderSelectionChanged;
        public event EventHandler SearchClicked;

        public Nullable<bool> ShowDialog(Window parentWindow)
        {
            Owner = parentWindow;
            return base.ShowDialog();
        }

        public ProviderListItem SelectedProvider
        {
            get
            {
                ProviderListItem providerListItem = null;
                try
                {
                    // A wrong item type throws and is swallowed, giving null, and an empty
                    // selection also gives null.
                    providerListItem = (ProviderListItem)this.providerDataGrid.SelectedItem;
                }
                catch
                {
                }

                return providerListItem;
            }
        }

        public bool ShowAllClinicsChecked
        {
            get
            {
                // IsChecked is a bool?, so comparing it with true maps both unchecked and
                // indeterminate (null) to false.
                return allLocationsCheckBox.IsChecked == true;
            }
        }

        public string NameText
        {
            get
            {
                return this.nameTextBox.Text;
            }
        }

        public string IdText
        {
            get
            {
                return this.idTextBox.Text;
            }
        }

        public void SetProviderDataGridSource(ListCollectionView providerList)
        {
            // Unlike SetLogonUserDataGridSource, no sort description is added here, so rows keep
            // the view's own order.
            providerDataGrid.ItemsSource = providerList;
        }

        public void SetSelectButtonEnabled(bool enabled)
        {
            selectButton.IsEnabled = enabled;
        }

        public void SetProduct(ProductType productType)
        {
            // The true flag gives the lower-cased word for the show-all label, and the false flag
            // gives the column header as returned.
            string locationName = ProductInformation.GetLocationDescriptor(productType, true).ToLower();
            string groupName = ProductInformation.GetLocationDescriptor(productType, false);

            showAllLabel.Content = string.Format("Show all {0}", locationName);
            locationColumn.Header = groupName;

            // EPre hides only the type column, while ENot and Fax hide the show-all panel and the
            // location column. These branches only collapse elements and never restore them, so a
            // later call with another product leaves earlier ones hidden.
            if (productType == ProductType.EPre)
            {
                typeColumn.Visibility = Visibility.Collapsed;
            }

            if ((productType == ProductType.ENot) || (productType == ProductType.Fax))
            {
                showAllPanel.Visibility = Visibility.Collapsed;
                locationColumn.Visibility = Visibility.Collapsed;
            }
        }

        public void SetSearchButtonVisible(bool visible)
        {
            // The button is hidden by capping its column's width at zero rather than collapsing
            // the button. PositiveInfinity restores the default unlimited MaxWidth so the column
            // sizes to its content again.
            if (visible)
            {                
                this.searchButtonColumn.MaxWidth = Double.PositiveInfinity;
            }
            else
            {
                this.searchButtonColumn.MaxWidth = 0.0;
            }
        }
        #endregion ISelectProviderView Members

        #region Private Members        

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

        private void idTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            OnIdTextChanged(e);
        }

        private void nameTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            OnNameTextChanged(e);
        }

        private void allLocationsCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            OnShowAllClinicsClicked(e);
        }

        private void allLocationsCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            OnShowAllClinicsClicked(e);
        }

        private void providerDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            OnProviderSelectionChanged(e);
        }
        #endregion Private Members

        #region Protected Members

        protected virtual void OnProviderSelectionChanged(EventArgs e)
        {
            EventHandler handler = ProviderSelectionChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected virtual void OnNameTextChanged(EventArgs e)
        {
            EventHandler handler = NameTextChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected virtual void OnIdTextChanged(EventArgs e)
        {
            EventHandler handler = IdTextChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected virtual void OnShowAllClinicsClicked(EventArgs e)
        {
            EventHandler handler = ShowAllClinicsClicked;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private void Search_Click(object sender, RoutedEventArgs e)
        {
            OnSearchClicked(e);
        }

        protected virtual void OnSearchClicked(EventArgs e)
        {
            EventHandler handler = SearchClicked;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Closes with true without consulting the Select button's enabled state. SelectedProvider
        /// can therefore be null after a true result if nothing was selected.
        /// </summary>
        private void providerDataGrid_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.DialogResult = true;
            this.Close();
        }
        #endregion Protected Members
    }
}
