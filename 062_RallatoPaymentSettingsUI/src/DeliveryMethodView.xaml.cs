/*
 * Modal dialog code-behind whose buttons forward to commands on the
 * LaunchDeliveryMethodDialogViewModel held in DataContext. View sets that DataContext and then
 * blocks in ShowDialog. CloseView closes the window, which ends the ShowDialog call made in View.
 * The hyperlink does not go through the view model; it runs a controller made by a factory. The
 * button handlers pass the window itself as the command parameter.
 */
using System;
using System.Windows;
using Pelnero.BillingStatements.DeliveryMethodDialog;
using Pelnero.BillingStatements.Settings;
using Brivino.Gui.Mvvm;

namespace Rallato.PaymentSettings.UI
{
    public partial class DeliveryMethodView : IDeliveryMethodView
    {
        /// <summary>
        /// This property casts DataContext on every read rather than caching it, so it always
        /// reflects the current DataContext. If the DataContext is of another type, the cast
        /// throws.
        /// </summary>
        private LaunchDeliveryMethodDialogViewModel viewModel => (LaunchDeliveryMethodDialogViewModel) DataContext;

        public DeliveryMethodView()
        {
            InitializeComponent();
        }

        private void Hyperlink_OnClick(object sender, RoutedEventArgs e)
        {
            OpenTextConsentController.Factory.Make().Execute();
        }
        
        public void View(LaunchDeliveryMethodDialogViewModel vm)
        {
            this.DataContext = vm;
            this.ShowDialog();
        }

        public void ViewModeless(LaunchDeliveryMethodDialogViewModel vm)
        {
            throw new NotImplementedException();
        }

        public void CloseView()
        {
            Close();
        }

        /// <summary>
        /// The first branch runs the action on the Dispatcher thread, the second directly on the
        /// current thread; only the first tolerates a null action.
        /// </summary>
        public void ExecuteOrInvoke(Action method)
        {
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.Invoke(() => method?.Invoke());
            }
            else
            {
                method.Invoke();
            }
        }

        private void ButtonConsentHistory_OnClick(object sender, RoutedEventArgs e)
        {
            viewModel.OpenConsentHistoryCommand.Execute(this);
        }

        private void ButtonOk_OnClick(object sender, RoutedEventArgs e)
        {
            viewModel.OkCommand.Execute(this);
        }
    }
}
