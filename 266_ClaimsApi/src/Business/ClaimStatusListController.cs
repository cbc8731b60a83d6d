/*
 * Thin entry point that forwards each claim-status request to the one ClaimStatusListUseCase given
 * to the constructor. It opens no connections itself, so all database and transaction decisions
 * are made in the use case. The methods that return bool keep only the wasSuccessful flag of the
 * use case result. The others hand back the whole ClaimStatusNoteInfoDto. The view model reaches
 * these methods through the static Factory rather than the constructor.
 */
using System;
using ClaimsApi.Business_Interfaces;
using ClaimsApi.Dto.ClaimStatus;
using Rallato.Common.Claims;
using Brivino.Core;

namespace ClaimsApi.Business
{
    public class ClaimStatusListController : IClaimStatusListController
    {
        private readonly ClaimStatusListUseCase useCase;

        /// <summary>
        /// Static and settable, so one factory is shared by the whole process. The view model calls
        /// Factory.Make() without a null check, so this must be assigned before any save, delete or
        /// date change is made from the view.
        /// </summary>
        public static IFactory<IClaimStatusListController> Factory { get; set; }

        public ClaimStatusListController(ClaimStatusListUseCase useCase)
        {
            this.useCase = useCase;
        }

        public void Execute(int claimId)
        {
            useCase.Execute(claimId);
        }

        public bool SaveClaimPaymentStatusWithUserEnteredNote(int claimid, bool isPartialPaid, string userNote)
        {
            return useCase.SaveClaimPaymentStatusWithUserEnteredNoteToClaimAndToClaimStatusNoteAndLink(claimid, isPartialPaid, userNote).wasSuccessful;
        }

        public ClaimStatusNoteInfoDto SavePartialPaidChange(int claimid, bool isPartialPaid)
        {
            return useCase.SavePartialPaidChangeToClaimAndToClaimStatusNoteAndLink(claimid, isPartialPaid);
        }

        public bool SavePartialPaidChangeToClaimStatusNoteAndLink(int claimid, bool partialPaid)
        {
            // Calls the same use-case method as SavePartialPaidChange, which also updates the
            // claim record, and keeps only the success flag.
            return useCase.SavePartialPaidChangeToClaimAndToClaimStatusNoteAndLink(claimid, partialPaid).wasSuccessful;
        }

        public bool SaveLegacyClaimStatusNoteAndLink(int claimid, int claimStatusType, string note)
        {
            return useCase.SaveClaimStatusLegacy(claimid, claimStatusType, note);
        }

        public ClaimStatusNoteInfoDto SaveClaimStatusNote(int claimid, EClaimSentStatus noteStatus, ESentClaimType claimType, string note, string creator)
        {
            return useCase.SaveNewNote(claimid, noteStatus, claimType, note, creator);
        }

        public bool DeleteClaimStatusLinkAndNote(int linkId)
        {
            return useCase.DeleteClaimStatusLinkAndNote(linkId);
        }

        public ClaimStatusNoteInfoDto ChangeSentDate(int claimId, DateTime? newSentDate)
        {
            return useCase.ChangeSentDate(claimId, newSentDate);
        }
    }
}
