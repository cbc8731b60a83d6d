/*
 * Backs the lane settings form. It holds the editable values and exposes validity flags that the
 * view binds to. The save command sends this view model to the create or the update controller,
 * depending on IsNewLane. The edited text fields raise change notifications for themselves and for
 * the flags derived from them, so bindings refresh without extra calls. A failed save keeps the
 * form open and turns on highlighting of invalid settings; a successful save closes the view
 * passed to the command.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Brivino.Pos.Core;
using Brivino.Gui.Mvvm;
using Brivino.Core.Entities;
using Brivino.Pos.Core.ComPorts;
using Brivino.Pos.Entities;
using Brivino.Pos.Worldpay.Core.ConnectedDevices.UsbConnectedDevices.SaveSettings;

namespace Brivino.Pos.Worldpay.Core.ConnectedDevices.UsbConnectedDevices
{
    public class ManageConnectedDeviceViewModel : BaseViewModel
    {
        private string description;
        private string idleScreenMessage;
        private bool showHighlightingOfInvalidSettings;
        private ICommand saveDeviceCommand;

        public ManageConnectedDeviceViewModel(IInvoker invoker): base(invoker)
        {
        }
        
        public string Description
        {
            get { return description; }
            set
            {
                // An equal value returns early, so no notifications fire. DescriptionIsValid is
                // announced as well, because it is computed from Description.
                if (description == value) return;
                description = value;
                NotifyPropertyChanged("Description");
                NotifyPropertyChanged("DescriptionIsValid");
            }
        }

        public bool DescriptionIsValid => !string.IsNullOrWhiteSpace(Description);

        public string SelectedPinPadDriver { get; set; }

        public BindingList<PinPad> AvailablePinPads { get; set; }

        public BindingList<ComPortViewModel> ComPorts { get; set; }

        /// <summary>
        /// A plain auto-property, so a change raises no notification and SelectedComPortIsValid is
        /// not re-announced.
        /// </summary>
        public string SelectedComPort { get; set; }

        public bool SelectedComPortIsValid => !string.IsNullOrWhiteSpace(SelectedComPort);

        public string IdleScreenMessage
        {
            get
            {
                return idleScreenMessage;
            }
            set
            {
                // Both derived flags below depend on this value, so each of them is announced
                // along with it.
                if (idleScreenMessage == value) return;
                idleScreenMessage = value;
                NotifyPropertyChanged("IdleScreenMessage");
                NotifyPropertyChanged("IdleScreenMessageIsValid");
                NotifyPropertyChanged("ShowIdleMessageError");
            }
        }

        /// <summary>
        /// A blank message is allowed; otherwise the message needs at least one non-digit. Example:
        /// "1234" is invalid, while "12a4" and "" are valid.
        /// </summary>
        public bool IdleScreenMessageIsValid => string.IsNullOrWhiteSpace(IdleScreenMessage) || !IdleScreenMessage.All(char.IsDigit);

        public bool ShowIdleMessageError => !IdleScreenMessageIsValid;

        public int LaneId { get; set; }

        public bool IsNewLane { get; set; }

        public string TerminalId { get; set; }

        public ICommand SaveDeviceCommand
        {
            get
            {
                // Created on first read and reused afterwards. The command receives the view as
                // its IClosable parameter.
                return saveDeviceCommand ?? (saveDeviceCommand = CommandFactory.Make<IClosable>(SaveDevice));
            }
        }

        private void SaveDevice(IClosable view)
        {
            SaveSettingsResult saveSettingsResult;
            // IsNewLane picks the controller: create for a new lane, update for an existing one.
            // Both controllers receive this whole view model.
            if (IsNewLane)
            {
                saveSettingsResult = ValidateAndCreateConnectedDeviceController.Factory.Make().Execute(this);
            }
            else
            {
                saveSettingsResult = ValidateAndUpdateConnectedDeviceController.Factory.Make().Execute(this);
            }
                    
            if (saveSettingsResult == SaveSettingsResult.Saved)
            {
                view.CloseView();
            }
            else
            {
                // This class sets the flag only to true, so highlighting stays on after the first
                // failed save.
                ShowHighlightingOfInvalidSettings = true;
            }
        }

        public bool ShowHighlightingOfInvalidSettings
        {
            get { return showHighlightingOfInvalidSettings; }
            set
            {
                if (showHighlightingOfInvalidSettings == value) return;
                showHighlightingOfInvalidSettings = value;
                NotifyPropertyChanged("ShowHighlightingOfInvalidSettings");
            }
        }

        public IDataId DataId { get; set; }
    }
}
