/*
 * Byte kind of an office journal entry; Undefined is zero and values count up by one.
 */
namespace Rallato.Common.Contacts
{
    public enum EOfficeJournalTypes : byte
    {
        Undefined = 0,
        Letter,
        BillingType,
        Phone,
        Reminder,
        Misc,
        PurgeAppt,
        BrokenAppt,
        ArchiveAppt,
        /// <summary>
        /// Numbering resumes at 12, leaving 9 to 11 unused, and the members after it continue from
        /// 13.
        /// </summary>
        PhoneTextConsent = 12,
        SentEmail,
        ReferralRecap,
        ReferralSlip,
        ReferralGratuity,
        WebReferral,
        WebUpload,
        WebMessage,
        HIPPA,
        WebEligibilityRequest,
        WebFinancingRequest,
        PerioLetters,
        RequestToPay
    }
}
