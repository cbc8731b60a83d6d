/*
 * Loads the note whose type is 119 and whose note id equals the given exception id, using the
 * ExceptionNote filter declared on the class, and returns the first match or null.
 */
using Rallato.Persist;

namespace Rallato.PORep.Notations
{
    [DefineFilter("ExceptionNote", " notetype = 119 and noteid=? ", "@exceptionid")]
    public class ExceptionNoteRecord : FullNotesRecord
    {
        public const int EXCEPTION_NOTE_RECORD_TYPE = 119;

        public const string EXCEPTION_NOTE_FILTER = "ExceptionNote";

        public static ExceptionNoteRecord GetExceptionNote(int exceptionid)
        {
            EntityCollection<ExceptionNoteRecord> myNoteList = EntityCollection<ExceptionNoteRecord>.LoadByFilter(ExceptionNoteRecord.EXCEPTION_NOTE_FILTER, exceptionid);
            // A null or empty result gives null. When several notes match, only the first in
            // collection order is returned.
            if (myNoteList != null && myNoteList.Count > 0)
                return myNoteList[0];
            return null;
        }
    }
}
