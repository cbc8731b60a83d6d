/*
 * Exception type for device save failures that can be created with or without a message.
 */
using System;

namespace Brivino.Pos.Worldpay.Core.ConnectedDevices.UsbConnectedDevices.SaveSettings
{
    public class SaveDeviceException:Exception
    {
        public SaveDeviceException()
        {

        }
        public SaveDeviceException(string message) : base(message)
        {

        }
    }
}
