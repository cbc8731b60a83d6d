using System.Collections.Generic;

namespace Rallato.Common.Claims
{
    /// <summary>
    /// Maps each claim sent status to its display label.
    /// </summary>
    public class EClaimSentStatusConverter
    {
        /// <summary>
        /// Needs an entry for every defined status. A defined value with no entry here makes the
        /// dictionary lookup in GetClaimStatusString throw KeyNotFoundException.
        /// </summary>
        static Dictionary<EClaimSentStatus, string> statusStrings = new Dictionary<EClaimSentStatus, string>()
                                                                    {
                                                                        {EClaimSentStatus.System, "System"},
                                                                        {EClaimSentStatus.Batched, "Batched"},
                                                                        {EClaimSentStatus.Printed, "Printed"},
                                                                        {EClaimSentStatus.ESent, "eSent"},
                                                                        {EClaimSentStatus.EValidated, "eValidated"},
                                                                        {EClaimSentStatus.EWarning, "eWarning"},
                                                                        {EClaimSentStatus.ERejected, "eRejected"},
                                                                        {EClaimSentStatus.EProcessing, "eProcessing"},
                                                                        {EClaimSentStatus.EAccepted, "eAccepted"},
                                                                        {EClaimSentStatus.EDenied, "eDenied"},
                                                                        {EClaimSentStatus.ESettled, "eSettled"},
                                                                        {EClaimSentStatus.EZeroPayment, "eZero Payment"},
                                                                        {EClaimSentStatus.EUnprocessed, "eUnprocessed"},
                                                                        {EClaimSentStatus.EAdditionalInfo, "eAdditional Info"},
                                                                        {EClaimSentStatus.EPending, "ePending"},
                                                                        {EClaimSentStatus.Created, "Created"},
                                                                        {EClaimSentStatus.Paid, "Paid"},
                                                                        {EClaimSentStatus.Received, "Received"},
                                                                        {EClaimSentStatus.PartiallyPaid, "Partially Paid"},
                                                                        {EClaimSentStatus.Failed, "Failed"},
                                                                        {EClaimSentStatus.SentDateUpdated, "Sent Date Updated"},
                                                                        {EClaimSentStatus.PaymentDeleted, "Payment Deleted"},
                                                                        {EClaimSentStatus.LegacyNotes, "Legacy Notes"},
                                                                        {EClaimSentStatus.Sent, "Sent"},
                                                                        {EClaimSentStatus.NESent, "Not Sent"},
                                                                        {EClaimSentStatus.Contested, "Contested"},
                                                                        {EClaimSentStatus.InformationNeeded, "Information Needed"},
                                                                        {EClaimSentStatus.PartPaidInfo, "Partially Paid Info"},
                                                                        {EClaimSentStatus.ReSent, "Re-Sent"},
                                                                        {EClaimSentStatus.Other, "Other"},
                                                                        {EClaimSentStatus.OnHold, "On Hold"}
                                                                    };


        /// <summary>
        /// Numeric values that are not defined in the enum, for example a value cast from a stored
        /// integer, return "Unknown" instead of failing the lookup.
        /// </summary>
        public static string GetClaimStatusString(EClaimSentStatus status)
        {
            if (!System.Enum.IsDefined(typeof(EClaimSentStatus), status))
                return "Unknown";

            return statusStrings[status];
        }
    }
}
