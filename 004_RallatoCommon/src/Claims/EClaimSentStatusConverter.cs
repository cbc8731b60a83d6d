/*
 * Turns a claim sent status into the label shown for it. It uses one static table, built when the
 * class is first used and only read afterwards, and values outside the enum get "Unknown".
 */
using System.Collections.Generic;

namespace Rallato.Common.Claims
{
    public class EClaimSentStatusConverter
    {
        /// <summary>
        /// Maps each status to its display text. Most labels repeat the member name, but several
        /// differ: SystemSent shows "System", eZeroPayment shows "eZero Payment",
        /// ClaimSentDateUpdated shows "Sent Date Updated", and the EClaimStatus_ prefix is dropped
        /// from the attachment statuses. A member added to EClaimSentStatus needs an entry here,
        /// because GetClaimStatusString reads with the indexer, which throws KeyNotFoundException
        /// for a defined value that has no entry.
        /// </summary>
        static Dictionary<EClaimSentStatus, string> statusStrings = new Dictionary<EClaimSentStatus, string>()
                                                                    {
                                                                        {EClaimSentStatus.SystemSent, "System"},
                                                                        {EClaimSentStatus.Batched, "Batched"},
                                                                        {EClaimSentStatus.Printed, "Printed"},
                                                                        {EClaimSentStatus.eSent, "eSent"},
                                                                        {EClaimSentStatus.eValidated, "eValidated"},
                                                                        {EClaimSentStatus.eWarning, "eWarning"},
                                                                        {EClaimSentStatus.eRejected, "eRejected"},
                                                                        {EClaimSentStatus.eProcessing, "eProcessing"},
                                                                        {EClaimSentStatus.eAccepted, "eAccepted"},
                                                                        {EClaimSentStatus.eDenied, "eDenied"},
                                                                        {EClaimSentStatus.eSettled, "eSettled"},
                                                                        {EClaimSentStatus.eZeroPayment, "eZero Payment"},
                                                                        {EClaimSentStatus.eUnprocessed, "eUnprocessed"},
                                                                        {EClaimSentStatus.eAdditionalInfo, "eAdditional Info"},
                                                                        {EClaimSentStatus.ePending, "ePending"},
                                                                        {EClaimSentStatus.Created, "Created"},
                                                                        {EClaimSentStatus.Paid, "Paid"},
                                                                        {EClaimSentStatus.Received, "Received"},
                                                                        {EClaimSentStatus.PartiallyPaid, "Partially Paid"},
                                                                        {EClaimSentStatus.Failed, "Failed"},
                                                                        {EClaimSentStatus.ClaimSentDateUpdated, "Sent Date Updated"},
                                                                        {EClaimSentStatus.PaymentDeleted, "Payment Deleted"},
                                                                        {EClaimSentStatus.EClaimStatus_AttachmentSent, "Attachment Sent"},
                                                                        {EClaimSentStatus.EClaimStatus_AttachmentFailed, "Attachment Failed"},
                                                                        {EClaimSentStatus.LegacyNotes, "Legacy Notes"},
                                                                        {EClaimSentStatus.Sent, "Sent"},
                                                                        {EClaimSentStatus.NotSent, "Not Sent"},
                                                                        {EClaimSentStatus.Contested, "Contested"},
                                                                        {EClaimSentStatus.InformationNeeded, "Information Needed"},
                                                                        {EClaimSentStatus.PartiallyPaidInfo, "Partially Paid Info"},
                                                                        {EClaimSentStatus.ReSent, "Re-Sent"},
                                                                        {EClaimSentStatus.Other, "Other"},
                                                                        {EClaimSentStatus.OnHold, "On Hold"}
                                                                    };


        /// <summary>
        /// Static and stateless apart from the shared table, so it is called without an instance.
        /// </summary>
        public static string GetClaimStatusString(EClaimSentStatus status)
        {
            // A value that is not a named member of the enum, such as an integer cast to
            // EClaimSentStatus, returns "Unknown" instead of reaching the table lookup.
            if (!System.Enum.IsDefined(typeof(EClaimSentStatus), status))
                return "Unknown";

            // Labels are returned as stored, so callers comparing against them must match the
            // exact spacing and case, for example "Re-Sent" for ReSent and "On Hold" for OnHold.
            return statusStrings[status];
        }
    }
}
