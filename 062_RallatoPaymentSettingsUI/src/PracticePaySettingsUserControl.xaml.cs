/*
 * User control that puts a Worldpay merchant credentials control at the top of its own panel and
 * saves both through the PracticePaySettingsViewModel in DataContext. The WorldpayUserControl
 * getter creates the credentials control once and reuses it. As a result, the constructor,
 * GetWorldpayView and the Save handler all use the same instance, and that instance is the one
 * PaymentSettingsView hands to its view model.
 */
using System.Windows;
using System.Windows.Controls;
using Pelnero.BillingStatements.Settings;
using Rallato.PaymentSettings.PracticePaySettings;
using Brivino.Gui.Mvvm;
using Rallato.WorldpaySettings;

namespace Rallato.PaymentSettings.UI
{
    public partial class PracticePaySettingsUserControl : IPracticePaySettingsUserControl
    {
        private WorldpayMerchantCredentialsUserControl worldpayUserControl;
        private PracticePaySettingsViewModel viewModel => (PracticePaySettingsViewModel) DataContext;

        public PracticePaySettingsUserControl()
        {
            // InitializeComponent must run first so that StackPanelMain exists. Inserting at index
            // 0 places the credentials control above the content defined in XAML.
            InitializeComponent();

            // Prepend Worldpay User Control
            StackPanelMain.Children.Insert(0, WorldpayUserControl);
        }

        public WorldpayMerchantCredentialsUserControl WorldpayUserControl
        {
            // Built on the first read, then returned unchanged on every later read.
            get => worldpayUserControl ?? (worldpayUserControl = new WorldpayMerchantCredentialsUserControl() {Name = "WorldpayMerchantCredentialsUserControl"});
        }

        private void ButtonSave_Click(object sender, RoutedEventArgs e)
        {
            // One parameter object carries both the credentials control and this control to the
            // Save command.
            viewModel.SaveCommand.Execute(new SaveWorldpayParameters {WorldpaySettingsUserControl =  WorldpayUserControl, ParentUserControl = this}) ;
        }

        public void Bind(PracticePaySettingsViewModel vm)
        {
            DataContext = vm;
        }

        public PracticePaySettingsViewModel GetViewModel()
        {
            return viewModel;
        }
        
        public void View(PracticePaySettingsViewModel vm)
        {
            Bind(vm);
        }

        public void ViewModeless(PracticePaySettingsViewModel vm)
        {
            throw new System.NotImplementedException();
        }

        public void CloseView()
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Runs the action on the dispatcher's thread, invoking it there when called from another thread.
        /// </summary>
        public void ExecuteOrInvoke(System.Action method)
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

        public WorldpayMerchantCredentialsUserControl GetWorldpayView()
        {
            return WorldpayUserControl;
        }
    }
}
