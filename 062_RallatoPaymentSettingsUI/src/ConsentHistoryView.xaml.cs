/*
 * Window code-behind that shows a view model modally: View makes the object the DataContext that
 * the XAML bindings read from, then blocks in ShowDialog until the window closes. ExecuteOrInvoke
 * lets code on another thread run an action against the window.
 */
using System;
using System.Windows;
using Pelnero.BillingStatements.DeliveryMethodDialog;
using Brivino.Gui.Mvvm;

namespace Rallato.PaymentSettings.UI
{
    public partial class ConsentHistoryView : IConsentHistoryView
    {
        public ConsentHistoryView()
        {
            InitializeComponent();
        }

        public void View(object vm)
        {
            // DataContext is assigned before ShowDialog so bindings already see the view model
            // when the modal loop starts.
            DataContext = vm;
            ShowDialog();
        }

        public void ViewModeless(object vm)
        {
            throw new NotImplementedException();
        }

        public void CloseView()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Runs the action directly on the UI thread; from any other thread it is marshalled
        /// through the Dispatcher.
        /// </summary>
        public void ExecuteOrInvoke(Action method)
        {
            if (!Dispatcher.CheckAccess())
            {
                if (method != null) Dispatcher.Invoke(method);
            }
            else
            {
                method.Invoke();
            }
        }
    }
}
