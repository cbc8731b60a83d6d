using System;
using System.Drawing;
using System.Windows.Forms;
using Rallato.PORep.Finance;

namespace Rallato.AccountAPI.PaymentAgreements.Forms
{
    /// <summary>
    /// Enters a guarantor's initial balances once (a guarantor new to the billing system, or still on a
    /// single balance-forward row): the aging buckets and the last payment. OK writes them into the given
    /// aging record; the agreement window stores them.
    /// </summary>
    public class InitialBalances : Form
    {
        private readonly AgingRecord _agingRec;
        private readonly NumericUpDown[] _buckets = new NumericUpDown[4];
        private readonly NumericUpDown _lastPayAmount;
        private readonly DateTimePicker _lastPayDate;

        public InitialBalances(ref AgingRecord agingRec)
        {
            _agingRec = agingRec;
            Text = "Initial Balances";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(300, 250);

            string[] labels = { "0 - 30:", "31 - 60:", "61 - 90:", "91 +:" };
            decimal[] values = { agingRec.Aging0to30, agingRec.Aging31to60, agingRec.Aging61to90, agingRec.Aging91plus };
            for (int i = 0; i < 4; i++)
            {
                Controls.Add(new Label { Text = labels[i], Location = new Point(12, 15 + i * 30), AutoSize = true });
                _buckets[i] = MoneyBox(values[i], 15 + i * 30);
            }
            Controls.Add(new Label { Text = "Last payment:", Location = new Point(12, 135), AutoSize = true });
            _lastPayAmount = MoneyBox(agingRec.LastPayAmount, 135);
            Controls.Add(new Label { Text = "Last payment date:", Location = new Point(12, 165), AutoSize = true });
            _lastPayDate = new DateTimePicker { Format = DateTimePickerFormat.Short, Location = new Point(140, 162), Width = 148 };
            if (agingRec.LastPayDate > _lastPayDate.MinDate)
                _lastPayDate.Value = agingRec.LastPayDate;
            Controls.Add(_lastPayDate);

            var ok = new Button { Text = "OK", Location = new Point(132, 210), Size = new Size(75, 26) };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(213, 210), Size = new Size(75, 26) };
            ok.Click += OkClick;
            Controls.AddRange(new Control[] { ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        private NumericUpDown MoneyBox(decimal value, int top)
        {
            var box = new NumericUpDown { DecimalPlaces = 2, Minimum = -9999999m, Maximum = 9999999m, Location = new Point(140, top - 3), Width = 148, Value = value, ThousandsSeparator = true };
            Controls.Add(box);
            return box;
        }

        private void OkClick(object sender, EventArgs e)
        {
            _agingRec.Aging0to30 = _buckets[0].Value;
            _agingRec.Aging31to60 = _buckets[1].Value;
            _agingRec.Aging61to90 = _buckets[2].Value;
            _agingRec.Aging91plus = _buckets[3].Value;
            _agingRec.LastPayAmount = _lastPayAmount.Value;
            _agingRec.LastPayDate = _lastPayDate.Value.Date;
            DialogResult = DialogResult.OK;
        }
    }
}
