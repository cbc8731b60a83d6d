using System.Drawing;
using System.Windows.Forms;
using Rallato.AccountAPI.PaymentAgreements.Controls;

namespace Rallato.AccountAPI.PaymentAgreements.Forms
{
    /// <summary>
    /// The guarantor's payment agreement notes (admin.fullnotes, agreement note type) in the notes control;
    /// closing offers to save an edited note.
    /// </summary>
    public class PaymentAgreementNotes : Form
    {
        private readonly PaymentAgreementNotesCtrl _notesCtrl;

        public PaymentAgreementNotes(int guarId)
        {
            Text = "Payment Agreement Notes";
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ClientSize = new Size(640, 420);
            _notesCtrl = new PaymentAgreementNotesCtrl { Dock = DockStyle.Fill };
            var close = new Button { Text = "Close", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom, Height = 28 };
            Controls.Add(_notesCtrl);
            Controls.Add(close);
            CancelButton = close;
            _notesCtrl.InjectGuarantorByID(guarId);
            FormClosing += (s, e) => _notesCtrl.SaveNoteCheck(string.Empty);
        }
    }
}
