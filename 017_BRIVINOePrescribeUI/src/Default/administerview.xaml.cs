/*
 * Hosts four child views (site list, site, user and user list) in one window and exposes them to a
 * caller through IAdministerView. The caller sets the header and version text and shows or hides
 * the close area. A close button click is reported through CloseClicked instead of closing the
 * window, so closing happens only when a subscriber calls CloseWindow.
 */
using System;
using System.Windows;
using BRIVINO.ePrescribe.UI.Common;

namespace BRIVINO.ePrescribe.UI.Default
{
    /// <summary>
    /// Interaction logic for AdministerView.xaml
    /// </summary>
    public partial class AdministerView : Window, IAdministerView
    {        
        #region IAdministerView Members

        /// <summary>
        /// Clicking the close button raises this event and leaves the window open.
        /// </summary>
        public event EventHandler CloseClicked;

        public AdministerView()
        {
            InitializeComponent();            
        }

        public void CloseWindow()
        {
            Close();
        }

        public SiteListView SiteListView
        {
            get { return this.siteListView1; }
        }

        public SiteView SiteView
        {
            get { return this.siteView1; }
        }

        public UserView UserView
        {
            get { return this.userView1; }
        }

        public UserListView UserListView
        {
            get { return this.userListView1; }
        }

        public void HideCloseButton()
        {
            // Zero height for both the divider row and the button row collapses the close area;
            // ShowCloseButton puts back heights of 2 and 60.
            closeRowDivider.Height = new GridLength(0);
            closeRow.Height = new GridLength(0);
        }

        public void ShowCloseButton()
        {
            closeRowDivider.Height = new GridLength(2);
            closeRow.Height = new GridLength(60);
        }

        public string HeaderText
        {
            set { headerTextBlock.Text = value; }
        }

        public string VersionText
        {
            set { versionTextBlock.Text = value; }
        }

        #endregion

        private void closeButton_Click(object sender, RoutedEventArgs e)
        {
            OnCloseClicked(new EventArgs());
        }

        protected virtual void OnCloseClicked(EventArgs e)
        {
            // With no subscriber the click does nothing, and the window stays open.
            if (CloseClicked != null)
            {
                CloseClicked(this, e);
            }
        }

        public Window ViewWindow
        {
            get
            {
                return this;
            }
        }
    }
}
