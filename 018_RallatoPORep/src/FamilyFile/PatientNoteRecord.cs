/*
 * Maps patient notes in the FullNotes table, pinned by ConstantColumnParameter to NoteType 3.
 * Apart from that constant it has the same shape as GuarantorNoteRecord, with NoteId as the key
 * and Text as the body.
 */
using Rallato.Persist;

namespace Rallato.PORep.FamilyFile
{
	/// <summary>
	/// Description of PatientNoteRecord.
	/// </summary>
	[
	TableMapping("FullNotes"),
	ConstantColumnParameter("NoteType", (byte)3)
	]
	public class PatientNoteRecord : Persistent
	{
		#region Constructors

		public PatientNoteRecord ()
		{
		}

		public PatientNoteRecord (int noteID)
		{
			// Loads at construction, passing the id as the single key value in an object array.
			this.Load<PatientNoteRecord> (new object[] { noteID });
		}

		#endregion

		#region Finance Definitions
        private int _noteID;

        /// <summary>
        /// int primary key to the table
        /// </summary>
        [ColumnMapping("NoteID"), KeyColumn]
        public int NoteId
        {
            get
            {
                return _noteID;
            }
            set
            {

                // A different id marks both KeyValueChanged and Dirty; an equal one leaves both
                // alone.
                if (_noteID != value)
                {
                    KeyValueChanged = true;
                    Dirty = true;
                    _noteID = value;
                }
            }
        }
        private string _text;

        [ColumnMapping("NoteText")]
        public string Text
        {
            get
            {
                return _text;
            }
            set
            {

                if (_text != value)
                {
                    Dirty = true;
                    _text = value;
                }
            }

        }
		#endregion
	}
}
