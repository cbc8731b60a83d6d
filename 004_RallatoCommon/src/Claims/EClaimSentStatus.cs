/*
 * Short-backed steps logged for a claim, most with a Description label for display. Values fall in
 * two numbered groups: 0 to 23 for system, batch, print, electronic and payment events, and 100 to
 * 108 for manual statuses. Unknown sits at -1 and has no label.
 */
using System.ComponentModel;

namespace Rallato.Common.Claims
{
    public enum EClaimSentStatus:short
    {
        [Description("System")]SystemSent=0,
        [Description("Batched")]Batched = 1,
        [Description("Printed")]Printed = 2,
        [Description("eSent")]eSent = 3,
        [Description("eValidated")]eValidated = 4,
        [Description("eWarning")]eWarning = 5,
        [Description("eRejected")]eRejected = 6,
        [Description("eProcessing")]eProcessing = 7,
        [Description("eAccepted")]eAccepted = 8,
        [Description("eDenied")]eDenied = 9,
        [Description("eSettled")]eSettled = 10,
        [Description("eZero Payment")]eZeroPayment = 11,
        [Description("eUnprocessed")]eUnprocessed = 12,
        [Description("eAdditional Info")]eAdditionalInfo = 13,
        [Description("ePending")]ePending = 14,
        [Description("Created")]Created = 15,
        [Description("Paid")]Paid = 16,
        [Description("Received")]Received = 17,
        [Description("Partially Paid")]PartiallyPaid = 18,
        [Description("Failed")]Failed = 19,
        [Description("Sent Date Updated")]ClaimSentDateUpdated = 20,
        [Description("Payment Deleted")]PaymentDeleted = 21,

        /// <summary>
        /// Values jump from 21 to 100 here, so any new low-range value must stay below 100 to keep
        /// the two groups apart.
        /// </summary>
        [Description("Legacy Notes")]LegacyNotes = 100,
        [Description("Sent")]Sent=101,
        [Description("Not Sent")]NotSent = 102,
        [Description("Contested")]Contested = 103,
        [Description("Information Needed")]InformationNeeded = 104,

        [Description("Partially Paid Info")]PartiallyPaidInfo = 105,
        [Description("Re-Sent")]ReSent = 106,
        [Description("Other")]Other = 107,
        [Description("On Hold")]OnHold = 108,

        // The names that ClaimsApi (266) uses.
        Unknown = -1,
        /// <summary>
        /// Declared after Unknown but numbered 22 and 23, right after PaymentDeleted. Because every
        /// value is explicit, the order in source does not affect the numbers.
        /// </summary>
        [Description("Attachment Sent")]EClaimStatus_AttachmentSent = 22,
        [Description("Attachment Failed")]EClaimStatus_AttachmentFailed = 23,
    }
}
