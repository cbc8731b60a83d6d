using System.Drawing;
using System.Windows.Forms;
using Rallato.PORep.Progress;
using Rallato.POAssist;
using Rallato.POAssist.Progress.Items;

namespace Rallato.Controls.ProgressNotes.Helper_Forms
{
    /// <summary>
    /// Edits the text of a stored clinical note. OK stores the text on the note; Cancel leaves it. A
    /// signed note is shown read-only.
    /// </summary>
    public class EditClinicalNoteForm : Form
    {
        private readonly ClinicalNoteRecord _note;
        private readonly TextBox _noteText = new TextBox { Multiline = true, AcceptsReturn = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill };
        private readonly Button _ok = new Button { Text = "OK" };
        private readonly Button _cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };

        public EditClinicalNoteForm(Patient patient, ClinicalNoteContainer clinicalNote)
        {
            _note = new ClinicalNoteRecord(clinicalNote.Key);
            Text = "Clinical Note - " + patient.Name_LFM + " - " + _note.EntryDate.ToShortDateString();
            Size = new Size(520, 380);
            StartPosition = FormStartPosition.CenterScreen;
            CancelButton = _cancel;

            _noteText.Text = _note.Text;
            _noteText.ReadOnly = _note.SignatureId != 0;
            _ok.Click += (s, e) => SaveNote();

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            buttons.Controls.Add(_cancel);
            buttons.Controls.Add(_ok);
            Controls.Add(_noteText);
            Controls.Add(buttons);
        }

        /// <summary>The note's text as the user edits it.</summary>
        public TextBox NoteTextBox => _noteText;

        public static DialogResult Launch(Patient patient, ClinicalNoteContainer clinicalNote)
        {
            using (var form = new EditClinicalNoteForm(patient, clinicalNote))
            {
                return form.ShowDialog();
            }
        }

        private void SaveNote()
        {
            if (!_noteText.ReadOnly && _noteText.Text != _note.Text)
            {
                _note.Text = _noteText.Text;
                if (!_note.Update())
                {
                    MessageBox.Show("The clinical note could not be saved.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            DialogResult = DialogResult.OK;
        }
    }
}
