using Pelnero.BillingStatements.Entities.Daos;
using Rallato.Persist.Common;
using Rallato.Persist.Core;

namespace Pelnero.BillingStatements.DataAccess.Daos
{
    /// <summary>
    /// The guarantor's billing statement note and the date it is shown until: admin.fullnotes rows of note
    /// types 17 and 18 keyed by the guarantor id (the types that 242's family merge moves with the account note, 16).
    /// </summary>
    public class GuarantorNoteDao : IGuarantorNoteDao
    {
        private const int GuarantorStatementNoteType = 17;
        private const int GuarantorStatementNoteDateType = 18;

        public string LoadGuarantorNote(int patientId)
        {
            return LoadGuarantorNote(patientId, null);
        }

        public string LoadGuarantorNote(int patientId, IConnection connection)
        {
            return Load(GuarantorStatementNoteType, patientId, connection);
        }

        public string LoadGuarantorNoteDate(int patientId)
        {
            return LoadGuarantorNoteDate(patientId, null);
        }

        public string LoadGuarantorNoteDate(int patientId, IConnection connection)
        {
            return Load(GuarantorStatementNoteDateType, patientId, connection);
        }

        /// <summary>No note gives null, as AccountNoteDao does.</summary>
        private static string Load(int noteType, int patientId, IConnection connection)
        {
            var con = connection ?? new Manager().CreateConnection();
            var notes = con.ExecuteSQLQuerySelect<BillingStatementMessage>(
                "SELECT notetype, noteid, notetext FROM admin.fullnotes WHERE notetype = ? AND noteid = ?",
                new SPParamTuple("@noteType", noteType), new SPParamTuple("@noteId", patientId));
            return notes.Count > 0 ? notes[0].NoteText : null;
        }
    }
}
