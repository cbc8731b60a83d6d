/*
 * Shows a list of users in a data grid beside a license summary, and turns each button click, grid
 * selection change, context-menu click and license EULA link click into an event of its own, with
 * this control as sender. The caller fills the control through setters: the user list, the license
 * figures, the site name, and which buttons are enabled. SetProduct adapts the labels, the
 * username column and the layout to the product type. The Unregister menu item is enabled only
 * when its menu opens, based on the row selected at that moment.
 */
using System;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Windows;
using BRIVINO.ePrescribe.UI.Common;
using BRIVINO.ePrescribe.Data.Common;

namespace BRIVINO.ePrescribe.UI.Default
{
    /// <summary>
    /// Interaction logic for UserListView.xaml
    /// </summary>
    public partial class UserListView : UserControl, IUserListView
    {
        #region IUserListView Members

        public event EventHandler AddClicked;
        public event EventHandler ViewClicked;
        public event EventHandler DisableClicked;
        public event EventHandler SitesClicked;
        public event EventHandler UserSelectionChanged;
        public event EventHandler UnregisterClicked;
        public event EventHandler ConfirmClicked;
        public event EventHandler EulaLinkClicked;

        public UserListView()
        {
            InitializeComponent();

            // These subscriptions need the named elements, so they must come after
            // InitializeComponent.
            userDataGrid.SelectionChanged += new SelectionChangedEventHandler(userDataGrid_SelectionChanged);
            userDataGrid.ContextMenuOpening += new ContextMenuEventHandler(userDataGrid_ContextMenuOpening);
            unRegisterMenuItem.Click += new RoutedEventHandler(unRegisterMenuItem_Click);
            licenseView1.EulaLinkClick += new EventHandler(licenseView1_EulaLinkClick);
        }
                       
        public void ShowView()
        {
            this.Visibility = Visibility.Visible;            
        }

        public void HideView()
        {
            // Hidden keeps the control's layout space reserved, unlike Collapsed.
            this.Visibility = Visibility.Hidden;            
        }

        public UserListItem SelectedUser
        {
            // Null when no row is selected; the cast assumes the grid rows are the UserListItem
            // objects set through SetUserDataGridSource.
            get { return (UserListItem)userDataGrid.SelectedValue; }
        }

        public void SetUserDataGridSource(List<UserListItem> userList)
        {
            // A List<T> raises no change notifications, so later additions to the same list won't
            // appear until a list is passed in again.
            userDataGrid.ItemsSource = userList;
        }

        /// <summary>
        /// Sets the app product and sets the UI elements accordingly
        /// </summary>
        /// <param name="productType"></param>
        public void SetProduct(ProductType productType)
        {
            // Set elements that change for all products
            siteLabel.Content = ProductInformation.GetLocationDescriptor(productType, false) + ":";
            // The same descriptor call gives the label text (second argument false, followed by a
            // colon) and the button text (true).
            sitesButton.Content = ProductInformation.GetLocationDescriptor(productType, true);

            // For HPPP product the users have a username, so add that column
            if (productType == ProductType.HPPP)
            {
                userNameColumn.Visibility = Visibility.Visible;
                licenseView1.EulaLinkVisibility = Visibility.Visible;
            }
            else
            {
                // Both branches set the column and the EULA link, so calling again with another
                // product updates them correctly.
                userNameColumn.Visibility = Visibility.Hidden;
                licenseView1.EulaLinkVisibility = Visibility.Hidden;
            }
            if (productType == ProductType.PortableMedicationSchedule || productType == ProductType.PocketRx)
            {
                // For PMS and PREX the label going above the grid is not shown
                sitePanel.Visibility = Visibility.Hidden;
                // Star sizing shares the height in proportion, here .05 to .7, between the two
                // rows. There is no else branch, so the panel and row heights stay this way if
                // SetProduct is later called with another product.
                siteGridRow.Height = new GridLength(.05, GridUnitType.Star); 
                dataGridRow.Height = new GridLength(.7, GridUnitType.Star);
            }
        }

        public void SetSiteNameContent(string content)
        {
            siteValue.Content = content;
        }

        /// <summary>
        /// The license must not be null, because its properties are read directly.
        /// </summary>
        public void SetLicense(License license)
        {
            // Update license info
            licenseView1.AllowedProviders = license.AllowedProviders;
            licenseView1.InUseProviders = license.InUseProviders;
            licenseView1.AvailableProviders = license.AvailableUsers;
            licenseView1.ExpirationDate = license.ExpirationDate;
        }

        public void SetSitesButtonContent(string content)
        {
            sitesButton.Content = content;
        }

        public void SetDisableButtonEnabled(bool enabled)
        {
            disableButton.IsEnabled = enabled;
        }

        public void SetViewButtonEnabled(bool enabled)
        {
            viewButton.IsEnabled = enabled;
        }

        public void SetAddButtonEnabled(bool enabled)
        {
            addButton.IsEnabled = enabled;
        }

        public Window ParentWindow
        {
            get
            {
                // Null until the control sits inside a window.
                return Window.GetWindow(this);
            }
        }

        #endregion

        private void sitesButton_Click(object sender, RoutedEventArgs e)
        {
            OnSitesClicked(e);
        }

        private void addButton_Click(object sender, RoutedEventArgs e)
        {
            OnAddClicked(e);
        }

        private void viewButton_Click(object sender, RoutedEventArgs e)
        {
            OnViewClicked(e);
        }

        private void disableButton_Click(object sender, RoutedEventArgs e)
        {
            OnDisableClicked(e);
        }

        private void userDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The WPF selection arguments are passed on, and subscribers see them as plain
            // EventArgs.
            OnUserSelectionChanged(e);
        }

        private void unRegisterMenuItem_Click(object sender, RoutedEventArgs e)
        {
            OnUnregisterClicked(e);
        }

        private void userDataGrid_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            // Only a primary user that is not yet confirmed can be unregistered
            UserListItem user = this.SelectedUser;
            // This runs each time the menu opens. For example, a primary user who is not confirmed
            // enables the item, a confirmed primary user disables it, and no selection disables
            // it.
            if (user != null)
            {
                if (user.Primary && !user.Confirmed)
                {
                    this.unRegisterMenuItem.IsEnabled = true;
                }
                else
                {
                    this.unRegisterMenuItem.IsEnabled = false;
                }
            }
            else
            {
                this.unRegisterMenuItem.IsEnabled = false;
            }
        }

        /// <summary>
        /// Each On* method raises its event only when there is a subscriber; a click with none is
        /// ignored. Being virtual, it lets a subclass intercept the event.
        /// </summary>
        protected virtual void OnUnregisterClicked(EventArgs e)
        {
            if (UnregisterClicked != null)
            {
                UnregisterClicked(this, e);
            }
        }

        protected virtual void OnSitesClicked(EventArgs e)
        {
            if (SitesClicked != null)
            {
                SitesClicked(this, e);
            }
        }

        protected virtual void OnAddClicked(EventArgs e)
        {
            if (AddClicked != null)
            {
                AddClicked(this, e);
            }
        }

        protected virtual void OnViewClicked(EventArgs e)
        {
            if (ViewClicked != null)
            {
                ViewClicked(this, e);
            }
        }

        protected virtual void OnDisableClicked(EventArgs e)
        {
            if (DisableClicked != null)
            {
                DisableClicked(this, e);
            }
        }

        protected virtual void OnUserSelectionChanged(EventArgs e)
        {
            if (UserSelectionChanged != null)
            {
                UserSelectionChanged(this, e);
            }
        }

        private void confirmButton_Click(object sender, RoutedEventArgs e)
        {
            OnConfirmClicked(e);
        }

        protected virtual void OnConfirmClicked(EventArgs e)
        {
            if (ConfirmClicked != null)
            {
                ConfirmClicked(this, e);
            }
        }

        #region Eula Link
        private void licenseView1_EulaLinkClick(object sender, EventArgs e)
        {
            // Relays the license view's link click, with this control instead of the license view
            // as sender.
            OnEulaLinkClicked(e);
        }

        protected virtual void OnEulaLinkClicked(EventArgs e)
        {
            if (EulaLinkClicked != null)
            {
                EulaLinkClicked(this, e);
            }
        }
        #endregion Eula Link
    }
}
