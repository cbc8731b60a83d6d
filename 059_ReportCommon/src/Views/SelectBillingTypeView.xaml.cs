/*
 * Code-behind for a billing type list. When the data context becomes a SelectBillingTypeViewModel,
 * its load command runs. The list is re-sorted by its first column after each binding target
 * update. Focus landing on the control itself moves on to the next element. In the designer the
 * data context hook is not attached.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Rallato.Controls.WPF.Custom.Helpers;
using Report.Common.ViewModels;

namespace Report.Common.Views
{
    public partial class SelectBillingTypeView : UserControl
    {
        public const string BillingTypesViewSourceKey = "BillingTypesViewSource";
        public SelectBillingTypeView()
        {
            InitializeComponent();

            // In design mode the handler is never attached, so nothing loads.
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            DataContextChanged += OnDataContextChanged;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var vm = e.NewValue as SelectBillingTypeViewModel;

            if (vm != null && vm.LoadBillingTypesCommand.CanExecute(null))
            {
                vm.LoadBillingTypesCommand.Execute(null);
            }
        }

        private void OnBillingTypesTargetUpdated(object sender, DataTransferEventArgs e)
        {
            // The view must be a GridView with at least one column.
            GridViewHeader.Sort(BillingTypesList, ((GridView)BillingTypesList.View).Columns[0]);
        }

        protected override void OnGotFocus(RoutedEventArgs e)
        {
            base.OnGotFocus(e);

            // Only focus that lands on the control itself is moved on. Focus that arrives at a
            // child stays where it is.
            if (e.OriginalSource == this)
            {
                var request = new TraversalRequest(FocusNavigationDirection.Next);
                this.MoveFocus(request);
            }
        }
    }
}
