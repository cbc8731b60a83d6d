namespace Pelnero.Common.Entities
{
    /// <summary>
    /// Stored as a byte. 1-12 and 101-103 are separate ranges, so existing values must keep their
    /// numbers.
    /// </summary>
    public enum AccountSubmissionStatusCode : byte
    {
        Undefined = 0,
        Unknown = 1,
        Delivered = 2,
        Failed = 3,
        Accepted = 4,
        Processing = 5,
        CommSent = 6,
        EmailOpened = 7,
        StatementLinkClicked = 8,
        IdentityVerified = 9,
        EStatementViewed = 10,
        PaymentOpened = 11,
        PaymentMade = 12,
        NotSent = 101,
        Sent = 102,
        PaymentPosted = 103,
        // Progress steps of a submission that 167's StatementStatusDao never stores
        PostIdMappingCreated = 104,
        SubmissionFileCreated = 105,
        RebuildingZipFile = 106,
        RetryWithoutPelnero = 107
    }

    /// <summary>
    /// Delivery channel for a statement. Stored as a byte.
    /// </summary>
    public enum AccountSubmissionStatusType : byte
    {
        Unknown = 0,
        Mailed = 1,
        Emailed = 2,
        Texted = 3,
        // The status of a statement paid online, which 079 writes when it posts the payment
        OnlinePayment = 4
    }
}
