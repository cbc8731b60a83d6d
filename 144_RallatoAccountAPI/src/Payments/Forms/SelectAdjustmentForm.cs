using System.Drawing;
using System.Windows.Forms;
using Rallato.AccountAPI.Payments.Business;
using Rallato.Common.Finance;

namespace Rallato.AccountAPI.Payments.Forms
{
    /// <summary>
    /// The ledger's Enter Adjustment choice (AdjustmentController.LaunchEnterAdjustmentForm): a credit or a charge
    /// adjustment for the patient, then that adjustment's window.
    /// </summary>
    internal class SelectAdjustmentForm : Form
    {
        public int PatientId { get; set; }
        public bool IsFamilyView { get; set; }

        public SelectAdjustmentForm()
        {
            Text = "Enter Adjustment";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(300, 80);
            var credit = new Button { Name = "_creditButton", Text = "C&redit Adjustment", Location = new Point(12, 12), Size = new Size(134, 26) };
            var charge = new Button { Name = "_chargeButton", Text = "C&harge Adjustment", Location = new Point(154, 12), Size = new Size(134, 26) };
            var cancel = new Button { Name = "_cancelButton", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(213, 46) };
            credit.Click += (s, e) => Enter(PaymentAdjustmentType.Credit);
            charge.Click += (s, e) => Enter(PaymentAdjustmentType.Charge);
            Controls.AddRange(new Control[] { credit, charge, cancel });
            CancelButton = cancel;
        }

        private void Enter(PaymentAdjustmentType type)
        {
            Hide();
            DialogResult = AdjustmentController.LaunchEnterAdjustmentForm(Owner, PatientId, IsFamilyView, type) ? DialogResult.OK : DialogResult.Cancel;
        }
    }
}
