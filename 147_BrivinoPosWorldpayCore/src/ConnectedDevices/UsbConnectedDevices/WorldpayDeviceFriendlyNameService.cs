/*
 * Supplies the device service names to look for. It builds them by merging the DriverServices
 * lists of all supported pin pads into one list.
 */
using System.Collections.Generic;
using Brivino.Pos.Core.ComPorts;

namespace Brivino.Pos.Worldpay.Core.ConnectedDevices.UsbConnectedDevices
{
    public class WorldpayDeviceFriendlyNameService : DeviceFriendlyNameService
    {
        private readonly ISupportedPinPadsDao supportedPinPadsDao;

        public WorldpayDeviceFriendlyNameService(ISupportedPinPadsDao supportedPinPadsDao)
        {
            this.supportedPinPadsDao = supportedPinPadsDao;
        }

        public override System.Collections.Generic.List<string> GetDeviceServiceNames()
        {
            var serviceNames = new List<string>();
            foreach (var pinPad in supportedPinPadsDao.Load())
            {
                // Duplicates across pin pads are kept, and the order follows the loaded pin pad
                // list. A null DriverServices list makes AddRange throw.
                serviceNames.AddRange(pinPad.DriverServices);
            }

            return serviceNames;


        }
    }
}
