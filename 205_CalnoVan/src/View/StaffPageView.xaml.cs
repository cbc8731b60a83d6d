/*
 * Code-behind for the staff setup page. The constructor titles the page through Tag and shows or
 * hides the action selector. A mouse handler on that selector cancels the click while any staff
 * row tied to the currently selected action still fails validation.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CalnoVan.Model;
using Rallato.Common.Progress;

namespace CalnoVan.View
{
    public partial class StaffPageView
    {
        public StaffPageView(Visibility modeVisibility)
        {
            InitializeComponent();
            Tag = "Staff Setup";
            FakeControl.Visibility = modeVisibility;
        }

        private void FakeControl_SelectionChanged(object sender, MouseButtonEventArgs e)
        {
            if (dataGrid == null) return;
            foreach (ProviderRecordDecorator decorator in dataGrid.ItemsSource)
            {
                SpecialChangesEntity entity = (SpecialChangesEntity) decorator.Extension;
                // A non-empty string from Validate counts as an error. Only rows of Staff type
                // whose action equals the selected item's action can stop the click; the loop ends
                // at the first such row.
                if (decorator.Type == EResourceType.Staff && !string.IsNullOrEmpty(entity.Validate()) &&
                    ((ActionPageModel) FakeControl.SelectedItem).Action == entity.Action)
                {
                    e.Handled = true;
                    break;
                }
            }
        }

        private void FakeControl_AfterSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }
    }
}
