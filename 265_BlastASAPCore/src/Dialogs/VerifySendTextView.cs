using System;
using System.Drawing;
using System.Windows.Forms;
using DxConnectApi;

namespace BlastASAP.Core.Dialogs
{
    /// <summary>
    /// Shows the blast as it will go out (the whole text, the recipients, the confirmation e-mail); Send leaves
    /// it with the eSync manager through the Digital Highway (DXConnect's Communication Manager), which must be
    /// running.
    /// </summary>
    public class VerifySendTextView : Form
    {
        private readonly TextSetupViewModel model;

        public VerifySendTextView(TextSetupViewModel model)
        {
            this.model = model;
            Text = "Verify Text";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(420, 330);

            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, Padding = new Padding(8) };
            layout.Controls.Add(new Label { Text = model.RecipientsStr, AutoSize = true });
            layout.Controls.Add(new TextBox { Text = model.FinalText, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Size = new Size(396, 180) });
            layout.Controls.Add(new Label { Text = "Confirmation e-mail: " + model.Email, AutoSize = true });
            if (model.ShowWarning)
                layout.Controls.Add(new Label { Text = model.WarningMsg, AutoSize = true, ForeColor = Color.Red });

            var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Fill };
            var cancelButton = new Button { Text = "&Cancel", DialogResult = DialogResult.Cancel };
            var sendButton = new Button { Text = "&Send" };
            buttons.Controls.AddRange(new Control[] { cancelButton, sendButton });
            layout.Controls.Add(buttons);
            Controls.Add(layout);
            CancelButton = cancelButton;
            sendButton.Click += SendButton_Click;
        }

        private void SendButton_Click(object sender, EventArgs e)
        {
            if (!TextSetupViewModel.IsESyncInstalledAndRunning)
                return;
            string response;
            if (new CommManager().SendTextMessageThroughDigitalHighway(model.GetTextData().Serialize(), out response))
            {
                MessageBox.Show("Your text message has been sent to the eSync manager.", "Pelnero Dental");
                DialogResult = DialogResult.OK;
                Close();
            }
            else
            {
                MessageBox.Show("The text message could not be sent: " + response, "Pelnero Dental");
            }
        }
    }
}
