using System;
using System.Drawing;
using System.Windows.Forms;

namespace BlastASAP.Core.Dialogs
{
    /// <summary>
    /// Composes the blast text: the practice's header and call-back footer around the typed message (a spell
    /// checked box), the character count and the multiple-texts warning, the confirmation e-mail; Save keeps
    /// message and e-mail as the defaults, Send validates the message and opens the verification.
    /// </summary>
    public class TextSetupView : Form
    {
        private readonly TextSetupViewModel model;
        private readonly SpellBoxCtrl messageBox = new SpellBoxCtrl { Multiline = true, WordWrap = true };
        private readonly TextBox emailBox = new TextBox();
        private readonly Label countLabel = new Label { AutoSize = true };
        private readonly Label warningLabel = new Label { AutoSize = true, ForeColor = Color.Red };
        private readonly Button saveButton = new Button { Text = "Sa&ve as Default" };
        private readonly Button sendButton = new Button { Text = "&Send" };

        public TextSetupView(TextSetupViewModel model)
        {
            this.model = model;
            Text = "Text Setup";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(420, 400);

            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, Padding = new Padding(8) };
            layout.Controls.Add(new Label { Text = model.RecipientsStr, AutoSize = true });
            layout.Controls.Add(new Label { Text = model.HeaderText.TrimEnd(), AutoSize = true });
            messageBox.Size = new Size(396, 120);
            messageBox.Text = model.Text;
            layout.Controls.Add(messageBox);
            layout.Controls.Add(new Label { Text = model.FooterText.TrimStart(), AutoSize = true, MaximumSize = new Size(396, 0) });
            layout.Controls.Add(countLabel);
            layout.Controls.Add(warningLabel);
            layout.Controls.Add(new Label { Text = "Confirmation e-mail:", AutoSize = true });
            emailBox.Width = 396;
            emailBox.Text = model.Email;
            layout.Controls.Add(emailBox);

            var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Fill };
            var closeButton = new Button { Text = "&Close", DialogResult = DialogResult.Cancel };
            buttons.Controls.AddRange(new Control[] { closeButton, sendButton, saveButton });
            layout.Controls.Add(buttons);
            Controls.Add(layout);
            CancelButton = closeButton;

            messageBox.TextChanged += (s, e) => { model.Text = messageBox.Text; UpdateState(); };
            emailBox.TextChanged += (s, e) => { model.Email = emailBox.Text; UpdateState(); };
            saveButton.Click += (s, e) => { model.DefaultTextMessage = model.Text; model.DefaultConfirmationEmail = model.Email; UpdateState(); };
            sendButton.Click += SendButton_Click;
            UpdateState();
        }

        private void UpdateState()
        {
            model.UpdateCharacterCountStr(model.CharCount);
            countLabel.Text = model.CharacterCountStr;
            warningLabel.Text = model.ShowWarning ? model.WarningMsg : string.Empty;
            saveButton.Enabled = model.EnableSave;
            sendButton.Enabled = model.EnableSend;
        }

        private void SendButton_Click(object sender, EventArgs e)
        {
            if (!model.ValidateText())
                return;
            using (var verifyView = new VerifySendTextView(model))
            {
                if (verifyView.ShowDialog(this) == DialogResult.OK)
                {
                    DialogResult = DialogResult.OK;
                    Close();
                }
            }
        }
    }
}
