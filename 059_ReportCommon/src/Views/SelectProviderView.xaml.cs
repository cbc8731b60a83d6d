/*
 * Code-behind for a provider list. When the data context becomes a SelectProviderViewModel, its
 * load command runs with the control's IsSecondaryVisible and IsInactiveIncluded settings, both
 * true by default. Each time the list's binding updates, the list is re-sorted on its first
 * column.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

using Rallato.Controls.WPF.Custom.Helpers;
using Report.Common.ViewModels;

namespace Report.Common.Views
{
    /// <summary>
    /// Interaction logic for SelectProviderView.xaml
    /// </summary>
    public partial class SelectProviderView : UserControl
    {
        public static readonly string ProvidersViewSourceKey = "ProvidersViewSourceKey";

        public static readonly DependencyProperty IsSecondaryVisibleProperty =
            DependencyProperty.Register("IsSecondaryVisible", typeof(bool), typeof(SelectProviderView),
                                        new PropertyMetadata(true));

        public static readonly DependencyProperty IsInactiveIncludedProperty =
            DependencyProperty.Register("IsInactiveIncluded", typeof(bool), typeof(SelectProviderView),
                                        new PropertyMetadata(true));

        public bool IsInactiveIncluded
        {
            get { return (bool)GetValue(IsInactiveIncludedProperty); }
            set { SetValue(IsInactiveIncludedProperty, value); }
        }

        public bool IsSecondaryVisible
        {
            get { return (bool)GetValue(IsSecondaryVisibleProperty); }
            set { SetValue(IsSecondaryVisibleProperty, value); }
        }

        public SelectProviderView()
        {
            InitializeComponent();

            DataContextChanged += OnDataContextChanged;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var viewModel = e.NewValue as SelectProviderViewModel;

            if (viewModel != null)
            {
                if (viewModel.LoadProvidersCommand.CanExecute(null))
                {
                    // the secondary provider visibility/inactive providers are passed in as initial values
                    viewModel.LoadProvidersCommand.Execute(new[] { IsSecondaryVisible, IsInactiveIncluded });
                }
            }
        }

        private void OnProvidersTargetUpdated(object sender, DataTransferEventArgs e)
        {
            // The cast assumes the list's View is a GridView with at least one column.
            GridViewHeader.Sort(ProvidersList, ((GridView)ProvidersList.View).Columns[0]);
        }

        protected override void OnGotFocus(RoutedEventArgs e)
        {
            base.OnGotFocus(e);

            // Focus is passed on only when the control itself, not a child, receives it. Moving
            // Next then lands on the first focusable child, so tabbing into the control reaches
            // its content.
            if (e.OriginalSource == this)
            {
                var tr = new TraversalRequest(FocusNavigationDirection.Next);

                this.MoveFocus(tr);
            }
        }
    }
}
