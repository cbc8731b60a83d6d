/*
 * Shows and edits the patients folder setting. The constructor fills the text box from
 * ConnectorSettings, and the browse button replaces the text with a chosen folder. The value is
 * written back only when the parent form closes with DialogResult.OK, so cancelling discards the
 * edit.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace Automator.CADIConnector
{
    public partial class SettingsControl : UserControl
    {
        public SettingsControl()
        {
            InitializeComponent();
            textBoxPatientsFolder.Text = ConnectorSettings.PatientsFolder;
        }

        /// <summary>
        /// The parent form is subscribed at load time; if the control has no parent form then, the
        /// edit is never saved.
        /// </summary>
        private void SettingsControl_Load(object sender, EventArgs e)
        {
            if (ParentForm != null)
            {
                ParentForm.FormClosing += new FormClosingEventHandler(ParentForm_FormClosing);
            }
        }

        private void ParentForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (ParentForm == null || ParentForm.DialogResult != DialogResult.OK)
            {
                return;
            }

            ConnectorSettings.PatientsFolder = textBoxPatientsFolder.Text;
        }

        private void buttonPatientsFolderBrowse_Click(object sender, EventArgs e)
        {
            using (var dlg = new FolderBrowserDialog())
            {
                dlg.Description = "Select the Patients folder.";
                // The dialog starts at the current text only when that folder exists; otherwise it
                // opens at its default location.
                if (Directory.Exists(textBoxPatientsFolder.Text))
                {
                    dlg.SelectedPath = textBoxPatientsFolder.Text;
                }
                dlg.ShowNewFolderButton = false;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    textBoxPatientsFolder.Text = dlg.SelectedPath;
                }
            }
        }
    }
}
