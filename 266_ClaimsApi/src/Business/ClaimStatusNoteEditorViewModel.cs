using System.Linq;

namespace ClaimsApi.Business
{
    public class ClaimStatusNoteEditorViewModel
    {
        string originalNote;
        string note;
        public string Note
        {
            get { return note; }
            set
            {
                // The first value assigned is kept as the baseline. Later edits then show up in
                // NoteHasChanged.
                if (originalNote == null)
                {
                    // This should happen only once, on the first assignment of the note.
                    // We don't want it being set again after it's been changed.
                    originalNote = value;
                }
                if (note != value)
                {
                    // The only thing we care about is whether the note has changed from originally opening.
                    note = value;
                }
            }
        }
        public int NoteId { get; set; }
        public int LinkId { get; set; }
        public ManualClaimStatus NoteStatus { get; internal set; }

        public void SaveNote()
        {
            ClaimStatusNoteEditorController.Factory.Make().SaveNote(NoteId, Note, LinkId);
            // After a save, the saved text becomes the new baseline, so NoteHasChanged goes back
            // to false.
            originalNote = Note;
        }

        public bool NoteHasChanged { get { return originalNote != Note; } }
    }
}
