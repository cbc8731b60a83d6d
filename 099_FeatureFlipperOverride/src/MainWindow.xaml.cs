/*
 * WPF window acting as the view: View stores the view model, makes it the data context for
 * bindings and opens the window modally, returning only when it closes.
 */
using System;
using System.Windows.Controls;
using Brivino.Gui.Mvvm;
using System.Windows;

namespace FeatureFlipperOverride
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window, IView<IFeatureFlipperOverrideViewModel>
    {
        private IFeatureFlipperOverrideViewModel viewModel;

        public MainWindow()
        {
            this.InitializeComponent();
        }

        public void CloseView()
        {
            this.Close();
        }

        public void ExecuteOrInvoke(Action method)
        {
            // Runs the action synchronously on the calling thread, without dispatching.
            method();
        }

        public void View(IFeatureFlipperOverrideViewModel vm)
        {
            viewModel = vm;
            this.DataContext = viewModel;
            this.ShowDialog();
        }

        public void ViewModeless(IFeatureFlipperOverrideViewModel vm)
        {
            // Only modal display is supported.
            throw new NotSupportedException();
        }
    }
}
