/*
 * Shows a guarantor's payment agreement notes as a list of dates beside a rich text editor, with
 * toolbar buttons that call the notes view model and then refresh which controls are enabled.
 * Unsaved edits are found by comparing the editor text with the view model's OriginalText, and the
 * user is asked to save before creating a new note or switching to another one.
 * InjectGuarantorByID loads the notes and must run before the buttons are used. The editor text is
 * normalized and held to the editor's MaxLength as the user types.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Rallato.AccountAPI.PaymentAgreements.Business;
using Rallato.AccountAPI.PaymentAgreements.Forms;
using Rallato.PORep;
using Rallato.POAssist;
using Rallato.Shared.Nondb;

namespace Rallato.AccountAPI.PaymentAgreements.Controls
{
    public partial class PaymentAgreementNotesCtrl : UserControl
    {
        private IPaymentAgreementNotes _viewModel;
        /// <summary>
        /// Carries the truncation state from one TextChanged pass to the next. Because it is
        /// static, every instance of this control shares it.
        /// </summary>
        private static bool textLimitExceeded;

        public PaymentAgreementNotesCtrl()
        {
            InitializeComponent();
            // The editor stays disabled until a note is selected; UpdateButtonState enables it.
            NotesTB.Enabled = false;
            _viewModel = new PaymentAgreementNotesViewModel();
        }

        public void InjectGuarantorByID(int guarID)
        {
            _viewModel.LoadNotesForGuar(guarID);
            NotesLB.Items.AddRange(_viewModel.GetListofNotes().ToArray());
            // A new note is offered only when no note dated today was loaded.
            NewNoteBtn.Enabled = !_viewModel.HasNoteForToday;
        }

        public void InjectGuarantor(Patient guar)
        {
            InjectGuarantorByID(guar.GuarantorId);
        }

        private void NewNoteBtn_Click(object sender, EventArgs e)
        {
            SaveNoteCheck(NotesTB.Text);
            // Offers to save any pending edits first, then reuses a pending new note if there is
            // one.
            var newEntry = _viewModel.HasNewNote() ? _viewModel.NewNote : _viewModel.CreateNewNote();
            // Inserting at index 0 matches the newest-first order, since the new note is dated
            // today. Selecting it raises SelectedIndexChanged, which loads its empty text into the
            // editor.
            NotesLB.Items.Insert(0, newEntry);
            NotesLB.SelectedItem = newEntry;

            NewNoteBtn.Enabled = false;
            DeleteNoteBtn.Enabled = true;
            ChangeDateBtn.Enabled = true;
            CopyNoteBtn.Enabled = true;
        }

        private void DeleteNoteBtn_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(@"Do you want to delete this payment agreement note?", @"Delete Agreement Note?",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // Deleting the pending new note frees today again, so New is re-enabled.
                if ((PaymentAgreementNotesRecord)NotesLB.SelectedItem == _viewModel.NewNote)
                    NewNoteBtn.Enabled = true;
                _viewModel.DeleteNote((PaymentAgreementNotesRecord)NotesLB.SelectedItem);
                NotesLB.Items.Remove(NotesLB.SelectedItem);
                // Clearing the selection raises SelectedIndexChanged with no item. That resets
                // OriginalText to empty, so the empty editor text set next does not count as an
                // unsaved edit.
                NotesLB.SelectedIndex = -1;
                NotesTB.Text = string.Empty;
            }
        }

        // this button saves the current note text for the selected note. 
        private void SaveNoteBtn_Click(object sender, EventArgs e)
        {
            _viewModel.SaveNote(NotesTB.Text);
            UpdateButtonState();
        }
       
        private void ChangeDateBtn_Click(object sender, EventArgs e)
        {
            // Opens the date dialog with the selected note's current date.
            var form = new ChangeDateForm(((PaymentAgreementNotesRecord)NotesLB.SelectedItem).Notedate);
            if (form.ShowDialog() == DialogResult.OK)
            {
                var dateIsFine = true;
                foreach (PaymentAgreementNotesRecord note in NotesLB.Items)
                {
                    // Dates must stay unique across notes; any other note already on the chosen
                    // date rejects the change.
                    if (note == (PaymentAgreementNotesRecord)NotesLB.SelectedItem || note.Notedate != form.Date) continue;
                    MessageBox.Show(@"You may not change the date to one that matches the date of another note.",
                        @"Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    dateIsFine = false;
                    break;
                }

                if (dateIsFine)
                {
                    // SaveDate re-inserts the record and re-sorts the view model's list.
                    _viewModel.SaveDate(form.Date);

                    // We may change the sorting of the list if the date changes
                    // because it's sorted by date, so we need to remove and reinsert
                    // the note items in the correct sorted way.
                    ((PaymentAgreementNotesRecord)NotesLB.SelectedItem).Notedate = form.Date;
                    // The list box is rebuilt from the re-sorted list.
                    NotesLB.Items.Clear();
                    NotesLB.Items.AddRange(_viewModel.GetListofNotes().ToArray());
                    // Because dates are unique, the first note on the chosen date is the moved
                    // note, and it is selected again.
                    foreach (PaymentAgreementNotesRecord note in NotesLB.Items)
                    {
                        if (note.Notedate != form.Date) continue;
                        NotesLB.SelectedItem = note;
                        return;
                    }
                }
            }
        }

        private void CopyAllNotesBtn_Click(object sender, EventArgs e)
        {
            var result = DialogResult.Yes;
            // CopyAllNotes copies only stored text, so edits still in the editor would be left
            // out; the user is warned and can cancel.
            if (NotesTB.Text != _viewModel.OriginalText)
            {
                result = MessageBox.Show(@"The current note is not saved. Only saved notes will be copied to the clipboard. Continue?", @"Copy All Payment Agreement Notes", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            }
            if (result == DialogResult.Yes)
            {
                _viewModel.CopyAllNotes();
            }
        }

        private void CopyNoteBtn_Click(object sender, EventArgs e)
        {
            // Copies the editor text, unsaved edits included.
            _viewModel.CopyNote(NotesTB.Text);
        }

        /// <summary>
        /// Returns true only when the user chose to save and the save succeeded. It returns false
        /// when nothing changed, when the user declined, or when the save failed.
        /// </summary>
        public bool SaveNoteCheck(string currentText)
        {
            var retVal = false;
            if (NotesTB.Text != _viewModel.OriginalText)
            {
                // We need to test that the text has changed and if it has ask the user if they want to save it or not
                if (MessageBox.Show(@"Do you want to save the note before continuing?", @"Save Note", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    retVal = _viewModel.SaveNote(NotesTB.Text);
                    if (!retVal)
                        MessageBox.Show(@"Unable to save note.");
                }
            }
            return retVal;
        }

        private void NotesLB_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_viewModel.OriginalText != NotesTB.Text && (PaymentAgreementNotesRecord)NotesLB.SelectedItem != null)
                SaveNoteCheck(NotesTB.Text);
            var item = (PaymentAgreementNotesRecord) NotesLB.SelectedItem;
            PaymentAgreementNotesRecord selectedNote;
            // A null result (no selection) leaves the editor text as it is; the cleared baseline
            // then makes that text count as unchanged only if it is empty.
            if ((selectedNote = _viewModel.ChangeSelection(item)) != null)
            {
                NotesTB.Text = selectedNote.Notetext;
            }
            UpdateButtonState();
        }

        /// <summary>
        /// The Save button is left alone here; EnableSaveButton sets it on each text change.
        /// </summary>
        private void UpdateButtonState()
        {
            NewNoteBtn.Enabled = !_viewModel.HasNoteForToday;
            DeleteNoteBtn.Enabled = NotesLB.SelectedIndex >=0;
            ChangeDateBtn.Enabled = NotesLB.SelectedIndex >=0;
            CopyNoteBtn.Enabled = NotesLB.SelectedIndex >= 0;
            NotesTB.Enabled = NotesLB.SelectedIndex >= 0;
            CopyAllNotesBtn.Enabled = NotesLB.Items.Count > 0;
        }
        
        /// <summary>
        /// Each change first normalizes lone carriage returns and then truncates to MaxLength,
        /// which the designer sets to 8100. Fixed or truncated text is written back to the editor,
        /// and a set truncation flag is handled and cleared on the next pass through the else
        /// branch.
        /// </summary>
        private void NoteTextChanged(object sender, EventArgs e)
        {
            EnableSaveButton();
            var text = string.Empty;
            var hasCrOnlys = false;

            if (!textLimitExceeded)
            {
                text = TextboxCorrection.FixCrLf(NotesTB.Text, out hasCrOnlys);
                text = TextboxCorrection.TruncateText(text, NotesTB.MaxLength, out textLimitExceeded);
                if (hasCrOnlys | textLimitExceeded)
                { //clear fixed/truncated flags and re-assign
                    NotesTB.Text = text;
                    hasCrOnlys = false;
                }
            }
            else
            {
                if (text.Length == 0)
                    textLimitExceeded = false;
                else
                {
                    MessageBox.Show(@"The text exceeds the maximum character limit. It has been shortened to fit the space limit.",
                        @"Pelnero Dental Systems", MessageBoxButtons.OK);
                    textLimitExceeded = false;
                    NotesTB.SelectionStart = NotesTB.Text.Length;
                    NotesTB.ScrollToCaret();
                }
            }
            // Clears any selection left after the text is reassigned.
            NotesTB.SelectionLength = 0;
        }

        private void EnableSaveButton()
        {
            // Save is enabled only while the editor text differs from the note's last-saved text.
            SaveNoteBtn.Enabled = _viewModel.HasNoteChanged(NotesTB.Text);
        }
    }
}
