using System.Drawing;
using System.Windows.Forms;
using Brivino.Gui.Mvvm.WinForms;
using Pelnero.BillingStatements.SuccessfullySentStatements;

namespace Pelnero.BillingStatements.UI
{
    /// <summary>
    /// Says that the statements were sent; View Report opens the submission history of the report's date.
    /// </summary>
    public class SuccessfullySentStatementsView : BaseView<SuccessfullySentStatementsViewModel>, ISuccessfullySentStatementsView
    {
        private readonly Label labelMessage = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };

        public SuccessfullySentStatementsView()
        {
            Text = "Billing Statements";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(380, 120);
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            var buttonClose = new Button { Text = "Close", DialogResult = DialogResult.Cancel };
            var buttonViewReport = new Button { Text = "View Report", Width = 100 };
            buttonViewReport.Click += (s, e) => ViewModel.ViewReportCommand.Execute(this);
            buttons.Controls.Add(buttonClose);
            buttons.Controls.Add(buttonViewReport);
            Controls.Add(labelMessage);
            Controls.Add(buttons);
            CancelButton = buttonClose;
        }

        protected override void Bind()
        {
            labelMessage.Text = $"The statements of {ViewModel.ReportDate:d} were sent successfully.";
        }
    }
}
