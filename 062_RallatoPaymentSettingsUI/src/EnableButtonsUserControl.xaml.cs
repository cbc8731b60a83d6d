/*
 * Forwards each button click in this control to a matching command on the
 * QuickBillSettingsViewModel taken from DataContext, passing the control itself as the command
 * parameter. The control never sets a DataContext itself, so it depends on inheriting one of that
 * type from its host. The cast in ViewModel throws if the inherited type differs.
 */
using System.Windows;
using System.Windows.Controls;
using Pelnero.BillingStatements.Settings;

namespace Rallato.PaymentSettings.UI
{
    public partial class EnableButtonsUserControl : UserControl
    {
        private QuickBillSettingsViewModel ViewModel => (QuickBillSettingsViewModel)DataContext;

        public EnableButtonsUserControl()
        {
            InitializeComponent();
        }

        private void ButtonInfo_OnClick(object sender, RoutedEventArgs e)
        {
            ViewModel.InformationLinkCommand.Execute(this);
        }

        private void ButtonEnableEmail_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.EnableEstatementsCommand.Execute(this);
        }

        private void ButtonEnableMail_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.EnableMailedStatementsCommand.Execute(this);
        }

        private void ButtonEnableText_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.EnableTextStatementsCommand.Execute(this);
        }
    }
}
