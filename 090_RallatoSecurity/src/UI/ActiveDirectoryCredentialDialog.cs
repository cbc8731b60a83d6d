/*
 * Shows a modal credential prompt whose controls mirror an Active Directory login view model, and
 * closes only once that view model holds a result. Bind resets the result to None and subscribes
 * to property changes, which are copied onto the buttons, error label and text boxes. The user
 * name is pushed to the view model on every keystroke, but the password only when OK is pressed,
 * just before validation. Any attempt to close is cancelled while the result is still None.
 */
using System.ComponentModel;
using Rallato.Controls.Core.Misc;
using Brivino.Gui.Mvvm.WinForms;
using System;
using System.Drawing;
using System.Windows.Forms;
using Rallato.Security.UI;
using Brivino.Gui.Mvvm;

namespace Rallato.Security.UI
{
    public class ActiveDirectoryCredentialDialog : BaseView<IActiveDirectoryLoginViewModel>
    {
        private IContainer components;
        private TextBox TextBoxUser;
        private TextBox TextBoxPass;
        private Label LabelUser;
        private Label LabelPassword;
        private Button ButtonOK;
        private Button ButtonCancel;
        private Label LabelInvalidPassword;
        private RallatoErrorProvider RallatoErrorProvider;

        public ActiveDirectoryCredentialDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Resetting FormResult to None here is what arms the FormClosing guard, so no close can
        /// succeed until validation or Cancel sets a result.
        /// </summary>
        protected override void Bind()
        {
            base.Bind();
            ViewModel.FormResult = DialogResult.None;
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e is null)
            {
                return;
            }

            // Each case copies one view-model property onto its control; property names not listed
            // are ignored.
            switch (e.PropertyName)
            {
                case nameof(ViewModel.OkEnabled):
                    ButtonOK.Enabled = ViewModel.OkEnabled;
                    break;
                case nameof(ViewModel.ShowError):
                    LabelInvalidPassword.Visible = ViewModel.ShowError;
                    break;
                case nameof(ViewModel.ErrorMessage):
                    RallatoErrorProvider.SetError(LabelInvalidPassword, ViewModel.ErrorMessage);
                    break;
                case nameof(ViewModel.UserName):
                    TextBoxUser.Text = ViewModel.UserName;
                    break;
                case nameof(ViewModel.Password):
                    TextBoxPass.Text = ViewModel.Password;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// If ValidateCredentials leaves FormResult at None, the Close call is cancelled by the
        /// FormClosing handler and the dialog stays open with the user's input intact.
        /// </summary>
        private void ButtonOK_Click(object sender, EventArgs e)
        {
            ViewModel.Password = TextBoxPass.Text;
            ViewModel.ValidateCredentials();
            Close();
        }

        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            ViewModel.FormResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// This applies to every close, including the Close calls in both button handlers, so a
        /// result must be set before closing.
        /// </summary>
        private void ActiveDirectoryCredentialDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (ViewModel.FormResult == DialogResult.None)
                e.Cancel = true;
        }

        private void TextBoxUser_TextChanged(object sender, EventArgs e)
        {
            ViewModel.UserName = TextBoxUser.Text;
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
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ActiveDirectoryCredentialDialog));
            this.TextBoxUser = new TextBox();
            this.TextBoxPass = new TextBox();
            this.LabelUser = new Label();
            this.LabelPassword = new Label();
            this.ButtonOK = new Button();
            this.ButtonCancel = new Button();
            this.LabelInvalidPassword = new Label();
            this.RallatoErrorProvider = new RallatoErrorProvider(this.components);
            ((ISupportInitialize)this.RallatoErrorProvider).BeginInit();
            this.SuspendLayout();
            // 
            // TextBoxUser
            // 
            this.TextBoxUser.Location = new Point(31, 28);
            this.TextBoxUser.Name = "TextBoxUser";
            this.TextBoxUser.Size = new Size(341, 20);
            this.TextBoxUser.TabIndex = 1;
            this.TextBoxUser.TextChanged += new EventHandler(this.TextBoxUser_TextChanged);
            // 
            // TextBoxPass
            // 
            this.TextBoxPass.Location = new Point(31, 73);
            this.TextBoxPass.Name = "TextBoxPass";
            this.TextBoxPass.PasswordChar = '•';
            this.TextBoxPass.Size = new Size(341, 20);
            this.TextBoxPass.TabIndex = 3;
            // 
            // LabelUser
            // 
            this.LabelUser.AutoSize = true;
            this.LabelUser.Location = new Point(28, 11);
            this.LabelUser.Name = "LabelUser";
            this.LabelUser.Size = new Size(60, 13);
            this.LabelUser.TabIndex = 0;
            this.LabelUser.Text = "&User Name";
            // 
            // LabelPassword
            // 
            this.LabelPassword.AutoSize = true;
            this.LabelPassword.Location = new Point(28, 56);
            this.LabelPassword.Name = "LabelPassword";
            this.LabelPassword.Size = new Size(53, 13);
            this.LabelPassword.TabIndex = 2;
            this.LabelPassword.Text = "&Password";
            // 
            // ButtonOK
            // 
            this.ButtonOK.Enabled = false;
            this.ButtonOK.Location = new Point(216, 126);
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.Size = new Size(75, 23);
            this.ButtonOK.TabIndex = 5;
            this.ButtonOK.Text = "OK";
            this.ButtonOK.UseVisualStyleBackColor = true;
            this.ButtonOK.Click += new EventHandler(this.ButtonOK_Click);
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.DialogResult = DialogResult.Cancel;
            this.ButtonCancel.Location = new Point(297, 126);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new Size(75, 23);
            this.ButtonCancel.TabIndex = 6;
            this.ButtonCancel.Text = "Cancel";
            this.ButtonCancel.UseVisualStyleBackColor = true;
            this.ButtonCancel.Click += new EventHandler(this.ButtonCancel_Click);
            // 
            // LabelInvalidPassword
            // 
            this.LabelInvalidPassword.AutoSize = true;
            this.LabelInvalidPassword.ForeColor = Color.Red;
            this.LabelInvalidPassword.Location = new Point(56, 103);
            this.LabelInvalidPassword.Name = "LabelInvalidPassword";
            this.LabelInvalidPassword.Size = new Size(278, 13);
            this.LabelInvalidPassword.TabIndex = 4;
            this.LabelInvalidPassword.Text = "Invalid User Name or Password, or the account is locked.";
            this.LabelInvalidPassword.Visible = false;
            // 
            // RallatoErrorProvider
            // 
            this.RallatoErrorProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
            this.RallatoErrorProvider.ContainerControl = this;
            this.RallatoErrorProvider.Icon = (Icon)resources.GetObject("RallatoErrorProvider.Icon");
            // 
            // ActiveDirectoryCredentialDialog
            // 
            this.AcceptButton = this.ButtonOK;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.ButtonCancel;
            this.ClientSize = new Size(384, 161);
            this.ControlBox = false;
            this.Controls.Add(this.LabelInvalidPassword);
            this.Controls.Add(this.ButtonCancel);
            this.Controls.Add(this.ButtonOK);
            this.Controls.Add(this.LabelPassword);
            this.Controls.Add(this.LabelUser);
            this.Controls.Add(this.TextBoxPass);
            this.Controls.Add(this.TextBoxUser);
            this.MaximizeBox = false;
            this.MaximumSize = new Size(400, 200);
            this.MinimizeBox = false;
            this.MinimumSize = new Size(400, 200);
            this.Name = "ActiveDirectoryCredentialDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Active Directory Password";
            this.TopMost = true;
            this.FormClosing += new FormClosingEventHandler(this.ActiveDirectoryCredentialDialog_FormClosing);
            ((ISupportInitialize)this.RallatoErrorProvider).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
