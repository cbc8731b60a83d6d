/*
 * Tabbed modal window that builds each tab's settings control on demand. View(vm, tab) binds the
 * view model and selects the requested tab by header text. It shows the window only if the view
 * model allows that tab. On each later selection change, the window checks permission and
 * CanSwitchToNewTab and reverts to the previous tab if either fails. Otherwise it rebuilds that
 * tab's control and hands it to SetControl. The fields header and PreviousTabItem carry the last
 * accepted tab between events.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Rallato.WorldpaySettings;
using Brivino.Gui.Mvvm;

namespace Rallato.PaymentSettings.UI
{
    public partial class PaymentSettingsView : IPaymentSettingsView
    {
        /// <summary>
        /// Header text of the last accepted tab. A selection whose header equals it returns early,
        /// without rebuilding anything.
        /// </summary>
        private string header;

        private PaymentSettingsViewModel viewModel => (PaymentSettingsViewModel)DataContext;

        TabItem PreviousTabItem;

        /// <summary>
        /// Starts true, so selection changes raised while View(vm, tab) selects the first tab skip
        /// HasPermission. That overload does its own check and sets this to false just before
        /// ShowDialog.
        /// </summary>
        private bool skipPermissionCheck = true; 
        public PaymentSettingsView()
        {
            InitializeComponent();
        }

        public void Bind(PaymentSettingsViewModel vm)
        {
            DataContext = vm;
        }

        /// <summary>
        /// Maps the tab number to header text through the view model and selects the first TabItem
        /// whose header matches. Selecting it raises TabControl_SelectionChanged if it was not
        /// already selected. Returns null when no header matches.
        /// </summary>
        private TabItem SelectTabItem(int paymentSettingsTab)
        {
            string tabName = viewModel.GetTabName(paymentSettingsTab);

            foreach (var item in tabControlMain.Items)
            {
                if (GetHeaderText((TabItem) item) == tabName)
                {
                    ((TabItem)item).IsSelected = true;
                    return (TabItem)item;
                }
            }

            return null;
        }

        /// <summary>
        /// The import tab is recognised by its Name rather than its Header and mapped to the fixed
        /// text that the switch below matches. Every other Header is cast to string.
        /// </summary>
        private string GetHeaderText(TabItem t)
        {
            if (t.Name == "TabItemImportSettings")
            {
                return "Import Settings";
            }
            else
            {
                return (string)t.Header;
            }
        }

        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Mouse.OverrideCursor = Cursors.Wait;

            var control = sender as TabControl;
            var tab = (TabItem)control?.SelectedItem;
            string newHeader = GetHeaderText(tab);

            // This also ends the nested event raised when a refused switch sets SelectedItem back
            // to PreviousTabItem, because that tab's header still equals the stored one.
            if (header == newHeader)
            {
                Mouse.OverrideCursor = null;
                return;
            }

            bool hasPermission = skipPermissionCheck || viewModel.HasPermission(newHeader);

            // If either check fails, the selection is reverted, and header, PreviousTabItem and
            // the hosted controls stay unchanged.
            if (!hasPermission || 
                !viewModel.CanSwitchToNewTab(newHeader))
            {
                tabControlMain.SelectedItem = PreviousTabItem;
                Mouse.OverrideCursor = null;
                return;
            }

            // For example, the header "QuickBill" gives the title "QuickBill Settings". The import
            // case below overrides this with plain "Import Settings".
            Title = newHeader + " Settings";
            object ucControl;

            switch (newHeader)
            {
                case "Practice Pay":
                    ucControl = CreateNewPracticePayUserControl();
                    break;
                case "Request to Pay":
                    ucControl = CreateNewRequestToPayUserControl();
                    break;
                case "QuickBill":
                    ucControl = CreateNewQuickBillUserControl();
                    break;
                case "Import Settings":
                    ucControl = CreateNewImportSettingsUserControl();
                    Title = newHeader;
                    break;
                default:
                    ucControl = null;
                    break;
            }

            header = newHeader;
            PreviousTabItem = (TabItem) control?.SelectedItem;

            viewModel.SetControl(newHeader, ucControl);
            Mouse.OverrideCursor = null;
        }

        private object CreateNewImportSettingsUserControl()
        {
            // Clearing the panel first makes each visit to this tab replace the earlier control
            // instead of adding a second one. The three methods below follow the same pattern.
            StackPanelImportSettings.Children.Clear();
            var o = new OnlinePaymentSettingsUserControl();
            StackPanelImportSettings.Children.Add(o);

            return o;
        }

        private object CreateNewPracticePayUserControl()
        {
            StackPanelPracticePay.Children.Clear();
            var ppsuc = new PracticePaySettingsUserControl();
            StackPanelPracticePay.Children.Add(ppsuc);

            // On every rebuild, the new control's Worldpay credentials view is passed to the view
            // model. The import tab passes none.
            viewModel.SetWorldpayControl(ppsuc.GetWorldpayView());

            return ppsuc;
        }

        private object CreateNewRequestToPayUserControl()
        {
            StackPanelRequestToPay.Children.Clear();
            var rtpsuc = new RequestToPaySettingsUserControl();
            StackPanelRequestToPay.Children.Add(rtpsuc);

            viewModel.SetWorldpayControl(rtpsuc.GetWorldpayView());

            return rtpsuc;
        }

        private object CreateNewQuickBillUserControl()
        {
            StackPanelQuickBill.Children.Clear();
            var qbsuc = new QuickBillSettingsUserControl();
            StackPanelQuickBill.Children.Add(qbsuc);

            viewModel.SetWorldpayControl(qbsuc.GetWorldpayView());

            return qbsuc;
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            viewModel.CloseCommand.Execute(this);
        }
        
        public void View(PaymentSettingsViewModel vm)
        {
            Bind(vm);
        }

        public void ViewModeless(PaymentSettingsViewModel vm)
        {
            throw new NotImplementedException();
        }

        public void CloseView()
        {
            Close();
        }

        public void ExecuteOrInvoke(Action method)
        {
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.Invoke(method);
            }
            else
            {
                method();
            }
        }
        
        /// <summary>
        /// When HasPermission refuses the requested tab, the call returns without displaying the
        /// window. Permission checks for later tab switches are turned on just before the modal
        /// loop starts.
        /// </summary>
        public void View(PaymentSettingsViewModel vm, int paymentSettingsTab)
        {
            View(vm);

            var tab = SelectTabItem(paymentSettingsTab);
            var newHeader = GetHeaderText(tab);

            if (viewModel.HasPermission(newHeader))
            {
                skipPermissionCheck = false;
                this.ShowDialog();
            }
        }
    }
}
