/*
 * Carries the amount, the manual-entry choice and the patient or guarantor details that the device
 * status presenter formats for its ready screens.
 */
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.DeviceStatus
{
    public class DeviceReadyModel
    {
        public decimal Amount { get; set; }

        public bool DoManualCardEntry { get; set; }

        public string Guarantor { get; set; }

        public string Patient { get; set; }

        public bool IsFamilyAccount { get; set; }

        public bool IsSplit { get; set; }

        public bool IsGuarantor { get; set; }
    }
}
