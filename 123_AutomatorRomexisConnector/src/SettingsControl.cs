using System;
using System.Drawing;
using System.Windows.Forms;

namespace Automator.RomexisConnector
{
    public class SettingsControl : UserControl
    {
        private readonly CheckBox checkBoxEnableLogging = new CheckBox
        {
            AutoSize = true,
            Location = new Point(6, 6),
            Name = "checkBoxEnableLogging",
            Text = "Enable Logging",
            UseVisualStyleBackColor = true
        };

        public SettingsControl()
        {
            BackColor = SystemColors.ControlLightLight;
            Name = "SettingsControl";
            Padding = new Padding(3);
            Size = new Size(320, 240);
            Controls.Add(checkBoxEnableLogging);
            checkBoxEnableLogging.Checked = ConnectorSettings.EnableLogging;
            Load += SettingsControl_Load;
        }

        /// <summary>
        /// ParentForm is only reliable once the control is loaded.
        /// </summary>
        private void SettingsControl_Load(object sender, EventArgs e)
        {
            if (ParentForm != null)
            {
                ParentForm.FormClosing += ParentForm_FormClosing;
            }
        }

        /// <summary>
        /// The setting is saved only when the dialog is confirmed; it takes effect for connectors
        /// built afterwards.
        /// </summary>
        private void ParentForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (ParentForm != null && ParentForm.DialogResult == DialogResult.OK)
            {
                ConnectorSettings.EnableLogging = checkBoxEnableLogging.Checked;
            }
        }
    }
}
