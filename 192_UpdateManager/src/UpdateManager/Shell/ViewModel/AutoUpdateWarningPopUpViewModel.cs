/*
 * Backs a pop-up that asks whether automatic major/minor downloads stay on, and it stays hidden
 * until Show is called. Each button command writes the choice into the shared
 * AutomaticUpdateViewModel instance, runs that instance's AutoDownloadMajorMinorCommand, hides the
 * pop-up and then clears both choice flags.
 */
using System.Windows;
using System.Windows.Input;
using RelayCommand = Rallato.Controls.WPF.MVVM.RelayCommand;
using Rallato.Updater.Core.Proxy;
using UpdateManager.Shell.ViewModel.BaseClasses;

namespace UpdateManager.Shell.ViewModel
{
    public class
        AutoUpdateWarningPopUpViewModel : BaseViewModel
    {
        /// <summary>
        /// Collapsed by default, so nothing appears until Show runs.
        /// </summary>
        private Visibility _visibility = Visibility.Collapsed;

        private ICommand _turnItOffCommand;

        private ICommand _KeepItOnCommand;

        public ICommand TurnItOffCommand
        {
            get { return _turnItOffCommand ?? (_turnItOffCommand = new RelayCommand(TurnItOffExecute)); }
        }

        public ICommand KeepItOnCommand
        {
            get { return _KeepItOnCommand ?? (_KeepItOnCommand = new RelayCommand(KeepItOnExecute)); }
        }

        public bool IsKeepItOn { get; set; }
        public bool IsTurnItOff { get; set; }

        public Visibility Visibility
        {
            get
            {
                return _visibility;
            }

            set
            {
                // Assigning the current value again returns early, so a no-op change raises no
                // PropertyChanged.
                if (value == _visibility)
                {
                    return;
                }

                _visibility = value;

                RaisePropertyChanged("Visibility");
            }
        }

        public void Hide()
        {
            Visibility = Visibility.Collapsed;
        }

        public void Show()
        {
            Visibility = Visibility.Visible;
        }

        /// <summary>
        /// The enabled flag is written before the command executes, so the command runs with the
        /// new value already in place. IsKeepItOn and IsTurnItOff are set only for the length of
        /// this call, and both are false afterwards.
        /// </summary>
        private void TurnItOffExecute(object obj)
        {
            IsKeepItOn = false;
            IsTurnItOff = true;
            AutomaticUpdateViewModel.Instance.IsAutoDownloadMajorMinorEnabled = false;
            AutomaticUpdateViewModel.Instance.AutoDownloadMajorMinorCommand.Execute(obj);
            Hide();
            IsKeepItOn = IsTurnItOff = false;
        }

        private void KeepItOnExecute(object obj)
        {
            IsKeepItOn = true;
            IsTurnItOff = false;
            AutomaticUpdateViewModel.Instance.IsAutoDownloadMajorMinorEnabled = true;
            AutomaticUpdateViewModel.Instance.AutoDownloadMajorMinorCommand.Execute(obj);
            Hide();
            IsKeepItOn = IsTurnItOff = false;
        }
    }
}
