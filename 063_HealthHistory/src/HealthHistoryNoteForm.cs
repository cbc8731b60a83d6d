/*
 * Dialog that edits the view model's MedAlertNote in a rich text editor. The note is loaded with
 * CRLF turned into LF. Only the OK button writes the text back, converting LF to CRLF again, and
 * Cancel closes without touching the view model.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Rallato.PORep.HealthHistory;
using Rallato.Controls.Core.Text;

namespace HealthHistory
{
    public partial class HealthHistoryNoteForm : Form
    {
        readonly HHFormViewModel viewModel;

        public HealthHistoryNoteForm(HHFormViewModel viewmod)
        {
            this.viewModel = viewmod;
            InitializeComponent();
            richTextEditor1.Text = viewModel.MedAlertNote.Replace("\r\n", "\n");
            this.ActiveControl = richTextEditor1.GetRtbControl();
        }

        public HealthHistoryNoteForm(HHFormViewModel viewmod, string hhNoteText) : this(viewmod)
        {
            // A single LF is inserted only when both texts are non-empty and the note doesn't
            // already end in one, so "A" plus "B" and "A\n" plus "B" both give "A\nB".
            if (richTextEditor1.Text.Length > 0 && richTextEditor1.Text.Last() != '\n' && hhNoteText.Length > 0)
                this.richTextEditor1.AppendText("\n");
            if (hhNoteText.Length > 0)
                this.richTextEditor1.AppendText(hhNoteText.Replace("\r\n", "\n")); 
        }

        private void CancelBtn_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void OKBtn_Click(object sender, EventArgs e)
        {
            viewModel.MedAlertNote = richTextEditor1.Text.Replace("\n", "\r\n");
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
