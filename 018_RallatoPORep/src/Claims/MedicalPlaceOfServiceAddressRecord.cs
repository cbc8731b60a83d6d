/*
 * Reads and edits the text of one note row, loaded by NoteId, with a constant NoteType value
 * declared on the class. Setters flag changes through the inherited Dirty property, and changing
 * the NoteId key column also sets KeyValueChanged.
 */
using Rallato.Persist;
using Rallato.Persist.Common;

namespace Rallato.PORep.Claims
{
    [TableMapping("FullNotes")]
    [DefineFilter("LoadById", "NoteId = ?", "@NoteId")]
    [ConstantColumnParameter("NoteType", (byte)36)]
    public class MedicalPlaceOfServiceAddressRecord : Persistent
    {
        private int noteId;
        private string noteText;


        public MedicalPlaceOfServiceAddressRecord()
        { }



        public MedicalPlaceOfServiceAddressRecord(int noteId, IConnection connection = null)
        {
            // This writes the field, not the property, so neither Dirty nor KeyValueChanged is set
            // before Load runs. The key goes to Load in a one-element array, and a null connection
            // is passed on as given.
            this.noteId = noteId;
            Load<MedicalPlaceOfServiceAddressRecord>( new object[] { noteId }, connection );
        }

        [ColumnMapping("NoteId"), KeyColumn]
        public int NoteId
        {
            get
            {
                return noteId;
            }
            set
            {
                if( noteId != value )
                {
                    KeyValueChanged = true;
                    Dirty = true;
                    noteId = value;
                }
            }
        }
        [ColumnMapping("NoteText")]
        public string NoteText
        {
            get
            {
                return noteText;
            }
            set
            {
                if( noteText != value )
                {
                    Dirty = true;
                    noteText = value;
                }
            }
        }
    }
}
