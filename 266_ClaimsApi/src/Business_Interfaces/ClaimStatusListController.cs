/*
 * Declares the controller contract for a claim's status list and the view contract that renders
 * the list model. The controller saves, deletes and edits status notes and their links, changes
 * the sent date and updates partial-paid state.
 */
using ClaimsApi.Business;
using ClaimsApi.Dao;
using ClaimsApi.Dao_Interfaces;
using ClaimsApi.Dao_Interfaces.ClaimStatus;
using ClaimsApi.Dto.ClaimStatus;
using Rallato.Common.Claims;
using Rallato.Persist.Common;
using System;

namespace ClaimsApi.Business_Interfaces
{
    /// <summary>
    /// Three methods return ClaimStatusNoteInfoDto, four return bool and Execute returns nothing.
    /// ChangeSentDate accepts null as the new date, and SaveLegacyClaimStatusNoteAndLink takes the
    /// status type as a plain int, not an enum.
    /// </summary>
    public interface IClaimStatusListController
    {
        ClaimStatusNoteInfoDto ChangeSentDate(int claimId, DateTime? newSentDate);
        bool DeleteClaimStatusLinkAndNote(int linkId);
        void Execute(int claimId);
        bool SaveClaimPaymentStatusWithUserEnteredNote(int claimid, bool isPartialPaid, String userNote);
        ClaimStatusNoteInfoDto SaveClaimStatusNote(int claimid, EClaimSentStatus noteStatus, ESentClaimType claimType, string note, string creator);
        bool SaveLegacyClaimStatusNoteAndLink(int claimid, int claimStatusType, string note);
        ClaimStatusNoteInfoDto SavePartialPaidChange(int claimid, bool isPartialPaid);
        bool SavePartialPaidChangeToClaimStatusNoteAndLink(int claimid, bool partialPaid);
    }
    public interface IClaimStatusListView
    {
        void View(ClaimStatusListViewModel viewModel);
    }
}
