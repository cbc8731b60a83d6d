/*
 * Network settings tab that makes sure it has a NetworkViewModel data context once
 * InitializeContent has built the XAML, and that opens its hyperlinks as external processes.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Navigation;
using UpdateManager.Shell.Utils;
using UpdateManager.Shell.ViewModel;

namespace UpdateManager.Shell.View.Settings
{
    /// <summary>
    /// Interaction logic for NetworkView.xaml
    /// </summary>
    public partial class NetworkView : UserControl, ITabView
    {
        /// <summary>
        /// Set only when a view model was already the data context after InitializeComponent; when
        /// one is created below, this field stays null.
        /// </summary>
        private NetworkViewModel _model;

        public NetworkView()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                InitializeContent();
            }
        }

        public void InitializeContent()
        {
            InitializeComponent();
            _model = DataContext as NetworkViewModel;
            // If there's no viewmodel we need to set the constructor one.            
            if (_model == null)
            {
                DataContext = new NetworkViewModel();
            }
        }

        private void Hyperlink_OnRequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // Starts the link's URI as a new process.
            Process.Start(e.Uri.ToString());
        }
    }
}
