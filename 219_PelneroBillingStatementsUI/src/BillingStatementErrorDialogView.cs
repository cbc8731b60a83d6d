using System.Drawing;
using System.Windows.Forms;
using Brivino.Gui.Mvvm.WinForms;
using Pelnero.BillingStatements.Entities;
using Pelnero.BillingStatements.ErrorMessage;

namespace Pelnero.BillingStatements.UI
{
    /// <summary>
    /// The statement run's error dialog (026's ErrorMessagePresenter): the title, the message, what to do
    /// next and the service's error text.
    /// </summary>
    public class BillingStatementErrorDialogView : BaseView<BillingStatementErrorViewModel>, IBillingStatementErrorDialogView
    {
        private readonly Label labelMessage = new Label { Dock = DockStyle.Top, Height = 60 };
        private readonly Label labelActionStep = new Label { Dock = DockStyle.Top, Height = 40 };
        private readonly TextBox textBoxError = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };

        public BillingStatementErrorDialogView()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(420, 240);
            var buttonOk = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            Controls.Add(textBoxError);
            Controls.Add(labelActionStep);
            Controls.Add(labelMessage);
            Controls.Add(buttonOk);
            AcceptButton = buttonOk;
        }

        protected override void Bind()
        {
            Text = ViewModel.Title;
            labelMessage.Text = ViewModel.Message;
            labelActionStep.Text = ViewModel.ActionStep;
            textBoxError.Text = ViewModel.ErrorMessage;
        }
    }
}
