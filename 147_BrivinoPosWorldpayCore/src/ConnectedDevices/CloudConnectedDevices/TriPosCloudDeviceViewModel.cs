/*
 * View model for the cloud device dialog; its OK command sends the entered fields to the
 * controller's Create for a new device or to Update for an existing one, and closes the view only
 * when that call returns true. IsNewDevice decides which of the two paths runs and which of the
 * activation code and lane id fields is visible.
 */
using Brivino.Core.Entities;
using Brivino.Gui.Mvvm;
using System.Windows.Input;

namespace Brivino.Pos.Worldpay.Core.ConnectedDevices.CloudConnectedDevices
{
    public class TriPosCloudDeviceViewModel : BaseViewModel
    {
        bool isNewDevice;
        ICommand okCommand;

        public TriPosCloudDeviceViewModel(IInvoker invoker) : base(invoker) { }

        public string Description { get; set; }
        public int LaneId { get; set; }
        public string ActivationCode { get; set; }

        public bool SettingsAreValid
        {
            get
            {
                return false;
            }
        }

        public string IdleMessage { get; set; }

        public bool IsNewDevice
        {
            get => isNewDevice;
            set
            {
                // Notifications fire only on an actual change, and for both derived visibility
                // flags, because they are computed from this value.
                if (value != isNewDevice)
                {
                    isNewDevice = value;
                    NotifyPropertyChanged(nameof(ShowActivationCode));
                    NotifyPropertyChanged(nameof(ShowLaneId));
                }
            }
        }

        public bool ShowActivationCode => IsNewDevice;
        public bool ShowLaneId => !IsNewDevice;

        /// <summary>
        /// Built once on first access and cached for later bindings.
        /// </summary>
        public ICommand OkCommand => okCommand ?? (okCommand = CommandFactory.Make<IClosable>(Ok));

        /// <summary>
        /// A false result from the controller leaves the dialog open with the values already
        /// entered.
        /// </summary>
        void Ok(IClosable view)
        {
            var controller = CloudLaneController.Factory.Make();

            if (IsNewDevice)
            {
                if (controller.Create(DataId, Description, IdleMessage, ActivationCode))
                {
                    view.CloseView();
                }
            }
            else
            {
                if (controller.Update(DataId, LaneId, Description, IdleMessage))
                {
                    view.CloseView();
                }
            }
        }
         public IDataId DataId { get; set; }
    }
}
