/*
 * Overrides the base class hook to return a new two-item list of device service names on each
 * call.
 */
using System.Collections.Generic;
using Brivino.Pos.Core.ComPorts;

namespace Brivino.Pos.Moneris.Core.DetectDevice
{
    public class IngenicoDeviceFriendlyNameService : DeviceFriendlyNameService
    {
        public override List<string> GetDeviceServiceNames()
        {
            return new List<string>{ "Ingenico_cdc_acm", "IngenicoVCOM"};
        }
    }
}
