/*
 * Copies an edit request into a fresh note view model, shows it through the injected view, and
 * keeps that view model so the edited text can be read back after the view returns.
 */
using ClaimsApi.Business_Interfaces;
using ClaimsApi.Dto.ClaimStatus;

namespace ClaimsApi.Business
{
    public class ClaimStatusNoteEditorPresenter
    {
        ClaimStatusNoteEditorViewModel viewModel = null;
        IClaimStatusNoteEditorView claimStatusNoteEditorView = null;

        /// <summary>
        /// Null until View has been called; after that it reflects whatever text the view left in
        /// the view model.
        /// </summary>
        public string Note { get { return viewModel?.Note; } }

        public ClaimStatusNoteEditorPresenter(IClaimStatusNoteEditorView claimStatusNoteEditorView)
        {
            this.claimStatusNoteEditorView = claimStatusNoteEditorView;
        }

        public bool? View(ClaimStatusNoteEditDto claimStatusNoteDto)
        {
            viewModel = new ClaimStatusNoteEditorViewModel
            {
                Note = claimStatusNoteDto.Note,
                NoteId = claimStatusNoteDto.NoteId,
                NoteStatus = claimStatusNoteDto.NoteStatus,
                LinkId = claimStatusNoteDto.LinkId
            };

            // Returns the view's nullable result unchanged; the use case treats only true as a
            // save.
            return claimStatusNoteEditorView.View(viewModel);
        }
    }
}
