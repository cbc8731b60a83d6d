/*
 * Plain data holder for a PINpad's serial number and ECR ID, a selected COM port name and a
 * collection of available COM ports.
 */
using System.Collections.Generic;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Moneris.Core.ManageConnectedDevice
{
    public class ManageConnectedDeviceModel
    {
        public string SerialNumber { get; set; }
        public string EcrId { get; set; }
        public IEnumerable<ComPort> AvailableComPorts { get; set; }
        public string ComPort { get; set; }
    }
}
