/*
 * WPF window implementing IUnfiledPreviewView: View sets the view model as data context and shows
 * the window modally, while ViewModeless does the same without blocking.
 */
using Document.Presentation.Core;
using Document.Presentation.ViewModels;
using Brivino.Gui.Mvvm;
using System.Windows;

namespace Document.Presentation.Views
{
    public partial class UnfiledPreviewView : Window, IView<UnfiledPreviewViewModel>, IUnfiledPreviewView
    {
        public UnfiledPreviewView()
        {
            InitializeComponent();
        }

        public void View(UnfiledPreviewViewModel vm)
        {
            DataContext = vm;
            ShowDialog();
        }

        public void ViewModeless(UnfiledPreviewViewModel vm)
        {
            DataContext = vm;
            Show();
        }
        public void CloseView()
        {
            Close();
        }
        /// <summary>
        /// Runs the action on this window's UI thread: directly if already there, otherwise through
        /// Dispatcher.Invoke, which blocks the caller until it completes.
        /// </summary>
        public void ExecuteOrInvoke(System.Action method)
        {
            if (Dispatcher.CheckAccess())
            {
                method.Invoke();
            }
            else
            {
                Dispatcher.Invoke(method);
            }
        }
    }
}
