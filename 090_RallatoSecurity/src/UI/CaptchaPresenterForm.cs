/*
 * Shows read-only text and a captcha phrase in a modal dialog, and enables OK only while the typed
 * entry matches the phrase. ShowCaptchaDialog fills the controls, stores the phrase and clears the
 * entry box before ShowDialog. Each text change compares the trimmed entry with the phrase,
 * ignoring case.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Rallato.Controls.Core.Text;

namespace Rallato.Security.UI
{
	public class CaptchaPresenterForm : Form, ICaptchaPresenter
	{
		private System.ComponentModel.IContainer components;
		private RichTextEditor _captchaTextBox;
		private TextBox _validationTextBox;
		private Button _okayButton;
		private Button _cancelButton;
		private Label _captchaLabel;
		private Label _captchaInstruction;

		public CaptchaPresenterForm()
		{
			InitializeComponent();
		}

		public DialogResult ShowCaptchaDialog(Size? minimumSize, string caption, string content, string captcha, string instruction)
		{
			if (minimumSize.HasValue)
			{
				MinimumSize = minimumSize.Value;
			}

			Text = caption;
			_captchaTextBox.Text = content;
			_captchaInstruction.Text = instruction;
			Captcha = captcha;
			_captchaLabel.Text = Captcha;
			// Clearing a non-empty entry raises TextChanged, which disables OK again, so a match
			// typed during an earlier showing does not carry over.
			_validationTextBox.Text = String.Empty;

			return ShowDialog();
		}

		private string Captcha { get; set; }

		private void ValidationTextBox_TextChanged(object sender, EventArgs e)
		{
			_okayButton.Enabled = string.Compare(_validationTextBox.Text.Trim(), Captcha, true) == 0;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			_captchaTextBox = new RichTextEditor();
			_validationTextBox = new TextBox();
			_okayButton = new Button();
			_cancelButton = new Button();
			_captchaLabel = new Label();
			_captchaInstruction = new Label();
			SuspendLayout();
			// 
			// _captchaTextBox
			// 
			_captchaTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			_captchaTextBox.LabelText = "";
			_captchaTextBox.Location = new Point(11, -13);
			_captchaTextBox.Name = "_captchaTextBox";
			_captchaTextBox.ReadOnly = true;
			_captchaTextBox.ShowCopyBtn = false;
			_captchaTextBox.ShowCutBtn = false;
			_captchaTextBox.ShowDateTimeButton = false;
			_captchaTextBox.ShowPasteBtn = false;
			_captchaTextBox.ShowSpellCheckButton = false;
			_captchaTextBox.Size = new Size(397, 201);
			_captchaTextBox.TabIndex = 0;
			// 
			// _validationTextBox
			// 
			_validationTextBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			_validationTextBox.Location = new Point(11, 232);
			_validationTextBox.Margin = new Padding(2);
			_validationTextBox.Name = "_validationTextBox";
			_validationTextBox.Size = new Size(397, 20);
			_validationTextBox.TabIndex = 3;
			_validationTextBox.TextChanged += ValidationTextBox_TextChanged;
			// 
			// _okayButton
			// 
			_okayButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			_okayButton.DialogResult = DialogResult.OK;
			_okayButton.Enabled = false;
			_okayButton.Location = new Point(280, 262);
			_okayButton.Margin = new Padding(2);
			_okayButton.Name = "_okayButton";
			_okayButton.Size = new Size(60, 23);
			_okayButton.TabIndex = 4;
			_okayButton.Text = "OK";
			_okayButton.UseVisualStyleBackColor = true;
			// 
			// _cancelButton
			// 
			_cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			_cancelButton.DialogResult = DialogResult.Cancel;
			_cancelButton.Location = new Point(348, 262);
			_cancelButton.Margin = new Padding(2);
			_cancelButton.Name = "_cancelButton";
			_cancelButton.Size = new Size(60, 23);
			_cancelButton.TabIndex = 5;
			_cancelButton.Text = "Cancel";
			_cancelButton.UseVisualStyleBackColor = true;
			// 
			// _captchaLabel
			// 
			_captchaLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			_captchaLabel.AutoSize = true;
			_captchaLabel.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			_captchaLabel.Location = new Point(11, 212);
			_captchaLabel.Margin = new Padding(2, 0, 2, 0);
			_captchaLabel.Name = "_captchaLabel";
			_captchaLabel.Size = new Size(75, 13);
			_captchaLabel.TabIndex = 2;
			_captchaLabel.Text = "Text to type";
			// 
			// _captchaInstruction
			// 
			_captchaInstruction.AutoSize = true;
			_captchaInstruction.Location = new Point(12, 191);
			_captchaInstruction.Name = "_captchaInstruction";
			_captchaInstruction.Size = new Size(191, 13);
			_captchaInstruction.TabIndex = 1;
			_captchaInstruction.Text = "Type text exactly as written to continue";
			// 
			// CaptchaPresenterForm
			// 
			AcceptButton = _okayButton;
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = _cancelButton;
			ClientSize = new Size(423, 302);
			ControlBox = false;
			Controls.Add(_captchaInstruction);
			Controls.Add(_captchaLabel);
			Controls.Add(_cancelButton);
			Controls.Add(_okayButton);
			Controls.Add(_validationTextBox);
			Controls.Add(_captchaTextBox);
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "CaptchaPresenterForm";
			StartPosition = FormStartPosition.CenterParent;
			Text = "CaptchaPresenterForm";
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
