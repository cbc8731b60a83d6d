/*
 * Shows a panel of four checkboxes that edits the four ConnectorSettings include flags. The
 * constructor copies the current flags into the boxes. On Load, the panel subscribes to its parent
 * form's FormClosing event. The flags are written back only when that form closes with
 * DialogResult.OK, so other closes discard any edits.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Automator.SampleConnector
{
    public class SettingsControl : UserControl
    {
        private IContainer components;
        private CheckBox checkBoxIncludeModels;
        private CheckBox checkBoxIncludeVolumes;
        private CheckBox checkBoxIncludeModelDiagnostics;
        private CheckBox checkBoxIncludeVolumeDiagnostics;
        private ToolTip toolTip;

        public SettingsControl()
        {
            InitializeComponent();
            // InitializeComponent has already wired the CheckedChanged handlers, so changing
            // Checked here runs UpdateUI. A flag that stays false raises no event, so UpdateUI is
            // also called after these assignments.
            checkBoxIncludeModels.Checked = ConnectorSettings.IncludeSampleModels;
            checkBoxIncludeModelDiagnostics.Checked = ConnectorSettings.IncludeSampleModelDiagnostics;
            checkBoxIncludeVolumes.Checked = ConnectorSettings.IncludeSampleVolumes;
            checkBoxIncludeVolumeDiagnostics.Checked = ConnectorSettings.IncludeSampleVolumeDiagnostics;
            UpdateUI();
        }

        private void SettingsControl_Load(object sender, EventArgs e)
        {
            // ParentForm is null until the control is placed in a form, so the subscription waits
            // for Load. An unhosted control never saves its settings.
            if (ParentForm != null)
            {
                ParentForm.FormClosing += ParentForm_FormClosing;
            }
        }

        private void ParentForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (ParentForm == null || ParentForm.DialogResult != DialogResult.OK)
            {
                return;
            }

            // A disabled diagnostics box still keeps its Checked value, and that value is saved as
            // it is.
            ConnectorSettings.IncludeSampleModels = checkBoxIncludeModels.Checked;
            ConnectorSettings.IncludeSampleModelDiagnostics = checkBoxIncludeModelDiagnostics.Checked;
            ConnectorSettings.IncludeSampleVolumes = checkBoxIncludeVolumes.Checked;
            ConnectorSettings.IncludeSampleVolumeDiagnostics = checkBoxIncludeVolumeDiagnostics.Checked;
        }

        private void checkBoxIncludeModels_CheckedChanged(object sender, EventArgs e)
        {
            UpdateUI();
        }

        private void checkBoxIncludeVolumes_CheckedChanged(object sender, EventArgs e)
        {
            UpdateUI();
        }

        private void UpdateUI()
        {
            // Each diagnostics box is usable only while its include box is checked.
            checkBoxIncludeModelDiagnostics.Enabled = checkBoxIncludeModels.Checked;
            checkBoxIncludeVolumeDiagnostics.Enabled = checkBoxIncludeVolumes.Checked;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                // components owns the ToolTip created in InitializeComponent.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            checkBoxIncludeModels = new CheckBox();
            checkBoxIncludeVolumes = new CheckBox();
            checkBoxIncludeModelDiagnostics = new CheckBox();
            checkBoxIncludeVolumeDiagnostics = new CheckBox();
            toolTip = new ToolTip(components);
            SuspendLayout();
            // 
            // checkBoxIncludeModels
            // 
            checkBoxIncludeModels.AutoSize = true;
            checkBoxIncludeModels.Location = new Point(6, 6);
            checkBoxIncludeModels.Name = "checkBoxIncludeModels";
            checkBoxIncludeModels.Size = new Size(136, 17);
            checkBoxIncludeModels.TabIndex = 0;
            checkBoxIncludeModels.Text = "Include Sample Models";
            toolTip.SetToolTip(checkBoxIncludeModels, "Include models in the catalog of sample images");
            checkBoxIncludeModels.UseVisualStyleBackColor = true;
            checkBoxIncludeModels.CheckedChanged += checkBoxIncludeModels_CheckedChanged;
            // 
            // checkBoxIncludeVolumes
            // 
            checkBoxIncludeVolumes.AutoSize = true;
            checkBoxIncludeVolumes.Location = new Point(6, 52);
            checkBoxIncludeVolumes.Name = "checkBoxIncludeVolumes";
            checkBoxIncludeVolumes.Size = new Size(142, 17);
            checkBoxIncludeVolumes.TabIndex = 2;
            checkBoxIncludeVolumes.Text = "Include Sample Volumes";
            toolTip.SetToolTip(checkBoxIncludeVolumes, "Include volumes in the catalog of sample images");
            checkBoxIncludeVolumes.UseVisualStyleBackColor = true;
            checkBoxIncludeVolumes.CheckedChanged += checkBoxIncludeVolumes_CheckedChanged;
            // 
            // checkBoxIncludeModelDiagnostics
            // 
            checkBoxIncludeModelDiagnostics.AutoSize = true;
            checkBoxIncludeModelDiagnostics.Location = new Point(25, 29);
            checkBoxIncludeModelDiagnostics.Name = "checkBoxIncludeModelDiagnostics";
            checkBoxIncludeModelDiagnostics.Size = new Size(180, 17);
            checkBoxIncludeModelDiagnostics.TabIndex = 1;
            checkBoxIncludeModelDiagnostics.Text = "Include Model Diagnostic Assets";
            toolTip.SetToolTip(checkBoxIncludeModelDiagnostics, "Include diagnostic model images");
            checkBoxIncludeModelDiagnostics.UseVisualStyleBackColor = true;
            // 
            // checkBoxIncludeVolumeDiagnostics
            // 
            checkBoxIncludeVolumeDiagnostics.AutoSize = true;
            checkBoxIncludeVolumeDiagnostics.Location = new Point(25, 75);
            checkBoxIncludeVolumeDiagnostics.Name = "checkBoxIncludeVolumeDiagnostics";
            checkBoxIncludeVolumeDiagnostics.Size = new Size(180, 17);
            checkBoxIncludeVolumeDiagnostics.TabIndex = 3;
            checkBoxIncludeVolumeDiagnostics.Text = "Include Volume Diagnostic Assets";
            toolTip.SetToolTip(checkBoxIncludeVolumeDiagnostics, "Include diagnostic volume images");
            checkBoxIncludeVolumeDiagnostics.UseVisualStyleBackColor = true;
            // 
            // SettingsControl
            // 
            AutoScaleMode = AutoScaleMode.None;
            BackColor = SystemColors.ControlLightLight;
            Controls.Add(checkBoxIncludeVolumeDiagnostics);
            Controls.Add(checkBoxIncludeModelDiagnostics);
            Controls.Add(checkBoxIncludeVolumes);
            Controls.Add(checkBoxIncludeModels);
            Name = "SettingsControl";
            Padding = new Padding(3);
            Size = new Size(320, 240);
            Load += SettingsControl_Load;
            ResumeLayout(false);
            PerformLayout();
        }
    }

}
