/*
 * Thin entry point for claim status note editing. Execute shows the note editor and returns its
 * result, and SaveNote persists a note; both hand straight to the use case given at construction.
 */
using ClaimsApi.Business_Interfaces;
using ClaimsApi.Dao_Interfaces.ClaimStatus;
using ClaimsApi.Dto.ClaimStatus;
using Rallato.Persist.Common;
using Rallato.Shared;
using Rallato.Shared.Nondb;
using Brivino.Core;

namespace ClaimsApi.Business
{
    public class ClaimStatusNoteEditorController : IClaimStatusNoteEditorController
    {
        #region Factory
        /// <summary>
        /// Static and publicly settable; the note view models save through Factory.Make(), so this
        /// must be assigned before any note text is changed.
        /// </summary>
        public static IFactory<IClaimStatusNoteEditorController> Factory { get; set; }
        #endregion Factory

        readonly ClaimStatusNoteEditorUseCase useCase;

        public ClaimStatusNoteEditorController(ClaimStatusNoteEditorUseCase _useCase)
        {
            useCase = _useCase;
        }

        public ClaimStatusNoteEditDto Execute(ClaimStatusNoteEditDto claimStatusNoteDto)
        {
            return useCase.Execute(claimStatusNoteDto);
        }

        public void SaveNote(int noteId, string note, int linkId)
        {
            useCase.SaveNote(noteId, note, linkId);
        }
    }
}
