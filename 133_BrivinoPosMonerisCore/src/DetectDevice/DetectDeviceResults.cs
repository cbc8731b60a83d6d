/*
 * Outcome of a device detection run: the result kind; the port, serial number and ECR id of a
 * found device; the ports to present; and an error message.
 */
using System.Collections.Generic;
using Brivino.Core.Entities;
using Brivino.Pos.Core.ComPorts;

namespace Brivino.Pos.Moneris.Core.DetectDevice
{
    public class DetectDeviceResults
    {
        public enum DetectDeviceResult
        {
            /// <summary>
            /// None is the value Result holds when nothing sets it.
            /// </summary>
            None,
            Cancelled,
            Completed,
            Error
        }

        public DetectDeviceResult Result { get; set; }
        public string ComPortDeviceIsOn { get; set; }
        public string SerialNumber { get; set; }
        public string EcrId { get; set; }
        public List<ComPortViewModel> AvailableComPorts { get; set; }
        public MessageDetails Message { get; set; }
    }
}
