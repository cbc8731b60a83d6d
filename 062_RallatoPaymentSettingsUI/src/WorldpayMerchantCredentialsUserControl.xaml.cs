using System;
using System.Windows;
using Rallato.WorldpaySettings;

namespace Rallato.PaymentSettings.UI
{
    /// <summary>
    /// The Worldpay merchant credentials view (184's IWorldpaySettingsUserControl) that the Practice Pay,
    /// QuickBill and Request to Pay tabs put above their own settings.
    /// </summary>
    public partial class WorldpayMerchantCredentialsUserControl : IWorldpaySettingsUserControl
    {
        private WorldpaySettingsViewModel viewModel => (WorldpaySettingsViewModel)DataContext;

        public WorldpayMerchantCredentialsUserControl()
        {
            InitializeComponent();
        }

        public void View(WorldpaySettingsViewModel vm)
        {
            if (DataContext is WorldpaySettingsViewModel old)
                old.UpdatePasswordEvent -= UpdatePassword;
            DataContext = vm;
            vm.UpdatePasswordEvent += UpdatePassword;
            UpdatePassword(vm.AccountTokenText);
        }

        public void ViewModeless(WorldpaySettingsViewModel vm)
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

        public WorldpaySettingsViewModel GetViewModel()
        {
            return viewModel;
        }

        // The password box is not bound: the view model pushes the token through UpdatePasswordEvent.
        private void UpdatePassword(string token)
        {
            if (PasswordBoxAccountToken.Password != (token ?? string.Empty))
                PasswordBoxAccountToken.Password = token ?? string.Empty;
        }

        private void PasswordBoxAccountToken_OnPasswordChanged(object sender, RoutedEventArgs e)
        {
            if (viewModel != null)
                viewModel.AccountTokenText = PasswordBoxAccountToken.Password;
        }
    }
}
