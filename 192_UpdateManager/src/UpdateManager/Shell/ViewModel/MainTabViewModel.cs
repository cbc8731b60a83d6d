/*
 * Holds the main window's tab items and controls selection and closing. Selecting a tab calls
 * InitializeContent on its content if that content implements ITabView. CanClose asks the view
 * model of each tab's UserControl, skipping MainTabViewModel instances, and refuses to close as
 * soon as one of them refuses.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using UpdateManager.Shell.Utils;
using UpdateManager.Shell.ViewModel.BaseClasses;

namespace UpdateManager.Shell.ViewModel
{
    internal class MainTabViewModel : BaseViewModel
    {
        private TabItem _selTabItem;

        /// <summary>
        /// In design mode this stays the empty list, because the constructor skips PopulateData.
        /// </summary>
        public List<TabItem> TabsList { get; set; } = new List<TabItem>();

        public MainTabViewModel(List<TabItem> tabs)
        {
            if (!IsDesignMode)
            {
                PopulateData(tabs);
            }
        }

        public TabItem SelectedItem
        {
            get { return _selTabItem; }
            set
            {
                // Content is loaded only when a tab is selected, so unvisited tabs are never
                // initialised.
                _selTabItem = value;
                
                // Load the content if the IView have any.
                (_selTabItem.Content as ITabView)?.InitializeContent();
            }
        }

        private void PopulateData(List<TabItem> tabs)
        {
            TabsList = tabs;
        }

        public override bool CanClose()
        {
            var result = true;
            foreach (var tabItem in TabsList)
            {
                // Tabs whose content is not a UserControl, or whose DataContext is not a
                // BaseViewModel, give null and are skipped.
                var tabControl = (tabItem?.Content as UserControl)?.DataContext as BaseViewModel;
                if (tabControl?.GetType() != typeof(MainTabViewModel))
                {
                    if (tabControl != null && !tabControl.CanClose())
                    {
                        // The loop stops at the first view model that refuses, so later tabs are
                        // not asked.
                        result = false;
                        break;
                    }
                }
            }

            return result;
        }
    }
}
