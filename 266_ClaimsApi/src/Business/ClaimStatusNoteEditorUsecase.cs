/*
 * Runs the claim status note editor and persists note text. Execute opens the editor through a
 * presenter and returns only the edited note. SaveNote picks add, update or remove from the note
 * text and its id, and runs that choice inside one transaction.
 */
using ClaimsApi.Business_Interfaces;
using ClaimsApi.Dao_Interfaces.ClaimStatus;
using ClaimsApi.Dto.ClaimStatus;
using Rallato.Common.Claims;
using Rallato.Persist.Common;
using Rallato.Shared.Nondb;
using Brivino.Logging;
using System;

namespace ClaimsApi.Business
{
    public class ClaimStatusNoteEditorUseCase
    {
        private static readonly ILog log = Logging.MakeLogger<ClaimStatusNoteEditorUseCase>();
        readonly IClaimStatusDao claimStatusDao;
        readonly IConnectionDao connectionDao;
        readonly IClaimStatusNoteEditorView claimStatusEditorNoteView;

        /// <summary>
        /// Replaced on every SaveNote call, so it holds only the connection of the most recent
        /// save.
        /// </summary>
        IConnection connection = null;

        public ClaimStatusNoteEditorUseCase(IClaimStatusDao claimStatusDao,
            IConnectionDao connectionDao,
            IClaimStatusNoteEditorView claimStatusEditorNoteView)
        {
            this.claimStatusDao = claimStatusDao;
            this.connectionDao = connectionDao;
            this.claimStatusEditorNoteView = claimStatusEditorNoteView;
        }

        /// <summary>
        /// Every save opens its own connection and transaction. On any failure the error is logged,
        /// rolled back and rethrown to the caller.
        /// </summary>
        internal void SaveNote(int noteId, string note, int linkId)
        {
            connection = connectionDao.Get();
            connection.Open();
            connection.BeginTransaction();

            try
            {
                // An empty note removes the stored note; a non-empty note is added when noteId is
                // 0 and updated otherwise. A null note throws here, inside the try, so it is
                // logged and rolled back like any other failure.
                if (note.Length > 0)
                {
                    if (noteId == 0)
                        claimStatusDao.AddNote(noteId, note, linkId, connection);
                    else
                        claimStatusDao.UpdateNote(noteId, note, connection);
                }
                else
                    claimStatusDao.RemoveNote(noteId, linkId, connection);

                connection.Commit();
            }
            catch (Exception ex)
            {
                log?.Error("Error editing the claim status note", ex);
                connection.Rollback();
                throw;
            }
            finally
            {
                connection.Close();
            }
        }

        public ClaimStatusNoteEditDto Execute(ClaimStatusNoteEditDto claimStatusNoteDto)
        {
            var presenter = new ClaimStatusNoteEditorPresenter(claimStatusEditorNoteView);
            var userDidSave = presenter.View(claimStatusNoteDto);

            // A new DTO is returned instead of the input, so only Note carries data back, and only
            // when the view reported a save.
            var returnClaimStatusNoteEditDto = new ClaimStatusNoteEditDto();

            // Only an explicit true copies the note back; false and null both leave the returned
            // note at its default.
            if ((userDidSave.HasValue) && (userDidSave.Value == true))
            {
                returnClaimStatusNoteEditDto.Note = presenter.Note;
            }

            return returnClaimStatusNoteEditDto;
        }
    }
}
