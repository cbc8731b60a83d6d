/*
 * Settings tab for automatic updates whose hyperlinks are opened outside the application. The XAML
 * is built in the constructor only in design mode, so at run time InitializeContent must be called
 * first.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Navigation;
using UpdateManager.Shell.Utils;

namespace UpdateManager.Shell.View.Settings
{
    /// <summary>
    /// Interaction logic for AutomaticUpdateView.xaml
    /// </summary>
    public partial class AutomaticUpdateView : UserControl, ITabView        
    {
        public AutomaticUpdateView()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                InitializeContent();
            }
        }

        public void InitializeContent()
        {
            InitializeComponent();
        }

        private void Hyperlink_OnRequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // Starts the link's URI as a new process.
            Process.Start(e.Uri.ToString());
        }
    }
}
