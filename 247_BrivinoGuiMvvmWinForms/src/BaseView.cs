/*
 * Shows a form for a view model, either modally or modeless, after storing the model and running
 * the overridable Bind step. Every public entry point goes through ExecuteOrInvoke so that its
 * work runs on the form's UI thread.
 */
using System;
using System.Windows.Forms;

namespace Brivino.Gui.Mvvm.WinForms
{
    public class BaseView<TViewModel> : Form, IView<TViewModel>
    {
        protected TViewModel ViewModel;

        public void View(TViewModel vm)
        {
            ExecuteOrInvoke(()=>
            {
                Setup(vm);
                ShowDialog();
            });
        }

        public void ViewModeless(TViewModel vm)
        {
            ExecuteOrInvoke(() =>
            {
                Setup(vm);
                Show();
            });
        }

        public void ExecuteOrInvoke(Action method)
        {
            if (InvokeRequired)
            {
                // BeginInvoke queues the work without waiting, so a caller on another thread
                // returns before the dialog closes.
                BeginInvoke(method);
                return;
            }

            method();
        }


        protected void Setup(TViewModel vm)
        {
            ViewModel = vm;
            Bind();
        }

        protected virtual void Bind()
        {
        }

        public void CloseView()
        {
            ExecuteOrInvoke(Close);
        }
    }
}
