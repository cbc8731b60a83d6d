using System;
using System.Windows;
using Rallato.RequestToPay.Settings;
using Rallato.WorldpaySettings;

namespace Rallato.PaymentSettings.UI
{
    /// <summary>
    /// The Request to Pay tab of the payment settings window (231's IRequestToPaySettingsUserControl),
    /// laid out as the Practice Pay tab: the Worldpay credentials view above the Save button.
    /// </summary>
    public partial class RequestToPaySettingsUserControl : IRequestToPaySettingsUserControl
    {
        private WorldpayMerchantCredentialsUserControl worldpayUserControl;
        private RequestToPaySettingsViewModel viewModel => (RequestToPaySettingsViewModel)DataContext;

        public RequestToPaySettingsUserControl()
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

        public RequestToPaySettingsViewModel GetViewModel()
        {
            return viewModel;
        }

        public void View(RequestToPaySettingsViewModel vm)
        {
            DataContext = vm;
            TextDorroRixNotEnabled.Visibility = vm.DorroRixNotEnabled > 0 ? Visibility.Visible : Visibility.Collapsed;
        }

        public void ViewModeless(RequestToPaySettingsViewModel vm)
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
