/*
 * Ten transmission states numbered 0 to 9; an unset value defaults to History.
 */
namespace BRIVINO.ePrescribe.Data.Common
{
    public enum TransmissionStatus
    {
        History = 0,
        Printed = 1,
        Sent = 2,
        Recorded = 3,
        Dispensed = 4,
        Unfulfilled = 5,
        LocalPrint = 6,
        TransmissionScript = 7,
        ERxTransmitted = 8,
        ERxInProcess = 9
    }
}
