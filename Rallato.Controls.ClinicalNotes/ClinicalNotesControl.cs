using System.Windows.Forms;
using Rallato.PORep.Progress;
using Rallato.POAssist;
using Rallato.POAssist.Progress.Items;

namespace Rallato.Controls.ClinicalNotes
{
    /// <summary>
    /// The patient's clinical notes control: here the note checks and saves that the Signature Manager
    /// runs on a note outside the notes tree.
    /// </summary>
    public partial class ClinicalNotesControl : UserControl
    {
        public const int MaxNoteLength = 32000;

        /// <summary>
        /// False, after telling the user, when the note's text is longer than a note may be; true when
        /// it may be saved and signed.
        /// </summary>
        public bool HandleClinicalNoteExceedsMaxLength(ClinicalNoteContainer clinicalNote)
        {
            if ((clinicalNote.Note ?? string.Empty).Length <= MaxNoteLength)
                return true;

            MessageBox.Show("The clinical note exceeds the maximum length of " + MaxNoteLength +
                            " characters. Shorten the note before it is saved or signed.",
                            "Clinical Notes", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return false;
        }

        /// <summary>
        /// Stores the container's text on its note (a note not yet stored is added for the patient);
        /// false when the database refused it, which showErrors also tells the user.
        /// </summary>
        public bool SaveNoteNonTreeNode(ClinicalNoteContainer clinicalNote, bool showErrors, Patient patient)
        {
            bool saved;
            if (clinicalNote.Key == 0)
            {
                saved = clinicalNote.DbAdd(patient);
            }
            else
            {
                var record = new ClinicalNoteRecord(clinicalNote.Key) { Text = clinicalNote.Note };
                saved = record.Update();
            }

            if (!saved && showErrors)
                MessageBox.Show("The clinical note could not be saved.", "Clinical Notes", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return saved;
        }
    }
}
