/*
 * Maps FullNotes rows of one note type, which the NoteType constant column parameter fixes, keyed
 * by note id alone and with the same change flags as the other note records. LoadByNoteID returns
 * the matching rows through a connection the caller supplies.
 */
using Rallato.Persist.Core;
using Rallato.Persist;

namespace Rallato.PORep
{
    [TableMapping("FullNotes")]
    [ConstantColumnParameter("NoteType", NOTE_AUTOCHARTNUM)]
    [DefineFilter("LoadByNoteID", "NoteID = ?", "@NoteID")]
    public class NotesAutoChartNumberRecord:Persistent
    {
        /// <summary>
        /// The NoteType value fixed for every row of this class through the ConstantColumnParameter
        /// attribute.
        /// </summary>
        internal const byte NOTE_AUTOCHARTNUM = 13;
        int _noteId;
        string _text;
        public NotesAutoChartNumberRecord(){}
        public NotesAutoChartNumberRecord(int noteId){
            Load<NotesAutoChartNumberRecord>(noteId);
        }

        [ColumnMapping("NoteId")]
        [KeyColumn]
        public int NoteId
        {
            get { return _noteId; }
            // Only a real change marks the record, and because the id is the key it also sets
            // KeyValueChanged.
            set { if (_noteId != value)
                        { KeyValueChanged = true; 
                          Dirty = true;
                          _noteId = value;
            }}
        }

        [ColumnMapping("NoteText")]
        public string Text
        {
            get { return _text; }
            // The != operator compares strings ordinally, so a change of letter case counts as a
            // change.
            set { if (_text != value)
                    { Dirty = true;
                      _text = value;
            }}
        }
        public static EntityCollection<NotesAutoChartNumberRecord> LoadByNoteID(Rallato.Persist.Core.Connection con, int NoteID)
        {
            return EntityCollection<NotesAutoChartNumberRecord>.LoadByFilter(con, "LoadByNoteID", NoteID);
        }
    }
}
