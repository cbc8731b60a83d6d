using System;
using System.Drawing;
using System.Windows.Forms;

namespace Rallato.AccountAPI.PaymentAgreements.Forms
{
    /// <summary>
    /// Asks for a new date (of a payment agreement note); OK leaves it in Date.
    /// </summary>
    public class ChangeDateForm : Form
    {
        private readonly DateTimePicker _datePicker;

        public ChangeDateForm(DateTime date)
        {
            Text = "Change Date";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(260, 90);
            _datePicker = new DateTimePicker { Format = DateTimePickerFormat.Short, Location = new Point(12, 12), Width = 236, Value = date.Date };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(92, 52), Size = new Size(75, 26) };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(173, 52), Size = new Size(75, 26) };
            Controls.AddRange(new Control[] { _datePicker, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public DateTime Date => _datePicker.Value.Date;
    }
}
