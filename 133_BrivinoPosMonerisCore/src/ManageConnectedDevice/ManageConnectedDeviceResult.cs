/*
 * Holds an error code and the serial-number and ECR ID pairs; when Error is never set it reads
 * ValidationError, the enum's zero value.
 */
using System.Collections.Generic;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Moneris.Core.ManageConnectedDevice
{
    public class ManageConnectedDeviceResult
    {
        public ErrorCode Error { get; set; }
        public List<SerialNumberEcrIdPair> SerialNumberEcrIdPairs { get; set; }

        public enum ErrorCode
        {
            ValidationError,
            NoError,
            UserCancelled
        }
    }
}
