/*
 * Picks a COM port from those currently available. It takes the first port whose description
 * contains the driver friendly name of any supported pin pad. When no port matches, it returns an
 * empty ComPort, so callers never receive null.
 */
using System.Linq;
using Brivino.Pos.Core.ComPorts;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Worldpay.Core.ConnectedDevices.UsbConnectedDevices
{
    public class DeviceDetectionUseCase : IDeviceDetectionUseCase
    {
        private readonly ISupportedPinPadsDao supportedPinPadsDao;

        public DeviceDetectionUseCase(ISupportedPinPadsDao supportedPinPadsDao)
        {
            this.supportedPinPadsDao = supportedPinPadsDao;
        }

        public ComPort DetectComPort(System.Collections.Generic.HashSet<ComPort> availableComPorts)
        {
            return GetMatchingComPort(availableComPorts) ?? new ComPort();
        }

        private ComPort GetMatchingComPort(System.Collections.Generic.IEnumerable<ComPort> availableComPort)
        {
            var supportedPinPads = supportedPinPadsDao.Load();
            // Ports form the outer loop, so HashSet enumeration order decides which port wins when
            // several match. Contains is case-sensitive here. A null port description or a null
            // friendly name makes the query throw.
            return (from comPort in availableComPort
                    from pinPad in supportedPinPads
                    where comPort.Description.Contains(pinPad.DriverFriendlyName)
                    select comPort).FirstOrDefault();
        }
    }
}
