/*
 * Code-behind for the control that PaymentSettingsView places under its "Import Settings" tab.
 * Bind or View makes the OnlinePaymentSettingsViewModel the DataContext, the Save button runs its
 * SaveCommand, and GetViewModel hands the same instance back to callers. CloseView leaves the
 * control open. Instead, it finds the hosting window by walking up from the visual parent and
 * copies a value from this view model onto that window's view model.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Rallato.PaymentImport.ImportSettings;
using Brivino.Gui.Mvvm;

namespace Rallato.PaymentSettings.UI
{
    public partial class OnlinePaymentSettingsUserControl : IOnlinePaymentSettingsUserControl
    {
        /// <summary>
        /// This is null until Bind or View has set DataContext, because it casts DataContext afresh
        /// on each read.
        /// </summary>
        private OnlinePaymentSettingsViewModel viewModel => (OnlinePaymentSettingsViewModel)DataContext;

        public OnlinePaymentSettingsUserControl()
        {
            InitializeComponent();
        }

        public void Bind(OnlinePaymentSettingsViewModel vm)
        {
            DataContext = vm;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            viewModel.SaveCommand.Execute(this);
        }
        
        public void View(OnlinePaymentSettingsViewModel vm)
        {
            Bind(vm);
        }

        public void ViewModeless(OnlinePaymentSettingsViewModel vm)
        {
            throw new NotImplementedException();
        }

        public void CloseView()
        {
            // Updates the "Show Warning Icon For Import Settings" flag of the
            // payment settings window hosting this control.
            try
            {
                // The first Window among the parent and its ancestors is cast to
                // PaymentSettingsView, and the flag is copied only when that window's DataContext
                // is a PaymentSettingsViewModel. Any exception on the way is swallowed by the
                // catch below, which leaves the flag as it was; this includes an
                // InvalidCastException when the window is another type.
                if (((PaymentSettingsView)DependencyObjectHelper.GetSelfAndAncestors(VisualParent).FirstOrDefault(a => a is Window))?.DataContext is PaymentSettingsViewModel model)
                    model.ShowWarningIconForImportSettings =
                        viewModel.TabItemShowWarningIconForImportSettings;
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Runs the action synchronously, on the UI thread through the dispatcher when called from another thread.
        /// </summary>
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

        public OnlinePaymentSettingsViewModel GetViewModel()
        {
            return viewModel;
        }
    }
}
