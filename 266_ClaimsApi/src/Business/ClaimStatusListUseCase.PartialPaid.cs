using ClaimsApi.Dto.ClaimStatus;
using Rallato.Common.Claims;

namespace ClaimsApi.Business
{
    public partial class ClaimStatusListUseCase
    {
        /// <summary>
        /// What marking a claim partially paid (or clearing the mark) writes: the claim stays Sent while
        /// partially paid and becomes Paid when the mark is cleared on a claim with a payment (else it
        /// keeps its status); its history flag is kept; the note says what changed. False when the
        /// claim could not be read or already carries the asked mark.
        /// </summary>
        private bool GetPartialPaidChangeClaimStatusNoteAndLinkInfo(bool partialPaid, ref int newPaidAmount,
            ref EClaimSentStatus claimStatusToSave, ref int balance, ref string oldPartialPaidAmount,
            ClaimInfoDto currentClaimData)
        {
            if (currentClaimData == null || !currentClaimData.Successful || currentClaimData.PartialPaidFlag == partialPaid)
            {
                return false;
            }

            newPaidAmount = partialPaid ? (int)EClaimStatus.Sent
                : currentClaimData.ClaimHasPayment ? (int)EClaimStatus.Paid : currentClaimData.Status;
            balance = currentClaimData.IsHistory ? 1 : 0;
            claimStatusToSave = partialPaid ? EClaimSentStatus.PartiallyPaid : EClaimSentStatus.Paid;
            oldPartialPaidAmount = partialPaid ? "Claim marked partially paid" : "Partially paid mark removed";
            return true;
        }
    }
}
