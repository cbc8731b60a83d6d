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
        EOBReviewed = 27
    }
}
