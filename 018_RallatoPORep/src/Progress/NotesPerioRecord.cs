using System;
using Rallato.Persist;

namespace Rallato.PORep.Progress
{
    /// <summary>
    /// The misc note of a perio exam: a FullNotes row of the perio note type, keyed by the
    /// patient id and the exam date.
    /// </summary>
    [TableMapping("FullNotes")]
    [ConstantColumnParameter("NoteType", (byte)NOTE_PERIO)]
    public class NotesPerioRecord : Persistent
    {
        private const byte NOTE_PERIO = 9;
        private int _noteId;
        private DateTime _date;
        private string _text;

        public NotesPerioRecord() { }

        public NotesPerioRecord(int patientId, DateTime date)
        {
            Load<NotesPerioRecord>(new object[] { patientId, date });
        }

        [ColumnMapping("NoteId"), KeyColumn]
        public int NoteId
        {
            get => _noteId;
            set
            {
                if (_noteId != value)
                {
                    KeyValueChanged = true;
                    Dirty = true;
                    _noteId = value;
                }
            }
        }

        [ColumnMapping("NoteDate"), KeyColumn]
        public DateTime Date
        {
            get => _date;
            set
            {
                if (_date != value)
                {
                    KeyValueChanged = true;
                    Dirty = true;
                    _date = value;
                }
            }
        }

        [ColumnMapping("NoteText")]
        public string Text
        {
            get => _text;
            set
            {
                if (_text != value)
                {
                    Dirty = true;
                    _text = value;
                }
            }
        }
    }
}
