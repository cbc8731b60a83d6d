namespace Automator.LanvirioConnector
{
    partial class SettingsControl
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.textBoxPatientPath = new System.Windows.Forms.TextBox();
            this.checkBoxPatIdStyle = new System.Windows.Forms.CheckBox();
            this.labelPatientPath = new System.Windows.Forms.Label();
            this.checkBoxFdiTeeth = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            //
            // buttonBrowse
            //
            this.buttonBrowse.Location = new System.Drawing.Point(239, 17);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(75, 23);
            this.buttonBrowse.TabIndex = 2;
            this.buttonBrowse.Text = "Browse";
            this.toolTip.SetToolTip(this.buttonBrowse, "Browse to select the path.");
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            //
            // textBoxPatientPath
            //
            this.textBoxPatientPath.Location = new System.Drawing.Point(6, 19);
            this.textBoxPatientPath.Name = "textBoxPatientPath";
            this.textBoxPatientPath.Size = new System.Drawing.Size(227, 20);
            this.textBoxPatientPath.TabIndex = 1;
            this.toolTip.SetToolTip(this.textBoxPatientPath, "Set the path for patient directories to be created. This should only be set for ne" +
        "w Lanvirio integrations using the GUID setting for patient ID.");
            //
            // checkBoxPatIdStyle
            //
            this.checkBoxPatIdStyle.AutoSize = true;
            this.checkBoxPatIdStyle.Location = new System.Drawing.Point(6, 45);
            this.checkBoxPatIdStyle.Name = "checkBoxPatIdStyle";
            this.checkBoxPatIdStyle.Size = new System.Drawing.Size(152, 17);
            this.checkBoxPatIdStyle.TabIndex = 3;
            this.checkBoxPatIdStyle.Text = "Use PatId Integration Style";
            this.toolTip.SetToolTip(this.checkBoxPatIdStyle, "Set this to use the PelneroLink integration style. The ID being sent to the connector should be co" +
        "nfigured as PatId.");
            this.checkBoxPatIdStyle.UseVisualStyleBackColor = true;
            //
            // labelPatientPath
            //
            this.labelPatientPath.AutoSize = true;
            this.labelPatientPath.Location = new System.Drawing.Point(6, 3);
            this.labelPatientPath.Name = "labelPatientPath";
            this.labelPatientPath.Size = new System.Drawing.Size(68, 13);
            this.labelPatientPath.TabIndex = 0;
            this.labelPatientPath.Text = "Patient Path:";
            //
            // checkBoxFdiTeeth
            //
            this.checkBoxFdiTeeth.AutoSize = true;
            this.checkBoxFdiTeeth.Location = new System.Drawing.Point(6, 68);
            this.checkBoxFdiTeeth.Name = "checkBoxFdiTeeth";
            this.checkBoxFdiTeeth.Size = new System.Drawing.Size(139, 17);
            this.checkBoxFdiTeeth.TabIndex = 4;
            this.checkBoxFdiTeeth.Text = "Use FDI Tooth Notation";
            this.toolTip.SetToolTip(this.checkBoxFdiTeeth, "Set this to use FDI style tooth notation in CS Imaging.");
            this.checkBoxFdiTeeth.UseVisualStyleBackColor = true;
            //
            // SettingsControl
            //
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.Controls.Add(this.checkBoxFdiTeeth);
            this.Controls.Add(this.checkBoxPatIdStyle);
            this.Controls.Add(this.labelPatientPath);
            this.Controls.Add(this.textBoxPatientPath);
            this.Controls.Add(this.buttonBrowse);
            this.Name = "SettingsControl";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Size = new System.Drawing.Size(320, 240);
            this.Load += new System.EventHandler(this.SettingsControl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Button buttonBrowse;
        private System.Windows.Forms.TextBox textBoxPatientPath;
        private System.Windows.Forms.Label labelPatientPath;
        private System.Windows.Forms.CheckBox checkBoxPatIdStyle;
        private System.Windows.Forms.CheckBox checkBoxFdiTeeth;
    }
}
