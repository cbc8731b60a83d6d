using Rallato.Persist;

namespace Rallato.PORep.Consents
{
    /// <summary>
    /// Note with type 58 in the shared FullNotes table. Type 57 is used by
    /// ConsentAddInfoNoteRecord.
    /// </summary>
    [TableMapping("FullNotes")]
    [ConstantColumnParameter("NoteType", (byte)58)]
    public class SigConNoteRecord : Persistent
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

        public SigConNoteRecord()
        {
        }
    
        /// <summary>
        /// Loads by NoteId, limited to rows with type 58.
        /// </summary>
        public SigConNoteRecord(int noteId)
        {
            this.Load<SigConNoteRecord>(noteId);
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
