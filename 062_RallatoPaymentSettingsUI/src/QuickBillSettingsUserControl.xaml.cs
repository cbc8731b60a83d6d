using System;
using System.Windows;
using Pelnero.BillingStatements.Settings;
using Rallato.WorldpaySettings;

namespace Rallato.PaymentSettings.UI
{
    /// <summary>
    /// The QuickBill tab of the payment settings window (026's IQuickBillSettingsUserControl),
    /// laid out as the Practice Pay tab: the Worldpay credentials view first, then the statement settings.
    /// </summary>
    public partial class QuickBillSettingsUserControl : IQuickBillSettingsUserControl
    {
        private WorldpayMerchantCredentialsUserControl worldpayUserControl;
        private QuickBillSettingsViewModel viewModel => (QuickBillSettingsViewModel)DataContext;

        public QuickBillSettingsUserControl()
        {
            InitializeComponent();
            StackPanelMain.Children.Insert(0, WorldpayUserControl);
        }

        public WorldpayMerchantCredentialsUserControl WorldpayUserControl
        {
            get => worldpayUserControl ?? (worldpayUserControl = new WorldpayMerchantCredentialsUserControl() {Name = "WorldpayMerchantCredentialsUserControl"});
        }

        private void ButtonSave_Click(object sender, RoutedEventArgs e)
        {
            viewModel.SaveCommand.Execute(new SaveWorldpayParameters {WorldpaySettingsUserControl = WorldpayUserControl, ParentUserControl = this});
        }

        public QuickBillSettingsViewModel GetViewModel()
        {
            return viewModel;
        }

        public void View(QuickBillSettingsViewModel vm)
        {
            DataContext = vm;
        }

        public void ViewModeless(QuickBillSettingsViewModel vm)
        {
            View(vm);
        }

        public void CloseView()
        {
        }

        public void ExecuteOrInvoke(Action method)
        {
            if (Dispatcher.CheckAccess())
                method();
            else
                Dispatcher.Invoke(method);
        }

        public WorldpayMerchantCredentialsUserControl GetWorldpayView()
        {
            return WorldpayUserControl;
        }
    }
}
