/*
 * Carries the account credentials and current device settings handed to the connected-device use
 * case.
 */
using Brivino.Pos.Core.ComPorts;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Moneris.Core.ManageConnectedDevice
{
    public class ManageConnectedDeviceRequest
    {
        public string StoreId;
        public string ApiToken;
        public string EcrId;
        public string SerialNumber;
        public string ComPort;
    }
}
