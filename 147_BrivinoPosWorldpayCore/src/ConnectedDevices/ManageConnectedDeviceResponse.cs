/*
 * Carries the outcome of a device operation together with the device list to show.
 */
using Brivino.Pos.Entities;
using System.Collections.Generic;

namespace Brivino.Pos.Worldpay.Core.ConnectedDevices
{
    public class ManageConnectedDeviceResponse
    {
        public SaveSettingsResult Result { get; set; }

        public List<DeviceViewModel> Devices { get; set; }
    }
}
