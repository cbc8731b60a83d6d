/*
 * Logs settings tab that gets a LogsCenterViewModel as its data context once InitializeContent
 * builds the XAML, and that opens a button's context menu on a plain click. At run time nothing is
 * built until InitializeContent is called.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using UpdateManager.Shell.Utils;
using UpdateManager.Shell.ViewModel;

namespace UpdateManager.Shell.View.Settings
{
    /// <summary>
    /// Interaction logic for LogsCenterView.xaml
    /// </summary>
    public partial class LogsCenterView : UserControl, ITabView
    {
        public LogsCenterView()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                InitializeContent();
            }            
        }

        public void InitializeContent()
        {            
            InitializeComponent();

            // A new view model is created only when the XAML or a parent has not already supplied
            // one.
            if (!(DataContext is LogsCenterViewModel))
            {
                DataContext = new LogsCenterViewModel();
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Button mnu = sender as Button;

            ContextMenu m = mnu?.ContextMenu;

            if (m != null)
            {
                // Anchors the menu directly below the clicked button before opening it.
                m.PlacementTarget = mnu;
                m.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
                m.IsOpen = true;
            }
        }
    }
}
