/*
 * Builds the tab lists for the home, updates, settings and help pages. Each call creates fresh
 * TabItem and view instances, so no two lists share a view. The settings list holds, in order, the
 * automatic update, logs center and network viewer tabs; each other list holds a single tab. The
 * updates and settings tabs use 15-point headers, with content views at font size 11 and a top
 * margin of 5. The home and help tabs keep default sizing.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using UpdateManager.Shell.View;
using UpdateManager.Core.Logging;
using UpdateManager.Shell.View.Help;
using UpdateManager.Shell.View.Home;
using UpdateManager.Shell.View.Settings;

namespace UpdateManager.Shell.Utils
{
    static class TabViewsInitializer
    {
        public static List<TabItem> GetUpdateTabs()
        {
            // Each call returns a new list wrapping a new AvailableUpdatesView.
            var outPut = new List<TabItem>
            {
                CreateUpdatesTab()
            };
            return outPut;
        }
        public static List<TabItem> GetSettingsTabs()
        {
            var outPut = new List<TabItem> {
                CreateAutomaticUpdateTab(),
                CreateLogsCenterTab(),
                CreateNetworkViewTab()
            };
            return outPut;
        }
        public static List<TabItem> GetHomeTabs()
        {
            var outPut = new List<TabItem>
            {
                CreateHomeTab()
            };
            return outPut;
        }
        public static List<TabItem> GetHelpTabs()
        {
            var outPut = new List<TabItem>
            {
                CreateHelpTab()
            };
            return outPut;
        }
        private static TabItem CreateUpdatesTab()
        {
            // The tab is collapsed, so its header is hidden, yet it is marked selected. Outside
            // design mode, AvailableUpdatesView loads its XAML only through InitializeContent, so
            // its content stays empty until that method is called.
            var tab = new TabItem()
            {
                IsSelected = true,
                Header = "Updates",
                FontSize = 15,
                Visibility = Visibility.Collapsed,
                Content = new AvailableUpdatesView()
                {
                    Margin = new System.Windows.Thickness(0, 5, 0, 0),
                    FontSize = 11
                }
            };
            return tab;
        }
        private static TabItem CreateAutomaticUpdateTab()
        {
            // Of the three settings tabs, only this one is marked selected, so it starts as the
            // selected tab of that list.
            var tab = new TabItem()
            {
                IsSelected = true,
                Header = "AUTO UPDATE SETTINGS",
                FontSize = 15,
                Content = new AutomaticUpdateView()
                {
                    Margin = new System.Windows.Thickness(0, 5, 0, 0),
                    FontSize = 11
                }
            };
            return tab;
        }
        private static TabItem CreateNetworkViewTab()
        {
            var tab = new TabItem()
            {
                IsSelected = false,
                Header = "NETWORK VIEWER",
                FontSize = 15,
                Content = new NetworkView()
                {
                    Margin = new System.Windows.Thickness(0, 5, 0, 0),
                    FontSize = 11
                }
            };
            return tab;
        }
        private static TabItem CreateLogsCenterTab()
        {
            var tab = new TabItem()
            {
                IsSelected = false,
                Header = "LOGS CENTER",
                FontSize = 15,
                Content = new LogsCenterView()
                {
                    Margin = new System.Windows.Thickness(0, 5, 0, 0),
                    FontSize = 11
                }
            };
            return tab;
        }
        private static TabItem CreateHomeTab()
        {
            // No font size or margin is set here, so the tab and HomeView take whatever their
            // container supplies.
            var tab = new TabItem()
            {
                IsSelected = false,
                Header = "Home",
                Content = new HomeView()
            };
            return tab;
        }
        private static TabItem CreateHelpTab()
        {
            var tab = new TabItem()
            {
                IsSelected = false,
                Header = "Help",
                Content = new HelpView()
            };
            return tab;
        }
    }
}
