using System;
using System.Drawing;
using System.Windows.Forms;
using Brivino.Gui.Mvvm.WinForms;
using Pelnero.BillingStatements.Entities;

namespace Pelnero.BillingStatements.UI
{
    /// <summary>
    /// The small window that shows what the statement run is doing (026's StatusPresenter): one line of text
    /// that follows the view model's Status, closed by the presenter when the run ends.
    /// </summary>
    public class StatusView : BaseView<StatusViewModel>, IStatusView
    {
        private readonly Label labelStatus;

        public StatusView()
        {
            Text = "Billing Statements";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(380, 70);
            labelStatus = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
            Controls.Add(labelStatus);
            Shown += (s, e) => IsShowing = true;
            FormClosed += (s, e) => IsShowing = false;
        }

        public bool IsShowing { get; private set; }

        protected override void Bind()
        {
            labelStatus.Text = ViewModel.Status;
            ViewModel.PropertyChanged += (s, e) => ExecuteOrInvoke(() => labelStatus.Text = ViewModel.Status);
        }
    }
}
