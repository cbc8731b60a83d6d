/*
 * Plain data that the use case builds and the presenter reads for one lane's settings form. It
 * holds the chosen device values plus the pin pad and COM port choices to offer.
 */
using System.Collections.Generic;
using Brivino.Core.Entities;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Worldpay.Core.ConnectedDevices.UsbConnectedDevices
{
    public class ManageConnectedDeviceModel
    {
        public string Description { get; set; }

        public string SelectedPinPadDriver { get; set; }

        public List<PinPad> AvailablePinPads { get; set; }
        
        public string ComPort { get; set; }

        public string IdleScreenMessage { get; set; }

        public int LaneId { get; set; }

        /// <summary>
        /// Copied to the view model, where it decides between the create and the update save paths.
        /// </summary>
        public bool IsNewLane { get; set; }

        public string TerminalId { get; set; }

        public HashSet<Pos.Entities.ComPort> AvailableComPorts { get; set; }
        public IDataId DataId { get; set; }
    }
}
