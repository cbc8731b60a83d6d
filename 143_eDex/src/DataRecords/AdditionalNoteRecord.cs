using ValtaNix.Common.Interfaces;

namespace eDex.DataRecords
{
    /// <summary>The eDex note (admin.edex_notes, RTF text) kept for one directory entry of one kind.</summary>
    public class AdditionalNoteRecord
    {
        private readonly IRallatoExtendedNote _note;

        public AdditionalNoteRecord(ENoteSource source, int entityId)
        {
            _note = PelneroConnection.GetExtendedNote(entityId, (int)source);
            if (_note.NoteID == 0)
            {
                _note.AttachedToID = entityId;
                _note.AttachToType = (int)source;
            }
        }

        /// <summary>0 while the entry has no stored note.</summary>
        public int NoteId => _note.NoteID;

        public string RTFText { get => _note.NoteText; set => _note.NoteText = value; }

        /// <summary>Writes the note (a new row the first time).</summary>
        public bool ApplyToDatabase() => _note.Update();
    }
}
