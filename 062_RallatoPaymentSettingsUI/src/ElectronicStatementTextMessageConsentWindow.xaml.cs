/*
 * Window code-behind whose View call opens the window as a modal dialog through ShowDialog. The
 * calling code waits there until the user closes the window.
 */
using System;
using System.Windows;
using Brivino.Gui.Mvvm;

namespace Rallato.PaymentSettings.UI
{
    public partial class ElectronicStatementTextMessageConsentWindow : IElectronicStatementTextMessageConsentWindow
    {
        public ElectronicStatementTextMessageConsentWindow()
        {
            InitializeComponent();
        }

        public void View(object vm)
        {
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

        public void ExecuteOrInvoke(Action method)
        {
            throw new NotImplementedException();
        }
    }
}
