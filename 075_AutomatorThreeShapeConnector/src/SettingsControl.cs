/*
 * Lets a user view and edit the server hostname, username, password and client hostname stored in
 * ConnectorSettings. The constructor fills the fields, decrypting the stored username and password
 * with machine-wide data protection. Edits are written back, and the credentials re-protected,
 * only when the hosting form closes with DialogResult.OK. Saving, and the Find Clients button,
 * also call ThreeShapeClient.Initialize with the typed values, so the shared static client follows
 * what is on screen.
 */
using System;
using System.Windows.Forms;
using Automator.Utility;
using Automator.ThreeShapeConnector._3Shape;
using System.Security.Cryptography;

namespace Automator.ThreeShapeConnector
{
    public partial class SettingsControl : UserControl
    {
        public SettingsControl()
        {
            // InitializeComponent must run first because it creates the text boxes that the
            // following lines fill.
            this.InitializeComponent();

            this.textBoxServer.Text = ConnectorSettings.ServerHostname;
            this.textBoxUsername.Text = IniSettingsUtility.UnprotectString(ConnectorSettings.Username, DataProtectionScope.LocalMachine);
            this.textBoxPassword.Text = IniSettingsUtility.UnprotectString(ConnectorSettings.Password, DataProtectionScope.LocalMachine);
            this.textBoxClient.Text = ConnectorSettings.ClientHostname;
        }

        /// <summary>
        /// The FormClosing hook is attached here rather than in the constructor because ParentForm
        /// is null until the control sits inside a form; a control never hosted in a form never
        /// saves.
        /// </summary>
        private void SettingsControl_Load(object sender, EventArgs e)
        {
            if (this.ParentForm != null)
            {
                this.ParentForm.FormClosing += this.ParentForm_FormClosing;
            }
        }

        private void ParentForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Any close other than OK, such as Cancel or the window's close box, leaves the stored
            // settings untouched and discards the edits.
            if (this.ParentForm == null || this.ParentForm.DialogResult != DialogResult.OK)
            {
                return;
            }

            ConnectorSettings.ServerHostname = this.textBoxServer.Text;
            ConnectorSettings.Username = IniSettingsUtility.ProtectString(this.textBoxUsername.Text, DataProtectionScope.LocalMachine);
            ConnectorSettings.Password = IniSettingsUtility.ProtectString(this.textBoxPassword.Text, DataProtectionScope.LocalMachine);
            ConnectorSettings.ClientHostname = this.textBoxClient.Text;

            // Passes the plain typed text, not the protected values stored just above, so later
            // requests use the new credentials without reading the settings back.
            ThreeShapeClient.Initialize(this.textBoxServer.Text, this.textBoxUsername.Text, this.textBoxPassword.Text);
        }

        private void checkBoxShowPassword_CheckedChanged(object sender, EventArgs e)
        {
            // Checked shows the password in clear text; unchecked masks it again.
            this.textBoxPassword.UseSystemPasswordChar = !this.checkBoxShowPassword.Checked;
        }

        private void buttonFindClients_Click(object sender, EventArgs e)
        {
            // The static client keeps these unsaved values until the next Initialize call, even if
            // the settings form is later cancelled.
            ThreeShapeClient.Initialize(this.textBoxServer.Text, this.textBoxUsername.Text, this.textBoxPassword.Text);

            using (FindClientsDialog dialog = new FindClientsDialog())
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // The chosen hostname only fills the field; it is stored only when the
                    // settings form itself closes with OK.
                    this.textBoxClient.Text = dialog.SelectedClientHostname;
                }
            }
        }
    }
}
