using System.Drawing;
using System.Windows.Forms;

namespace Rallato.AccountAPI.Insurance_Benifits.Forms
{
    /// <summary>
    /// Asks whether the recurring task that resets the benefits of the plans renewing this month
    /// is to be scheduled (PurgeInsBenefitsManager.GetRunSettingsString).
    /// </summary>
    public class PurgeBenefitsForm : Form
    {
        public PurgeBenefitsForm()
        {
            Text = "Reset Insurance Benefits";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(380, 110);
            var label = new Label
            {
                Text = "Reset the benefits, deductibles and maximums of the insurance plans that renew in the month the task runs.",
                Location = new Point(12, 12),
                Size = new Size(356, 48)
            };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(212, 72) };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(293, 72) };
            Controls.AddRange(new Control[] { label, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public static DialogResult Launch()
        {
            using (var form = new PurgeBenefitsForm())
            {
                return form.ShowDialog();
            }
        }
    }
}
