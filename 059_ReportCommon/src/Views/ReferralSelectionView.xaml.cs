/*
 * Code-behind for a dialog that lists referrals of one type under a filter box. When the data
 * context becomes a ReferralSelectionViewModel, its load command runs with ReferralType as the
 * parameter. The close and cancel commands, and a left double-click on an item, set the host
 * window's DialogResult and close it. Close needs a selected item. The selection handler stops the
 * list from ending up with nothing selected. The list is re-sorted by its second column after each
 * binding target update.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Rallato.Common.Referral;
using Rallato.Controls.WPF.Custom.Helpers;
using Report.Common.Properties;
using Report.Common.ViewModels;

namespace Report.Common.Views
{
    public partial class ReferralSelectionView : UserControl
    {
        public const string ReferralsViewSourceKey = "ReferralsViewSourceKey";

        /// <summary>
        /// Defaults to ByOther and has no callback. It is read only when the data context changes,
        /// so changing it later does not reload the list.
        /// </summary>
        public static readonly DependencyProperty ReferralTypeProperty =
            DependencyProperty.Register("ReferralType", typeof (EReferralType), typeof (ReferralSelectionView),
                new PropertyMetadata(
                    EReferralType.ByOther));

        public ReferralSelectionView()
        {
            InitializeComponent();

            // Waits for Loaded so the filter box is in a shown tree and can take keyboard focus.
            Loaded += (s, e) => { Keyboard.Focus(FilterTextBox); };
        }

        public EReferralType ReferralType
        {
            get { return (EReferralType) GetValue(ReferralTypeProperty); }
            set { SetValue(ReferralTypeProperty, value); }
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            //
            // Execute LoadReferralsCommand when data context changes
            //
            var viewModel = e.NewValue as ReferralSelectionViewModel;
            if (viewModel != null)
            {
                // == true treats a missing command as not executable.
                if (viewModel.LoadReferralsCommand?.CanExecute(ReferralType) == true)
                {
                    viewModel.LoadReferralsCommand.Execute(ReferralType);
                }
            }
        }

        private void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            CloseView(true);
        }

        private void OnCancelExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            CloseView(false);
        }

        private void OnCanCloseExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Close stays disabled until an item is selected.
            e.CanExecute = ReferralsList.SelectedItem != null;
        }

        private void OnItemMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Double-clicks with other mouse buttons are ignored.
            if (e.ChangedButton == MouseButton.Left)
            {
                CloseView(true);
            }
        }

        private void CloseView(bool result)
        {
            // GetWindow returns null when the control is not hosted, and then nothing happens. WPF
            // only allows DialogResult on a window opened with ShowDialog.
            var window = Window.GetWindow(this);
            if (window != null)
            {
                window.DialogResult = result;
                window.Close();
            }
        }

        private void OnReferralSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // If the selection becomes empty, the item just removed is selected again. For
            // example, a Ctrl+click on the selected item A leaves SelectedItem null with
            // RemovedItems [A], so A is reselected.
            if (ReferralsList.SelectedItem == null)
            {
                if (e.RemovedItems?.Count > 0)
                {
                    ReferralsList.SelectedItem = e.RemovedItems[0];
                }
            }

            // Makes the first newly added item the SelectedItem when it isn't already.
            if (e.AddedItems?.Count > 0 && ReferralsList.SelectedItem != e.AddedItems[0])
            {
                ReferralsList.SelectedItem = e.AddedItems[0];
            }
        }

        private void OnNavigateSearchExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Keyboard.Focus(FilterTextBox);
        }

        private void OnReferralsListTargetUpdated(object sender, DataTransferEventArgs e)
        {
            // Sorts by the second column after each binding transfer. The view must be a GridView
            // with at least two columns, or this throws.
            GridViewHeader.Sort(ReferralsList, ((GridView) ReferralsList.View).Columns[1]);
        }
    }
}
