using System.Drawing;
using System.Windows.Forms;
using Brivino.Gui.Mvvm.WinForms;

namespace Pelnero.BillingStatements.UI
{
    /// <summary>
    /// The progress window of a statement submission (026's MultiStatusPresenter): one labelled progress bar
    /// per status line that AddStatus adds; the window grows with the view model's DialogHeight.
    /// </summary>
    public class MultiStatusView : BaseView<MultiStatusViewModel>, IMultiStatusView
    {
        private const int LineHeight = 44;
        private readonly FlowLayoutPanel panelLines;
        private readonly Label labelSubmitting;

        public MultiStatusView()
        {
            Text = "Billing Statements";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(420, 40);
            labelSubmitting = new Label { Text = "Submitting statements...", Dock = DockStyle.Top, Height = 24 };
            panelLines = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false };
            Controls.Add(panelLines);
            Controls.Add(labelSubmitting);
            Shown += (s, e) => IsShowing = true;
            FormClosed += (s, e) => IsShowing = false;
        }

        public bool IsShowing { get; set; }

        protected override void Bind()
        {
            ViewModel.ProgressBarHeight = LineHeight;
            labelSubmitting.Visible = ViewModel.ShowSubmittingLabel;
            ViewModel.PropertyChanged += (s, e) => ExecuteOrInvoke(() =>
            {
                labelSubmitting.Visible = ViewModel.ShowSubmittingLabel;
                ClientSize = new Size(ClientSize.Width, 40 + ViewModel.DialogHeight);
            });
        }

        public int AddStatus(string status, int count)
        {
            var line = new StatusLine(this) { LeftAlignedText = status, Total = count };
            ExecuteOrInvoke(() => panelLines.Controls.Add(line.Panel));
            return ViewModel.Add(line);
        }

        /// <summary>One status line: its text and a bar counting up to Total.</summary>
        private class StatusLine : IMultiStatus
        {
            private readonly MultiStatusView view;
            private readonly Label label = new Label { Width = 400, Height = 16 };
            private readonly ProgressBar bar = new ProgressBar { Width = 400, Height = 20 };

            public StatusLine(MultiStatusView view)
            {
                this.view = view;
                Panel = new Panel { Width = 404, Height = LineHeight };
                label.Location = new Point(0, 0);
                bar.Location = new Point(0, 18);
                Panel.Controls.Add(label);
                Panel.Controls.Add(bar);
            }

            public Panel Panel { get; }

            public string LeftAlignedText
            {
                get => label.Text;
                set => label.Text = value;
            }

            public int Total
            {
                get => bar.Maximum;
                set => bar.Maximum = value < 1 ? 1 : value;
            }

            public void Increment(int count)
            {
                view.ExecuteOrInvoke(() => bar.Value = System.Math.Min(bar.Maximum, bar.Value + count));
            }
        }
    }
}
