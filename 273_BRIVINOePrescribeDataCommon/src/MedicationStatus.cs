/*
 * Medication record states, numbered 0 to 17 with no gaps. NewOrActive is 0, so a status that is
 * never set reads as NewOrActive.
 */
namespace BRIVINO.ePrescribe.Data.Common
{
    public enum MedicationStatus
    {
        NewOrActive = 0,
        PendingApproval = 1,
        Rejected = 2,
        PendingTransmission = 3,
        Discontinued = 4,
        EnteredInError = 5,
        ScriptPad = 6,
        Complete = 7,
        RejectedFromPending = 8,
        /// <summary>
        /// Names the Allscripts, Specialty and DorroNia data parts use
        /// </summary>
        NewRescription = 9,
        Changed = 10,
        DiscontinueRx = 11,
        CanceledRx = 12,
        DelayedStart = 13,
        Refused = 14,
        CoPay = 15,
        Denied = 16,
        ReplacementRx = 17
    }
}
