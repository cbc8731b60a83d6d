/*
 * Row shape that the note query fills, one property per selected column: note id, note type and
 * note text.
 */
using Rallato.Persist;
using Rallato.Persist.Common;

namespace Pelnero.BillingStatements.DataAccess.Daos
{
    public class BillingStatementMessage
    {
        [ColumnMapping("noteid")]
        public int NoteId { get; set; }

        [ColumnMapping("notetype")]
        public int NoteType { get; set; }

        [ColumnMapping("notetext")]
        public string NoteText { get; set; }
    }
}
