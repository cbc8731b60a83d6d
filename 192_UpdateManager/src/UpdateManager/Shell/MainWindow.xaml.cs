/*
 * Main window that loads its XAML layout and binds to its own new MainWindowViewModel, set as the
 * data context on construction. Dispose releases nothing.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace UpdateManager.Shell
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window, IDisposable
    {
        #region Constructors and destructors


        public MainWindow()
        {
            this.InitializeComponent();
            this.DataContext = new MainWindowViewModel();
        }

        #endregion


        #region IDisposable Methods

        public void Dispose()
        {

        }

        #endregion
    }
}
