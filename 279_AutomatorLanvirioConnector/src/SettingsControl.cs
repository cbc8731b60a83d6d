/*
 * Edits the patient path, PatId style and FDI tooth settings. The constructor loads their current
 * values from ConnectorSettings, and they are written back only when the hosting form closes with
 * DialogResult.OK.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Automator.LanvirioConnector
{
    public partial class SettingsControl : UserControl
    {
        public SettingsControl()
        {
            InitializeComponent();

            textBoxPatientPath.Text = ConnectorSettings.PatientPath;
            checkBoxPatIdStyle.Checked = ConnectorSettings.UsePatIdStyle;
            checkBoxFdiTeeth.Checked = ConnectorSettings.UseFdiTeeth;
        }

        /// <summary>
        /// ParentForm exists only once the control sits in a form; if it is null here, closing
        /// never saves the edits.
        /// </summary>
        private void SettingsControl_Load(object sender, EventArgs e)
        {
            if (ParentForm != null) { ParentForm.FormClosing += ParentForm_FormClosing; }
        }

        private void ParentForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Any other result, such as Cancel, discards the edits.
            if (ParentForm?.DialogResult != DialogResult.OK) { return; }

            ConnectorSettings.PatientPath = textBoxPatientPath.Text;
            ConnectorSettings.UsePatIdStyle = checkBoxPatIdStyle.Checked;
            ConnectorSettings.UseFdiTeeth = checkBoxFdiTeeth.Checked;
        }

        /// <summary>
        /// The current text seeds the dialog only when it names an existing folder, and the text
        /// box changes only when the dialog returns OK.
        /// </summary>
        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            using (var dialog = new FolderBrowserDialog())
            {
                dialog.Description = "Select the patient path.";
                if (Directory.Exists(textBoxPatientPath.Text))
                {
                    dialog.SelectedPath = textBoxPatientPath.Text;
                }

                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    textBoxPatientPath.Text = dialog.SelectedPath;
                }
            }
        }
    }
}
