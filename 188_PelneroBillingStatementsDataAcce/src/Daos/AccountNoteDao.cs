/*
 * Fetches the text of the note of type 16 stored for a patient id, on the caller's connection or a
 * newly created one.
 */
using Pelnero.BillingStatements.Entities.Daos;
using Rallato.Persist.Common;
using Rallato.Persist.Core;

namespace Pelnero.BillingStatements.DataAccess.Daos
{
    public class AccountNoteDao : IAccountNoteDao
    {
        private static readonly int ACCOUNT_NOTE_TYPE = 16;

        public string LoadAccountNote(int patientId)
        {
            return LoadAccountNote(patientId, null);
        }

        public string LoadAccountNote(int patientId, IConnection connection)
        {
            // A null connection falls back to a new one from Manager.
            var con = connection ?? new Manager().CreateConnection();
            var noteResult =
                con.ExecuteSQLQuerySelect<BillingStatementMessage>
                    (string.Format("SELECT notetype, noteid, notetext from admin.fullnotes where notetype = {0} AND noteid = {1}",
                        ACCOUNT_NOTE_TYPE,
                        patientId));
            // No row gives null; of several rows, only the first is used.
            if (noteResult.Count <= 0)
            {
                return null;
            }

            return noteResult[0].NoteText;
        }
    }
}
