namespace Rallato.Common.Claims
{
    /// <summary>
    /// Claim status bounds: the electronic statuses run from the clearing house's receipt
    /// (<see cref="EClaimSentStatus.eSent"/>) to this one.
    /// </summary>
    public static class ClaimExt
    {
        public const short MostAdvancedClaimStatus = (short)EClaimSentStatus.EClaimStatus_AttachmentFailed;
    }
}
