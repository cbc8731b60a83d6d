/*
 * Status, response-code, driver and signature enums for the response models. A member without an
 * explicit value takes the previous value plus one, so the appended blocks continue each sequence.
 * Inserting a member in the middle of a list would shift every value after it.
 */
using System.ComponentModel;

namespace Brivino.TriPos.Api.ResponseModels
{
    /// <summary>
    /// Runs from None = 0 to ApplicationBlocked = 31 by implicit numbering.
    /// </summary>
    public enum StatusCode
    {
        None,
        Success,
        Declined,
        Approved,
        Restart,
        Failed,
        HostError,
        Timeout,
        FailedVerification,
        CardError,
        UnknownCard,
        UnsupportedCard,
        DeviceError,
        Cancelled,
        ChipError,
        PinPadError,
        PinPadTimeout,
        InvalidLane,
        SwipedCardIsChipCapable,
        ApprovedByMerchant,
        ChipReaderError,
        UseChipReader,
        UseMagneticStripe,
        CardRemoved,
        CardBlocked,
        CardNotSupported,
        BadCard,
        CandidateListEmpty,
        IssuerAuthenticationFailed,
        CardDataEncryptionNotEnabled,
        ApprovedExceptCashback,
        ApplicationBlocked,

        // Names that the Worldpay core (Brivino.Pos.Worldpay.Core) uses
        DeviceBusy = ApplicationBlocked + 1,
        /// <summary>
        /// DeviceBusy takes 32 from ApplicationBlocked + 1, so this member is 33, SAFTimeout is 34
        /// and UnkownCardTypeManual is 35.
        /// </summary>
        HostTimeout,
        SAFTimeout,
        UnkownCardTypeManual
    }

    /// <summary>
    /// The explicit codes run from Unknown = -1 to Error = 1009. The unvalued members after Error
    /// continue from 1010.
    /// </summary>
    public enum ExpressResponseCode
    {
        Unknown = -1,
        Approved = 0,
        PartialApproval = 5,
        DCCRequested = 7,
        Declined = 20,
        ExpiredCard = 21,
        DuplicateAp = 22,
        Duplicate = 23,
        PickUpCard = 24,
        CallIssuer = 25,
        Undefinded = 90,
        InvalidData = 101,
        InvalidAccount = 102,
        InvalidRequest = 103,
        AuthFailed = 104,
        NotAllowed = 105,
        OutOfBalance = 120,
        CommError = 1001,
        HostError = 1002,
        Error = 1009,
        // Further failure codes that the Express mapping names
        BatchOutOfBalance,
        /// <summary>
        /// BatchOutOfBalance is 1010, so this member is 1011, ForceBlock is 1012 and
        /// TerminalNotSupported is 1013.
        /// </summary>
        ServerError,
        ForceBlock,
        TerminalNotSupported,

        // Names that the Worldpay core (Brivino.Pos.Worldpay.Core) uses
        TimeOut = TerminalNotSupported + 1,
        /// <summary>
        /// TimeOut is 1014 by the expression above, so this member is 1015, and the list ends at
        /// InvalidRequestResource = 1051.
        /// </summary>
        TrasactionCanceled,
        DuplicateTransactionId,
        DuplicateTransaction,
        InvalidMerchantId,
        InvalidMerchantData,
        CardNotAccepted,
        CardFlaggedForFraud,
        CardProblem,
        InvalidTransaction,
        General,
        SystemProcessingError,
        SystemStateError,
        BadMerchantNumber,
        TranTypeNotSupported,
        DuplicateOrderId,
        InvalidTran,
        LogonFailures,
        TransactionFailure,
        QueryFailed,
        MissingParameter,
        InvalidParameter,
        ControllerAppEmpty,
        VAUError,
        ValidationError,
        LaneRegistrationFailed,
        LaneRegistrationPending,
        AccountError,
        FatalError,
        InvalidSecurityKey,
        TransactionNotFound,
        BatchNotFound,
        NumericOverload,
        InvalidCredentials,
        DataConversionError,
        DataBaseDown,
        ResourceAcquistionFailed,
        InvalidRequestResource
    }

    /// <summary>
    /// The explicit codes run from Unknown = -1 to HostError = 96. The unvalued names that follow
    /// continue from there.
    /// </summary>
    public enum HostResponseCode
    {
        Unknown = -1,
        Approved = 0,
        CallIssuer1 = 1,
        CallIssuer2 = 2,
        InvalidAccount = 3,
        DeclinedPickUpCard = 4,
        Declined = 5,
        PartialApproval = 10,
        InvalidRequest = 12,
        InvalidAmount = 13,
        InvalidCardInfo = 14,
        StolenCard = 43,
        Declined51 = 51,
        ExpiredCard = 54,
        InvalidPin = 55,
        Duplicate = 94,
        HostError = 96,

        // Names that the Worldpay core (Brivino.Pos.Worldpay.Core) uses
        A5 = HostError + 1,
        /// <summary>
        /// A5 is 97, so this member is 98, and ReEnterTransaction ends the list at 106.
        /// </summary>
        CallAmericanExpress,
        InvalidMerchantNumber,
        CallAuthorizationCenter,
        UseNational,
        InsufficientFunds,
        InvalidTransaction,
        InvalidSoftwareConfiguration,
        InvalidCardNumber,
        ReEnterTransaction
    }

    /// <summary>
    /// Unknown is 0 and each driver follows in order, so IngenicoRba is 6. Only three members carry
    /// a Description, so a lookup of that attribute finds nothing on the others.
    /// </summary>
    public enum Drivers
    {
        Unknown,
        [Description("Test Lane")]
        Null,
        [Description("Verifone Vx805")]
        VeriFoneXpi,
        VeriFoneCXpi,
        VeriFoneFormAgentXpi,
        Virtual,
        [Description("Ingenico iPP320")]
        IngenicoRba,
        DebitNull,
        GiftNull,
        FinancialCardReadNull,
        NullPinPadDoesNotSupportSignature,
        NullPinPadReturnsContactlessMsd,
        NullPinPadReturnsEncryptedContactlessMsd,
        ConfigurableNull
    }

    /// <summary>
    /// Unknown takes 0, which is also the default value of an uninitialized field of this type.
    /// </summary>
    public enum SignatureFormats {
        Unknown,
        Ascii3Byte,
        PointsBigEndian,
        PointsLittleEndian,
    }

    /// <summary>
    /// Unknown is 0, and the values count upward to SignatureCancelled = 19.
    /// </summary>
    public enum SignatureStatusCode {
        Unknown,
        SignatureRequired,
        SignaturePresent,
        SignatureRequiredCancelledByCardholder,
        SignatureRequiredNotSupportedByPinPad,
        SignatureRequiredPinPadError,
        SignatureNotRequiredByThresholdAmount,
        SignatureNotRequiredByPaymentType,
        SignatureNotRequiredByTransactionType,
        SignatureRequiredButPromptSuppressedByMerchant,

        // Names that the Worldpay core (Brivino.Pos.Worldpay.Core) uses
        RequestNotEnabled,
        SignatureRequested,
        SignatureIncluded,
        SignatureNotIncluded,
        SignatureCompressed,
        SignatureExpired,
        /// <summary>
        /// SignatureCanceled (16) and SignatureCancelled (19) are distinct values, so a comparison
        /// against one never matches the other.
        /// </summary>
        SignatureCanceled,
        SignatureNotAvailable,
        SignatureCaptured,
        SignatureCancelled
    }
}
