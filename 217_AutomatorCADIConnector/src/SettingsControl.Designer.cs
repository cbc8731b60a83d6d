namespace Automator.CADIConnector
{
    partial class SettingsControl
    {
        private System.ComponentModel.IContainer components;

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
            this.components = new System.ComponentModel.Container();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.buttonPatientsFolderBrowse = new System.Windows.Forms.Button();
            this.textBoxPatientsFolder = new System.Windows.Forms.TextBox();
            this.labelPatientsFolder = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // buttonPatientsFolderBrowse
            // 
            this.buttonPatientsFolderBrowse.Location = new System.Drawing.Point(236, 14);
            this.buttonPatientsFolderBrowse.Name = "buttonPatientsFolderBrowse";
            this.buttonPatientsFolderBrowse.Size = new System.Drawing.Size(75, 23);
            this.buttonPatientsFolderBrowse.TabIndex = 5;
            this.buttonPatientsFolderBrowse.Text = "Browse";
            this.toolTip.SetToolTip(this.buttonPatientsFolderBrowse, "Browse for the patients folder.");
            this.buttonPatientsFolderBrowse.UseVisualStyleBackColor = true;
            this.buttonPatientsFolderBrowse.Click += new System.EventHandler(this.buttonPatientsFolderBrowse_Click);
            // 
            // textBoxPatientsFolder
            // 
            this.textBoxPatientsFolder.Location = new System.Drawing.Point(3, 16);
            this.textBoxPatientsFolder.Name = "textBoxPatientsFolder";
            this.textBoxPatientsFolder.Size = new System.Drawing.Size(227, 20);
            this.textBoxPatientsFolder.TabIndex = 4;
            this.toolTip.SetToolTip(this.textBoxPatientsFolder, "Set the folder that contains the patient files.");
            // 
            // labelPatientsFolder
            // 
            this.labelPatientsFolder.AutoSize = true;
            this.labelPatientsFolder.Location = new System.Drawing.Point(3, 0);
            this.labelPatientsFolder.Name = "labelPatientsFolder";
            this.labelPatientsFolder.Size = new System.Drawing.Size(80, 13);
            this.labelPatientsFolder.TabIndex = 3;
            this.labelPatientsFolder.Text = "Patients Folder:";
            // 
            // SettingsControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.Controls.Add(this.buttonPatientsFolderBrowse);
            this.Controls.Add(this.textBoxPatientsFolder);
            this.Controls.Add(this.labelPatientsFolder);
            this.Name = "SettingsControl";
            this.Size = new System.Drawing.Size(320, 240);
            this.Load += new System.EventHandler(this.SettingsControl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Button buttonPatientsFolderBrowse;
        private System.Windows.Forms.TextBox textBoxPatientsFolder;
        private System.Windows.Forms.Label labelPatientsFolder;
    }
}
