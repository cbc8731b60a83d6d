using System.Drawing;
using System.Windows.Forms;
using Pelnero.BillingStatements.Generate;

namespace Pelnero.BillingStatements.UI
{
    /// <summary>
    /// The choice of how the chosen guarantors' statements go out (026's GenerateBillingStatementPresenter):
    /// electronically (QuickBill), to the report batch or to the printer; the ledger's direct processing
    /// option puts the focus on one of them.
    /// </summary>
    public class BillingStatementSubmissionView : Form, IBillingStatementSubmissionView
    {
        private readonly Button buttonElectronically = new Button { Text = "Send Electronically", Width = 140 };
        private readonly Button buttonBatch = new Button { Text = "Send to Batch", Width = 110 };
        private readonly Button buttonPrint = new Button { Text = "Print", Width = 90 };
        private readonly LinkLabel linkPromo = new LinkLabel { Text = "Learn about electronic statements", AutoSize = true };
        private GenerateBillingStatementViewModel viewModel;

        public BillingStatementSubmissionView()
        {
            Text = "Generate Billing Statements";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(500, 80);
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 40 };
            var buttonClose = new Button { Text = "Close" };
            buttonElectronically.Click += (s, e) => viewModel.SendElectronicallyCommand.Execute(null);
            buttonBatch.Click += (s, e) => viewModel.SendToBatchCommand.Execute(null);
            buttonPrint.Click += (s, e) => viewModel.SendToPrintCommand.Execute(null);
            buttonClose.Click += (s, e) => viewModel.CloseCommand.Execute(null);
            linkPromo.LinkClicked += (s, e) => viewModel.LaunchPromoCommand.Execute(null);
            buttons.Controls.AddRange(new Control[] { buttonElectronically, buttonBatch, buttonPrint, buttonClose });
            linkPromo.Location = new Point(8, 56);
            Controls.Add(linkPromo);
            Controls.Add(buttons);
            CancelButton = buttonClose;
        }

        public void View(GenerateBillingStatementViewModel vm)
        {
            viewModel = vm;
            linkPromo.Visible = vm.QuickBillPromoIsVisible;
            if (vm.SendElectronicallyHasFocus) FocusOnElectronically();
            if (vm.SendToBatchHasFocus) FocusOnBatch();
            if (vm.SendToPrintHasFocus) FocusOnPrint();
            ShowDialog();
        }

        public void CloseView()
        {
            Close();
        }

        public void FocusOnBatch()
        {
            ActiveControl = buttonBatch;
        }

        public void FocusOnPrint()
        {
            ActiveControl = buttonPrint;
        }

        public void FocusOnElectronically()
        {
            ActiveControl = buttonElectronically;
        }
    }
}
