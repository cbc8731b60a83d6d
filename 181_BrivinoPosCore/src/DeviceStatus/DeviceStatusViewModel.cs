/*
 * Holds the observable state of the PINpad status window: status text, instructions, amount,
 * patient or guarantor line, which of three icons shows, and an optional user input area with a
 * button. Every setter raises its change notification while holding SyncRoot, so notifications
 * from different threads are raised one at a time. Some setters skip the notification when the
 * value is unchanged, while others always raise it. SetDeviceIcon keeps exactly one icon flag on,
 * and CloseCommand runs whatever action was last registered.
 */
using System;
using System.Windows.Input;
using Brivino.Gui.Mvvm;

namespace Brivino.Pos.Core.DeviceStatus
{
    public class DeviceStatusViewModel : BaseViewModel
    {
        public enum DeviceStatusIcon
        {
            ProgressBar,
            CreditCard,
            ManualCard
        }

        private string _deviceStatus;
        private string _userInstructions;
        private string _amount;
        private bool _showAmount;
        private string _patientguarantor;
        private bool _showPatientOrGuarantor;
        private bool _showDeviceStatusProgressBar;
        private bool _showDeviceStatusCreditCardIcon;
        private bool _showDeviceStatusManualCardIcon;
        private bool _showUserInput;
        private string _UserInputText;
        private string userInputButtonText;
        /// <summary>
        /// Built on the first read of CloseCommand and reused afterwards.
        /// </summary>
        private ICommand closeCommand;
        /// <summary>
        /// Null until SetUserInputButtonCommand is called, and Close does nothing while it stays
        /// null.
        /// </summary>
        private Action UserInputButtonCommand;

        /// <summary>
        /// The presenter passes null here and attaches the real view later through SetInvoker.
        /// </summary>
        public DeviceStatusViewModel(IInvoker view)
            : base(view)
        {
            SyncRoot = new object();
        }

        /// <summary>
        /// Exposes the base SetInvoker, so the presenter can attach a view after construction.
        /// </summary>
        public void SetInvoker(IInvoker invoker)
        {
            base.SetInvoker(invoker);
        }

        /// <summary>
        /// Lock taken around every change notification raised by this class.
        /// </summary>
        public object SyncRoot { get; }

        public string DeviceStatus
        {
            get { return _deviceStatus; }
            set
            {
                // Setting the same text again raises no notification, because string == compares
                // contents.
                if (value == _deviceStatus)
                {
                    return;
                }

                _deviceStatus = value;
                NotifyPropertyChangedWithLock("DeviceStatus");
            }
        }

        public string UserInstructions
        {
            get { return _userInstructions; }
            set
            {
                if (value == _userInstructions)
                {
                    return;
                }

                _userInstructions = value;
                NotifyPropertyChangedWithLock("UserInstructions");
            }
        }

        /// <summary>
        /// Has no equality check, so every set raises a notification even with the same value.
        /// ShowAmount, PatientOrGuarantor, ShowPatientOrGuarantor and ShowUserInput behave the same
        /// way.
        /// </summary>
        public string Amount
        {
            get { return _amount; }
            set
            {
                _amount = value;
                NotifyPropertyChangedWithLock("Amount");
            }
        }

        public bool ShowAmount
        {
            get { return _showAmount; }
            set
            {
                _showAmount = value;
                NotifyPropertyChangedWithLock("ShowAmount");
            }
        }

        public string PatientOrGuarantor
        {
            get { return _patientguarantor; }
            set
            {
                _patientguarantor = value;
                NotifyPropertyChangedWithLock("PatientOrGuarantor");
            }
        }

        public bool ShowPatientOrGuarantor
        {
            get { return _showPatientOrGuarantor; }
            set
            {
                _showPatientOrGuarantor = value;
                NotifyPropertyChangedWithLock("ShowPatientOrGuarantor");
            }
        }

        /// <summary>
        /// Turns one icon flag on and the other two off. A value outside the enum matches no case
        /// and leaves all three flags as they were.
        /// </summary>
        public void SetDeviceIcon(DeviceStatusIcon value)
        {
            switch (value)
            {
                case DeviceStatusIcon.ProgressBar:
                    ShowProgressBarIcon();
                    break;
                case DeviceStatusIcon.CreditCard:
                    ShowCreditCardIcon();
                    break;
                case DeviceStatusIcon.ManualCard:
                    ShowManualCardIcon();
                    break;
            }
        }

        /// <summary>
        /// Because each flag setter skips unchanged values, switching from the card icon to the
        /// progress bar raises only two notifications, not three.
        /// </summary>
        private void ShowProgressBarIcon()
        {
            ShowDeviceStatusProgressBar = true;
            ShowDeviceStatusCreditCardIcon = false;
            ShowDeviceStatusManualCardIcon = false;
        }

        private void ShowCreditCardIcon()
        {
            ShowDeviceStatusProgressBar = false;
            ShowDeviceStatusCreditCardIcon = true;
            ShowDeviceStatusManualCardIcon = false;
        }

        private void ShowManualCardIcon()
        {
            ShowDeviceStatusProgressBar = false;
            ShowDeviceStatusCreditCardIcon = false;
            ShowDeviceStatusManualCardIcon = true;
        }

        public bool ShowDeviceStatusProgressBar
        {
            get { return _showDeviceStatusProgressBar; }
            set
            {
                if (value == _showDeviceStatusProgressBar)
                {
                    return;
                }

                _showDeviceStatusProgressBar = value;
                NotifyPropertyChangedWithLock("ShowDeviceStatusProgressBar");
            }
        }

        public bool ShowDeviceStatusCreditCardIcon
        {
            get { return _showDeviceStatusCreditCardIcon; }
            set
            {
                if (value == _showDeviceStatusCreditCardIcon)
                {
                    return;
                }

                _showDeviceStatusCreditCardIcon = value;
                NotifyPropertyChangedWithLock("ShowDeviceStatusCreditCardIcon");
            }
        }

        public bool ShowDeviceStatusManualCardIcon
        {
            get { return _showDeviceStatusManualCardIcon; }
            set
            {
                if (value == _showDeviceStatusManualCardIcon)
                {
                    return;
                }

                _showDeviceStatusManualCardIcon = value;
                NotifyPropertyChangedWithLock("ShowDeviceStatusManualCardIcon");
            }
        }

        public bool ShowUserInput
        {
            get { return _showUserInput; }
            set
            {
                _showUserInput = value;
                NotifyPropertyChangedWithLock("ShowUserInput");
            }
        }

        public string UserInputText
        {
            get { return _UserInputText; }
            set
            {
                if (value == _UserInputText)
                {
                    return;
                }

                _UserInputText = value;
                NotifyPropertyChangedWithLock("UserInputText");
            }
        }

        public string UserInputButtonText
        {
            get { return userInputButtonText; }
            set
            {
                if (userInputButtonText == value)
                {
                    return;
                }

                userInputButtonText = value;
                NotifyPropertyChangedWithLock("UserInputButtonText");
            }
        }

        /// <summary>
        /// Creates the command through CommandFactory on first access, typed for an IClosable
        /// parameter, and caches it in closeCommand.
        /// </summary>
        public ICommand CloseCommand
        {
            get
            {
                return closeCommand ?? (closeCommand = CommandFactory.Make<IClosable>(Close));
            }
        }

        /// <summary>
        /// Runs the registered action if there is one; with none registered, the button does
        /// nothing.
        /// </summary>
        private void Close(IClosable parent)
        {
            if (UserInputButtonCommand != null)
            {
                UserInputButtonCommand();
            }
        }

        public void SetUserInputButtonCommand(Action action)
        {
            UserInputButtonCommand = action;
        }

        /// <summary>
        /// The field write in each setter happens before this call and outside the lock; only the
        /// notification itself is serialized.
        /// </summary>
        private void NotifyPropertyChangedWithLock(string propertyName)
        {
            lock (SyncRoot)
            {
                NotifyPropertyChanged(propertyName);
            }
        }
    }
}
