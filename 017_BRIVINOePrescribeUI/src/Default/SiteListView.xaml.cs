/*
 * Shows a grid of sites beside a license panel, and turns each button click, grid selection change
 * and EULA link click into a plain EventHandler event with this view as sender. The caller fills
 * the grid with SetSiteDataGridSource, pushes license figures with SetLicense, and switches
 * buttons on or off through the Set...Enabled methods. The view keeps no state of its own beyond
 * its controls. Every private handler forwards to a protected virtual On... method that raises the
 * matching event.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using BRIVINO.ePrescribe.Data.Common;
using BRIVINO.ePrescribe.UI.Common;

namespace BRIVINO.ePrescribe.UI.Default
{
    public partial class SiteListView : UserControl, ISiteListView
    {
        public SiteListView()
        {
            InitializeComponent();

            // Grid selection is wired here in code. The grid's SelectionChangedEventArgs travel on
            // as plain EventArgs through SelectedSiteChanged, so subscribers read SelectedSite
            // rather than the args.
            siteDataGrid.SelectionChanged += siteDataGrid_SelectionChanged;
            licenseView1.EulaLinkClick += licenseView1_EulaLinkClick;
        }

        public void SetSiteDataGridSource(List<SiteListItem> tempSites)
        {
            // The grid binds to the list instance given. List<T> raises no change notifications,
            // so items added to or removed from it later do not appear until a different list is
            // assigned.
            siteDataGrid.ItemsSource = tempSites;
        }

        /// <summary>
        /// Copies four figures into the license panel, so license must not be null. The panel's
        /// available count is read from AvailableUsers.
        /// </summary>
        public void SetLicense(License license)
        {
            licenseView1.AllowedProviders = license.AllowedProviders;
            licenseView1.InUseProviders = license.InUseProviders;
            licenseView1.AvailableProviders = license.AvailableUsers;
            licenseView1.ExpirationDate = license.ExpirationDate;
        }

        public SiteListItem SelectedSite
        {
            get
            {
                // SelectedValue is null when no row is selected, and the cast passes that through
                // as null. Any exception from the cast is swallowed and also yields null, so
                // callers must check the result for null.
                try
                {
                    return ((SiteListItem) (siteDataGrid.SelectedValue));
                }
                catch
                {
                }
                return null;
            }
        }

        public void HideView()
        {
            Visibility = Visibility.Collapsed;
        }

        public void ShowView()
        {
            Visibility = Visibility.Visible;
        }

        public void SetEnableButtonEnabled(Boolean enabled)
        {
            enableButton.IsEnabled = enabled;
        }

        public void SetDisableButtonEnabled(Boolean enabled)
        {
            disableButton.IsEnabled = enabled;
        }

        public void SetViewButtonEnabled(bool enabled)
        {
            viewButton.IsEnabled = enabled;
        }

        public void SetUsersButtonEnabled(bool enabled)
        {
            usersButton.IsEnabled = enabled;
        }

        public void SetProduct(ProductType productType)
        {
            // Only Advanced shows the EULA link. Every other product hides it with Hidden rather
            // than Collapsed, so the link keeps its space in the layout.
            switch (productType)
            {
                case ProductType.Advanced:
                    licenseView1.EulaLinkVisibility = Visibility.Visible;
                    break;

                default:
                    licenseView1.EulaLinkVisibility = Visibility.Hidden;
                    break;
            }
        }

        public Window ParentWindow
        {
            get
            {
                // Window.GetWindow returns null while this control is not inside a window, for
                // example before it has been added to one.
                return (Window.GetWindow(this));
            }
        }

        private void siteDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            OnSelectedSiteChanged(e);
        }

        private void enableButton_Click(object sender, RoutedEventArgs e)
        {
            OnEnableClicked(e);
        }

        protected virtual void OnEnableClicked(EventArgs e)
        {
            // Copying the delegate first means a subscriber removed on another thread between the
            // null check and the call cannot cause a null reference. Every On... method here uses
            // the same pattern.
            EventHandler handler = EnableClicked;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        public event EventHandler EnableClicked;

        private void viewButton_Click(object sender, RoutedEventArgs e)
        {
            OnViewClicked(e);
        }

        protected virtual void OnViewClicked(EventArgs e)
        {
            EventHandler handler = ViewClicked;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        public event EventHandler ViewClicked;
        public event EventHandler DisableClicked;

        private void disableButton_Click(object sender, RoutedEventArgs e)
        {
            OnDisableClicked(e);
        }

        protected virtual void OnDisableClicked(EventArgs e)
        {
            EventHandler handler = DisableClicked;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        public event EventHandler UsersClicked;
        private void usersButton_Click(object sender, RoutedEventArgs e)
        {
            OnUsersClicked(e);
        }

        protected virtual void OnUsersClicked(EventArgs e)
        {
            EventHandler handler = UsersClicked;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private void enableAllButton_Click(object sender, RoutedEventArgs e)
        {
            OnEnableAllClicked(e);
        }

        protected virtual void OnEnableAllClicked(EventArgs e)
        {
            EventHandler handler = EnableAllClicked;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private void disableAllButton_Click(object sender, RoutedEventArgs e)
        {
            OnDisableAllClicked(e);
        }

        protected virtual void OnDisableAllClicked(EventArgs e)
        {
            EventHandler handler = DisableAllClicked;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        public event EventHandler EnableAllClicked;
        public event EventHandler DisableAllClicked;
        public event EventHandler SelectedSiteChanged;

        protected virtual void OnSelectedSiteChanged(EventArgs e)
        {
            EventHandler handler = SelectedSiteChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        public event EventHandler EulaLinkClicked;
        /// <summary>
        /// Re-raises the license panel's EULA link click as this view's own EulaLinkClicked, so
        /// subscribers never reach into licenseView1.
        /// </summary>
        private void licenseView1_EulaLinkClick(object sender, EventArgs e)
        {
            OnEulaLinkClick(e);
        }

        protected virtual void OnEulaLinkClick(EventArgs e)
        {
            EventHandler handler = EulaLinkClicked;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}
