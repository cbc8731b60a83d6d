/*
 * Declares the note editor's controller, which round-trips a note edit DTO and saves note text
 * against a link. It also declares the editor view, whose nullable bool result and Note property
 * return the user's choice and text.
 */
using ClaimsApi.Business;
using ClaimsApi.Dto.ClaimStatus;
using ClaimsApi.Dao;
using ClaimsApi.Dao_Interfaces;
using ClaimsApi.Dao_Interfaces.ClaimStatus;
using Rallato.Common.Claims;
using Rallato.Persist.Common;

namespace ClaimsApi.Business_Interfaces
{
    public interface IClaimStatusNoteEditorController
    {
        ClaimStatusNoteEditDto Execute(ClaimStatusNoteEditDto claimStatusNoteDto);
        void SaveNote(int noteId, string note, int linkId);
    }

    public interface IClaimStatusNoteEditorView
    {
        bool? View(ClaimStatusNoteEditorViewModel viewModel);
        string Note { get; }
    }

}
