/*
 * Drives a native dialog embedded in the page. Saving sends a save command to the dialog window
 * and maps the Win32 last-error value to success, showing an error indicator on failure, while
 * undo reloads the page after hiding that indicator.
 */
using CalnoVan.BaseClasses;
using Rallato.Common.WinInvoke;
using System;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Input;

namespace CalnoVan.ViewModel.BasicModels
{
    /// <summary>
    /// Pseudo extented page view model
    /// </summary>
    public abstract class UndoPageViewModelBase : EmbeddedPageViewModelBase, IUndoPageViewModel
    {
        public enum PreferencesTabType
        {
            General = 1, 
            Print = 2
        }

        /// <summary>
        /// Command identifier passed as wParam of WM_COMMAND to ask the embedded dialog to save.
        /// </summary>
        protected const int IDD_SAVE_FROM_WIZARD = 3050;

        private const UInt32 WM_COMMAND = 0x0111;

        /// <summary>
        /// Simple command for setup undo
        /// </summary>
        public ICommand UndoSetupCommand
        {
            get
            {
                return new RelayCommand(this.UndoSetupCommandImpl);
            }
        }

        private void UndoSetupCommandImpl()
        {
            LoadDataImplementation();
        }

        /// <summary>
        /// Override default implementation
        /// </summary>
        protected override void LoadDataImplementation()
        {
            // Clear any error indicator left by a failed save before the base class reloads.
            ErrorProvider = Visibility.Collapsed;
            base.LoadDataImplementation();
        }

        /// <summary>
        /// Code to invoke save data in the embedded dialog
        /// </summary>
        /// <returns>true if saving succeeded, otherwise - false</returns>
        public override bool SaveData()
        {
            Win32.SendMessage(Dialog, WM_COMMAND, IDD_SAVE_FROM_WIZARD, 0);
            // Success is judged only by the thread's last Win32 error being zero after the message
            // returns; the message's own return value is not used.
            int lastError = System.Runtime.InteropServices.Marshal.GetLastWin32Error();
            bool success = lastError == 0;
            if (!success)
            {
                Console.WriteLine("Win32 error: " + lastError);
                ErrorProvider = Visibility.Visible;
            }
            return success;
        }

        private Visibility _errorProvider;
        public Visibility ErrorProvider
        {
            get
            {
                return _errorProvider;
            }
            private set
            {
                _errorProvider =  value;
                RaisePropertyChanged("ErrorProvider");
            }
        }
    }
}
