using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using RelayCommand = Rallato.Controls.WPF.MVVM.RelayCommand;
using Rallato.Updater.Core.Proxy;
using UpdateManager.Core.Logging;
using UpdateManager.Core.Utils;

namespace UpdateManager.Notification.Shell.ViewModel
{
    /// <summary>
    ///     Class NotifyAutoUpdatedEnabledViewModel.
    /// </summary>
    internal class NotifyAutoUpdatesEnabledViewModel : BaseViewModel, INotifyPropertyChanged
    {
        private ICommand _viewCommand;
        private ICommand _closeCommand;
        private bool _isUpdateManagerOpened;

        /// <summary>
        ///     Gets the view command.
        /// </summary>
        /// <value>The view command.</value>
        public ICommand ViewCommand
        {
            get { return _viewCommand ?? (_viewCommand = new RelayCommand(ViewUpdate, CanViewUpdate)); }
        }

        /// <summary>
        ///     Gets the close command.
        /// </summary>
        /// <value>The close command.</value>
        public ICommand CloseCommand
        {
            get { return _closeCommand ?? (_closeCommand = new RelayCommand(CloseNotification, CanCloseNotification)); }
        }

        /// <summary>
        ///     Constructor
        /// </summary>
        public NotifyAutoUpdatesEnabledViewModel()
        {
            if (IsDesignMode)
            {
                return;
            }

            //Does a check if UM is already open in pelnero
            var processArray = Process.GetProcessesByName("UpdateManager");
            // Any UpdateManager process counts, whichever user owns it.
            if (processArray.Length > 0)
            {
                IsUpdateManagerOpened = true;
            }
        }

        /// <summary>
        /// Views the update.
        /// </summary>
        /// <param name="obj">The object.</param>
        private void ViewUpdate(object obj)
        {
            string umPath;
            if (FileFinderHelper.TryFindFile("UpdateManager.exe", out umPath))
            {
                // The executable is started only when its signature check passes; otherwise
                // nothing is launched.
                if (CertValidator.CertificateChecker.EnsureFileIsProperlySigned(umPath, false))
                {
                    LogExt.TraceLog(this, "Launch UpdateManager");

                    //Open up UpdateManager
                    Process.Start(umPath, "/settings");
                }
            }
            (obj as Window)?.Hide();
        }

        private bool CanViewUpdate(object obj)
        {
            return true;
        }

        /// <summary>
        /// Gets or sets the icon.
        /// </summary>
        /// <value>The icon.</value>
        public object Icon { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is update manager opened.
        /// </summary>
        public bool IsUpdateManagerOpened
        {
            get { return _isUpdateManagerOpened; }
            set
            {
                _isUpdateManagerOpened = value;
                RaisePropertyChanged("IsUpdateManagerOpened");
            }
        }

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>The title.</value>
        public string Title { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        #region Commands Implementation

        private bool CanCloseNotification(object obj)
        {
            return true;
        }

        private void CloseNotification(object obj)
        {
            (obj as Window)?.Hide();
        }

        #endregion Commands Implementation

        protected virtual void RaisePropertyChanged([CallerMemberName] String propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
