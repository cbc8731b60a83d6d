/*
 * Shows the home content in a browser control and hides the loading popup and icon once its page
 * has finished loading. Outside the designer the constructor builds nothing, so the owner must
 * call InitializeContent before the view is shown.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Navigation;
using UpdateManager.Shell.Utils;

namespace UpdateManager.Shell.View.Home
{
    /// <summary>
    /// Interaction logic for HomeView.xaml
    /// </summary>
    public partial class HomeView : UserControl, ITabView
    {        
        public HomeView()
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

        private void WebBrowser_OnLoadCompleted(object sender, NavigationEventArgs e)
        {
            LoadingPopup.Visibility = Visibility.Collapsed;
            LoadingIcon.Visibility = Visibility.Collapsed;
        }
    }
}
