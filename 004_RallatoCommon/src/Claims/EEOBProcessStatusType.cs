namespace Rallato.Common.Claims
{
    /// <summary>
    /// From EOBReceivedNotInProcess onward the values are explicit and sparse. The unnamed numbers
    /// in the gaps are not members, so any cast must be checked with Enum.IsDefined.
    /// </summary>
    public enum EEOBProcessStatusType:byte
    {
        EOBProcessStatusUnknown=0,
        EOBProcessStatusPrimary,
        EOBProcessStatusSecondary,
        EOBProcessStatusTertiary,
        EOBDenied,
        EOBPended,
        EOBReceivedNotInProcess = 10,
        EOBSuspended = 13,
        EOBSuspendedInvestigationWithField = 15,
        EOBSuspendedReturnWithMaterials = 16,
        EOBSuspendedReviewPending = 17,
        EOBProcessStatusPrimaryForwarded = 19,
        EOBProcessStatusSecondaryForwarded = 20,
        EOBProcessStatusTertiaryForwarded = 21,
        EOBProcessStatusReversalOfPrevPayment = 22,
        EOBNotOurClaim = 23,
        EOBPreDeterminationPricingNoPayment = 25,
        EOBReviewed = 27,
        // The statuses that 144's batch insurance payment (AccountManager) reads beside the X12 codes above:
        // a paid line that maps to no procedure of the claim (primary, secondary), and a provider-level adjustment.
        ProcedureNotMapped = 100,
        ProcedureNotMappedSecondary = 101,
        ProviderAdjustment = 102
    }
}
