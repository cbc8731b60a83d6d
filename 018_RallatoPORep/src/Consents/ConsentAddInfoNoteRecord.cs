using Rallato.Persist;

namespace Rallato.PORep.Consents
{
    /// <summary>
    /// Note with type 57 in the shared FullNotes table. The constant column keeps this record's
    /// rows apart from the other note types stored in that table.
    /// </summary>
    [TableMapping("FullNotes")]
    [ConstantColumnParameter("NoteType", (byte)57)]
    public class ConsentAddInfoNoteRecord : Persistent
    {
        #region Column Variables

        /// <summary>
        /// Gets and sets the NoteId column.
        /// </summary>
        private int _noteId;

        /// <summary>
        /// Gets and sets the Text column.
        /// </summary>
        private string _text;

        #endregion

        public ConsentAddInfoNoteRecord()
        {
        }
    
        /// <summary>
        /// Loads by NoteId, limited to rows with this record's NoteType.
        /// </summary>
        public ConsentAddInfoNoteRecord(int noteId)
        {
            this.Load<ConsentAddInfoNoteRecord>(noteId);
        }

        /// <summary>
        /// Gets and sets the <see cref="NoteId"/> column value.
        /// </summary>
        [ColumnMapping("NoteId")]
        [KeyColumn]
        public int NoteId
        {
            get { return _noteId; }
            set 
            { 
                if(_noteId != value)
                {
                    KeyValueChanged = true;
                    Dirty = true;
                    _noteId = value; 
                }
            }
        }

        /// <summary>
        /// Gets and sets the <see cref="Text"/> column value.
        /// </summary>
        [ColumnMapping("NoteText")]
        public string Text
        {
            get { return _text; }
            set 
            { 
                if(_text != value)
                {
                    Dirty = true;
                    _text = value; 
                }
            }
        }
    }
}
