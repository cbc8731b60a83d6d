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

        /// <summary>
        /// Sets the view model as DataContext and then blocks in ShowDialog until the window
        /// closes.
        /// </summary>
        public void View(object vm)
        {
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
        /// Runs the action on the calling thread either way; nothing is marshalled through the
        /// Dispatcher.
        /// </summary>
        public void ExecuteOrInvoke(Action method)
        {
            if (!Dispatcher.CheckAccess())
            {
                method?.Invoke();
            }
            else
            {
                method.Invoke();
            }
        }
    }
}
