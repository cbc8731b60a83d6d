using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Rallato.AccountAPI.Payment.Standard_and_Split.Business;
using Rallato.AccountAPI.Payments.Business.SplitPayment;
using Rallato.Shared.Forms;

namespace Rallato.AccountAPI.Payments.Forms
{
    /// <summary>
    /// A batch of guarantor payments entered one after another (a day's cheques, say): Add picks a
    /// patient and opens the payment window for a new payment, Edit opens the selected one again; the
    /// list shows each payment written, with the batch's count and total.
    /// </summary>
    public class BatchPaymentForm : Form
    {
        private readonly ListView listPayments = new ListView { Name = "listPayments", View = View.Details, FullRowSelect = true, MultiSelect = false, HideSelection = false, Location = new Point(12, 12), Size = new Size(560, 250) };
        private readonly Label labelTotal = new Label { Name = "labelTotal", AutoSize = true, Location = new Point(12, 274) };
        private readonly Button buttonEdit = new Button { Name = "buttonEdit", Text = "Edit...", Enabled = false, Location = new Point(98, 300) };
        private bool written;

        private BatchPaymentForm()
        {
            Text = "Batch Payments";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(584, 336);
            foreach (var column in new[] { "Date", "Provider", "Patient", "Amount", "Check #" })
                listPayments.Columns.Add(column, column == "Patient" ? 180 : 90, column == "Amount" ? HorizontalAlignment.Right : HorizontalAlignment.Left);
            listPayments.SelectedIndexChanged += (s, e) => buttonEdit.Enabled = listPayments.SelectedItems.Count == 1;
            var add = new Button { Name = "buttonAdd", Text = "Add...", Location = new Point(12, 300) };
            var close = new Button { Name = "buttonClose", Text = "Close", Location = new Point(496, 300) };
            add.Click += (s, e) => AddPayment();
            buttonEdit.Click += (s, e) => EditPayment();
            close.Click += (s, e) => DialogResult = written ? DialogResult.OK : DialogResult.Cancel;
            Controls.AddRange(new Control[] { listPayments, labelTotal, add, buttonEdit, close });
            CancelButton = close;
            ShowTotal();
        }

        private void AddPayment()
        {
            int patientId = SelectPatientForm.Launch(0);
            if (patientId != 0)
                AddRows(PaymentController.LaunchForNewBatchPayment(patientId), listPayments.Items.Count);
        }

        private void EditPayment()
        {
            ListViewItem item = listPayments.SelectedItems[0];
            EPaymentDBOperation result;
            List<IBatchPaymentData> payments = PaymentController.LaunchForExistingBatchPayment(((IBatchPaymentData)item.Tag).PaymentDBId, out result);
            if (result == EPaymentDBOperation.NoDBOperationApplied)
                return;
            // A deleted payment leaves the batch; an edited or split one stands as the payments written.
            int index = item.Index;
            listPayments.Items.Remove(item);
            written = true;
            AddRows(payments, index);
        }

        private void AddRows(List<IBatchPaymentData> payments, int index)
        {
            foreach (IBatchPaymentData payment in payments)
            {
                var item = new ListViewItem(new[] { payment.Date.ToShortDateString(), payment.ProvId, payment.PatName, payment.PayAmt.ToString("N2"), (payment as BatchPaymentData)?.CheckNum }) { Tag = payment };
                listPayments.Items.Insert(index++, item);
                written = true;
            }
            ShowTotal();
        }

        private void ShowTotal()
        {
            decimal total = listPayments.Items.Cast<ListViewItem>().Sum(i => ((IBatchPaymentData)i.Tag).PayAmt);
            labelTotal.Text = string.Format("{0} payment(s), total {1:N2}", listPayments.Items.Count, total);
        }

        /// <summary>OK when the batch wrote, changed or deleted a payment; Cancel otherwise.</summary>
        public static DialogResult LaunchBatchPaymentForm()
        {
            using (var form = new BatchPaymentForm())
                return form.ShowDialog();
        }
    }
}
