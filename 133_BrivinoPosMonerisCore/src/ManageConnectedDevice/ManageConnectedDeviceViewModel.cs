/*
 * Backs the connected-device dialog: serial number, ECR ID and selected COM port raise change
 * notifications, and four lazily built commands handle cancel, save, key exchange and auto-detect.
 * Save and key exchange pass the selected port and ECR ID to their controllers. Both share one
 * result check that either highlights invalid fields or closes the dialog. Auto-detect replaces
 * the port list and fills the fields from the detection result. Any change of selected port clears
 * DeviceDetected, so the flag stays true only until another port is chosen.
 */
using System.Windows.Input;
using Brivino.Gui.Mvvm;
using Brivino.Pos.Core.ComPorts;
using Brivino.Pos.Moneris.Core.DetectDevice;
using Brivino.Pos.Moneris.Core.ManageConnectedDevice.SaveDeviceSettings;
using Brivino.Pos.Moneris.Core.ManageConnectedDevice.SaveDeviceSettings.KeyExchange;

namespace Brivino.Pos.Moneris.Core.ManageConnectedDevice
{
    public class ManageConnectedDeviceViewModel : BaseViewModel
    {
        private string serialNumber;
        private string ecrId;
        private string selectedComPort;
        private bool highLightInvalidFields;
        private bool deviceDetected;
        private ICommand cancelCommand;
        private ICommand okCommand;
        private ICommand keyExchangeCommand;
        private ICommand detectDeviceCommand;

        /// <summary>
        /// Fields start empty so both validity properties begin false and the port list can be
        /// bound before any ports arrive.
        /// </summary>
        public ManageConnectedDeviceViewModel(IInvoker view) : base(view)
        {
            SerialNumber = string.Empty;
            EcrId = string.Empty;
            SelectedComPort = string.Empty;
            AvailableComPorts = new System.ComponentModel.BindingList<ComPortViewModel>();
        }

        public string SerialNumber
        {
            get { return serialNumber; }
            set
            {
                if (serialNumber != value)
                {
                    serialNumber = value;
                    NotifyPropertyChanged(nameof(SerialNumber));
                }
            }
        }

        public string EcrId
        {
            get { return ecrId; }
            set
            {
                if (ecrId != value)
                {
                    ecrId = value;
                    NotifyPropertyChanged(nameof(EcrId));
                    // IsEcrIdValid is derived from EcrId and has no setter, so bindings to it are
                    // only refreshed by this extra notification.
                    NotifyPropertyChanged(nameof(IsEcrIdValid));
                }
            }
        }
        public bool IsEcrIdValid
        {
            get { return !string.IsNullOrEmpty(EcrId); }
        }

        public string SelectedComPort
        {
            get { return selectedComPort; }
            set
            {
                if (selectedComPort != value)
                {
                    selectedComPort = value;
                    NotifyPropertyChanged(nameof(SelectedComPort));
                    NotifyPropertyChanged(nameof(IsSelectedComPortValid));
                    // Every port change, including one made by detection, resets the flag; callers
                    // that want it true must set it after the port.
                    DeviceDetected = false;
                }
            }
        }
        public bool IsSelectedComPortValid
        {
            get { return !string.IsNullOrEmpty(SelectedComPort); }
        }
        public bool HighlightInvalidFields
        {
            get { return highLightInvalidFields; }
            set
            {
                if (value != highLightInvalidFields)
                {
                    highLightInvalidFields = value;
                    NotifyPropertyChanged(nameof(HighlightInvalidFields));
                }
            }

        }

        public bool DeviceDetected
        {
            get { return deviceDetected; }
            set
            {
                if (deviceDetected != value)
                {
                    deviceDetected = value;
                    NotifyPropertyChanged(nameof(DeviceDetected));
                }
            }
        }

        public System.ComponentModel.BindingList<ComPortViewModel> AvailableComPorts { get; set; }

        public ICommand CancelCommand
        {
            get
            {
                // Built on first access and reused afterwards; the command receives the view as an
                // IClosable so it can close it.
                return cancelCommand ?? (cancelCommand = CommandFactory.Make<IClosable>(Cancel));
            }
        }

        private static void Cancel(IClosable view)
        {
            view.CloseView();
        }

        public ICommand OkCommand
        {
            get
            {
                return okCommand ?? (okCommand = CommandFactory.Make<IClosable>(Ok));
            }
        }

        private void Ok(IClosable view)
        {
            // The controller validates the port and ECR ID against the device before anything is
            // saved; SerialNumber is not passed and comes from the device instead.
            var updateDeviceResult = SaveDeviceSettingsController.Factory.Make().Execute(SelectedComPort, EcrId);

            CheckKeyExchangeResults(updateDeviceResult, view);
        }

        public ICommand KeyExchangeCommand
        {
            get
            {
                return keyExchangeCommand ?? (keyExchangeCommand = CommandFactory.Make<IClosable>(KeyExchange));
            }
        }

        private void KeyExchange(IClosable owner)
        {
            var updateDeviceResult = KeyExchangeController.Factory.Make().Execute(SelectedComPort, EcrId);

            CheckKeyExchangeResults(updateDeviceResult, owner);
        }

        /// <summary>
        /// Only two results are acted on; any other, such as Error, leaves the dialog open and the
        /// highlight unchanged.
        /// </summary>
        private void CheckKeyExchangeResults(UpdateDeviceResult updateDeviceResult, IClosable owner)
        {
            switch (updateDeviceResult)
            {
                case UpdateDeviceResult.InvalidDeviceSettings:
                    HighlightInvalidFields = true;
                    break;
                case UpdateDeviceResult.NoError:
                    owner.CloseView();
                    break;
            }
        }

        public ICommand DetectDeviceCommand
        {
            get
            {
                return detectDeviceCommand ?? (detectDeviceCommand = CommandFactory.Make(DetectDevice));
            }
        }

        private void DetectDevice()
        {
            var results = DetectDeviceController.Factory.Make().Execute();

            // A None result leaves every field as it was; any other result, even one short of
            // Completed, overwrites port, list, serial number and ECR ID.
            if (results.Result != DetectDeviceResults.DetectDeviceResult.None)
            {
                // Assigned before DeviceDetected, because setting the port clears that flag.
                SelectedComPort = results.ComPortDeviceIsOn;
                UpdateComPorts(results.AvailableComPorts);
                SerialNumber = results.SerialNumber;
                EcrId = results.EcrId;
                DeviceDetected = results.Result == DetectDeviceResults.DetectDeviceResult.Completed;
            }
        }

        private void UpdateComPorts(System.Collections.Generic.IEnumerable<ComPortViewModel> comPorts)
        {
            // Notifications are suppressed while rebuilding so bound controls get one reset at the
            // end instead of an event per add.
            AvailableComPorts.RaiseListChangedEvents = false;
            AvailableComPorts.Clear();
            foreach (var comPort in comPorts)
            {
                AvailableComPorts.Add(comPort);
            }
            AvailableComPorts.RaiseListChangedEvents = true;
            AvailableComPorts.ResetBindings();
        }
    }
}
