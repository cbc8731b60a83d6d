/*
 * Declares the enums and interfaces that the claims business layer shares. The enums cover claim
 * status, manual claim status, fee schedule kind, image result, procedure validation errors and
 * provider rank. The interfaces are contracts for showing a submit result and for validating a
 * claim's procedures.
 */
namespace ClaimsApi.Business
{
    /// <summary>
    /// Backed by byte, so the members take the implicit values 0, 1 and 2 in declaration order, and
    /// inserting a member ahead of others renumbers them.
    /// </summary>
    public enum ClaimStatus : byte
    {
        INS_CLAIM_CREATED,
        INS_CLAIM_SENT,
        INS_CLAIM_PAID
    }

    /// <summary>
    /// Each member has a DescriptionAttribute that reflection can read for display text, and the
    /// explicit numbers 0 to 4 keep each value fixed whatever the order.
    /// </summary>
    public enum FeeScheduleType
    {
        [System.ComponentModel.Description("No Fee Schedule")]
        None = 0,

        [System.ComponentModel.Description("Provider Fee")]
        F = 1,

        [System.ComponentModel.Description("Insurance")]
        I = 2,

        [System.ComponentModel.Description("Tax Schedule")]
        X = 3,

        [System.ComponentModel.Description("Bluecrest")]
        HD = 4
    }

    /// <summary>
    /// Takes the claim submission response and a separate list of attachment responses, so both
    /// results are handled in one call.
    /// </summary>
    public interface IDisplaySubmitClaimResultUseCase
    {
        void DisplayResponseMessage(ClaimsApi.Dto.SubmitClaimsResponseDto claimsResponse, System.Collections.Generic.List<ClaimsApi.Dto.SubmitClaimsResponseDto> attachmentResponses);
    }

    /// <summary>
    /// Each method returns a single ProcedureErrorEnums, so a caller learns of at most one problem
    /// per call; the plural methods take a whole claim DTO instead of one service line.
    /// </summary>
    public interface IValidateClaimProcedures
    {
        ProcedureErrorEnums ValidateProcedure(ClaimsApi.Interface.IServiceLinesItemDto procedure);
        ProcedureErrorEnums ValidateProcedurePlaceOfService(ClaimsApi.Interface.IServiceLinesItemDto procedure);
        ProcedureErrorEnums ValidateProcedures(ClaimsApi.Interfaces.IPelneroClaimDto pelneroClaimDto);
        ProcedureErrorEnums ValidateProceduresPlaceOfService(ClaimsApi.Interfaces.IPelneroClaimDto pelneroClaimDto);
    }

    /// <summary>
    /// Error has no explicit value, so it follows Success as 1.
    /// </summary>
    public enum ImageType
    {
        Success = 0,
        Error
    }

    /// <summary>
    /// Unpicked is 0, the default of an unset field, and has no DescriptionAttribute, so a
    /// description lookup on it finds none; the other members run from 101 to 108.
    /// </summary>
    public enum ManualClaimStatus
    {
        // no status picked yet (087's cancelled new note)
        Unpicked = 0,
        [System.ComponentModel.Description("Sent")]
        Sent = 101,
        [System.ComponentModel.Description("Not Sent")]
        NotSent = 102,
        [System.ComponentModel.Description("Contested")]
        Contested = 103,
        [System.ComponentModel.Description("Information Needed")]
        InformationNeeded = 104,
        [System.ComponentModel.Description("Partially Paid Info")]
        PartiallyPaidInfo = 105,
        [System.ComponentModel.Description("Re-Sent")]
        ReSent = 106,
        [System.ComponentModel.Description("Other")]
        Other = 107,
        [System.ComponentModel.Description("On Hold")]
        OnHold = 108
    }

    /// <summary>
    /// NoError is 0, so an unset result reads as no error; the other members run from 1 to 10.
    /// </summary>
    public enum ProcedureErrorEnums
    {
        NoError = 0,
        NoProcedures = 1,
        ProcedureCode = 2,
        RenderingProvFirstName = 3,
        RenderingProvLastName = 4,
        RenderingProvSpecialtyCode = 5,
        PriorPlacementDate = 6,
        ChargeAmount = 7,
        TypeOfService = 8,
        PlaceOfService = 9,
        RenderingProvNPI = 10
    }

    /// <summary>
    /// Primary is 0, so a default value reads as Primary.
    /// </summary>
    public enum ProviderClass
    {
        Primary = 0,
        Secondary = 1
    }
}
