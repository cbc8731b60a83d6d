/*
 * Tab container view whose list-taking constructor gives it a MainTabViewModel built from the
 * supplied tabs, unless a view model of that type is already its data context.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using UpdateManager.Shell.ViewModel;

namespace UpdateManager.Shell.View
{
    public partial class MainTabView : UserControl
    {
        public MainTabView()
        {
            InitializeComponent();
        }

        public MainTabView(List<TabItem> tabs)
        {
            if (!(DataContext is MainTabViewModel))
            {
                DataContext = new MainTabViewModel(tabs);
            }
            InitializeComponent();
        }
    }
}
