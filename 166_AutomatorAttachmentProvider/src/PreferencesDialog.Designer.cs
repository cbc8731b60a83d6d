namespace Automator.AttachmentProvider
{
    partial class PreferencesDialog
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.checkBoxAllowSampleConnector = new System.Windows.Forms.CheckBox();
            this.buttonShowLogs = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonReset = new System.Windows.Forms.Button();
            this.numericUpDownDays = new System.Windows.Forms.NumericUpDown();
            this.checkBoxCompositeAttachments = new System.Windows.Forms.CheckBox();
            this.comboBoxFilterCategory = new System.Windows.Forms.ComboBox();
            this.comboBoxFilterConnector = new System.Windows.Forms.ComboBox();
            this.checkBoxUsePreviewsInComposites = new System.Windows.Forms.CheckBox();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPageGeneral = new System.Windows.Forms.TabPage();
            this.labelFilterDefaults = new System.Windows.Forms.Label();
            this.labelVersion = new System.Windows.Forms.Label();
            this.tabPageAttachments = new System.Windows.Forms.TabPage();
            this.labelDays = new System.Windows.Forms.Label();
            this.labelAutoAttach = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDays)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tabPageGeneral.SuspendLayout();
            this.tabPageAttachments.SuspendLayout();
            this.SuspendLayout();
            // 
            // checkBoxAllowSampleConnector
            // 
            this.checkBoxAllowSampleConnector.AutoSize = true;
            this.checkBoxAllowSampleConnector.Location = new System.Drawing.Point(6, 56);
            this.checkBoxAllowSampleConnector.Name = "checkBoxAllowSampleConnector";
            this.checkBoxAllowSampleConnector.Size = new System.Drawing.Size(167, 17);
            this.checkBoxAllowSampleConnector.TabIndex = 3;
            this.checkBoxAllowSampleConnector.Text = "Enable the Sample Connector";
            this.toolTip.SetToolTip(this.checkBoxAllowSampleConnector, "When enabled Smart Image will provide sample images for all patients.");
            this.checkBoxAllowSampleConnector.UseVisualStyleBackColor = true;
            // 
            // buttonShowLogs
            // 
            this.buttonShowLogs.Location = new System.Drawing.Point(239, 211);
            this.buttonShowLogs.Name = "buttonShowLogs";
            this.buttonShowLogs.Size = new System.Drawing.Size(75, 23);
            this.buttonShowLogs.TabIndex = 5;
            this.buttonShowLogs.Text = "Show Logs";
            this.toolTip.SetToolTip(this.buttonShowLogs, "Click to show the Smart Image log files");
            this.buttonShowLogs.UseVisualStyleBackColor = true;
            this.buttonShowLogs.Click += new System.EventHandler(this.buttonShowLogs_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(262, 286);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "Cancel";
            this.toolTip.SetToolTip(this.buttonCancel, "Do not save preferences");
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOk
            // 
            this.buttonOk.Location = new System.Drawing.Point(181, 286);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.TabIndex = 3;
            this.buttonOk.Text = "OK";
            this.toolTip.SetToolTip(this.buttonOk, "Save preferences and close");
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonReset
            // 
            this.buttonReset.Location = new System.Drawing.Point(6, 82);
            this.buttonReset.Name = "buttonReset";
            this.buttonReset.Size = new System.Drawing.Size(198, 23);
            this.buttonReset.TabIndex = 5;
            this.buttonReset.Text = "Reset Attachment Picker Position";
            this.toolTip.SetToolTip(this.buttonReset, "Click to use the default position for the attachment picker");
            this.buttonReset.UseVisualStyleBackColor = true;
            this.buttonReset.Click += new System.EventHandler(this.buttonReset_Click);
            // 
            // numericUpDownDays
            // 
            this.numericUpDownDays.Location = new System.Drawing.Point(170, 10);
            this.numericUpDownDays.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numericUpDownDays.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownDays.Name = "numericUpDownDays";
            this.numericUpDownDays.Size = new System.Drawing.Size(36, 20);
            this.numericUpDownDays.TabIndex = 1;
            this.toolTip.SetToolTip(this.numericUpDownDays, "Set the value for the oldest images to consider while auto attaching");
            this.numericUpDownDays.Value = new decimal(new int[] {
            90,
            0,
            0,
            0});
            // 
            // checkBoxCompositeAttachments
            // 
            this.checkBoxCompositeAttachments.AutoSize = true;
            this.checkBoxCompositeAttachments.Location = new System.Drawing.Point(9, 36);
            this.checkBoxCompositeAttachments.Name = "checkBoxCompositeAttachments";
            this.checkBoxCompositeAttachments.Size = new System.Drawing.Size(256, 17);
            this.checkBoxCompositeAttachments.TabIndex = 3;
            this.checkBoxCompositeAttachments.Text = "Composite series attachments into a single image";
            this.toolTip.SetToolTip(this.checkBoxCompositeAttachments, "When enabled Smart Image will generate a single exam image and attach it to the c" +
        "laim instead of each individual exam image.");
            this.checkBoxCompositeAttachments.UseVisualStyleBackColor = true;
            // 
            // comboBoxFilterCategory
            // 
            this.comboBoxFilterCategory.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFilterCategory.FormattingEnabled = true;
            this.comboBoxFilterCategory.Items.AddRange(new object[] {
            "All Types",
            "Intraoral X-rays",
            "Extraoral X-rays",
            "Intraoral Photographs",
            "Extraoral Photographs",
            "CAD/CAM",
            "3D"});
            this.comboBoxFilterCategory.Location = new System.Drawing.Point(6, 29);
            this.comboBoxFilterCategory.Name = "comboBoxFilterCategory";
            this.comboBoxFilterCategory.Size = new System.Drawing.Size(152, 21);
            this.comboBoxFilterCategory.TabIndex = 1;
            this.toolTip.SetToolTip(this.comboBoxFilterCategory, "Choose the default image type to show in the preview panel.");
            // 
            // comboBoxFilterConnector
            // 
            this.comboBoxFilterConnector.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFilterConnector.FormattingEnabled = true;
            this.comboBoxFilterConnector.Items.AddRange(new object[] {
            "All Connectors"});
            this.comboBoxFilterConnector.Location = new System.Drawing.Point(164, 29);
            this.comboBoxFilterConnector.Name = "comboBoxFilterConnector";
            this.comboBoxFilterConnector.Size = new System.Drawing.Size(150, 21);
            this.comboBoxFilterConnector.TabIndex = 2;
            this.toolTip.SetToolTip(this.comboBoxFilterConnector, "Choose the default connector to be selected in the preview panel.");
            // 
            // checkBoxUsePreviewsInComposites
            // 
            this.checkBoxUsePreviewsInComposites.AutoSize = true;
            this.checkBoxUsePreviewsInComposites.Location = new System.Drawing.Point(9, 59);
            this.checkBoxUsePreviewsInComposites.Name = "checkBoxUsePreviewsInComposites";
            this.checkBoxUsePreviewsInComposites.Size = new System.Drawing.Size(215, 17);
            this.checkBoxUsePreviewsInComposites.TabIndex = 4;
            this.checkBoxUsePreviewsInComposites.Text = "Use preview sized images in composites";
            this.toolTip.SetToolTip(this.checkBoxUsePreviewsInComposites, "When enabled Smart Image will use smaller images in composited exams to increase" +
        " performance.");
            this.checkBoxUsePreviewsInComposites.UseVisualStyleBackColor = true;
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabPageGeneral);
            this.tabControl.Controls.Add(this.tabPageAttachments);
            this.tabControl.Location = new System.Drawing.Point(13, 14);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(328, 266);
            this.tabControl.TabIndex = 5;
            // 
            // tabPageGeneral
            // 
            this.tabPageGeneral.Controls.Add(this.comboBoxFilterConnector);
            this.tabPageGeneral.Controls.Add(this.labelFilterDefaults);
            this.tabPageGeneral.Controls.Add(this.comboBoxFilterCategory);
            this.tabPageGeneral.Controls.Add(this.checkBoxAllowSampleConnector);
            this.tabPageGeneral.Controls.Add(this.buttonShowLogs);
            this.tabPageGeneral.Controls.Add(this.labelVersion);
            this.tabPageGeneral.Location = new System.Drawing.Point(4, 22);
            this.tabPageGeneral.Name = "tabPageGeneral";
            this.tabPageGeneral.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageGeneral.Size = new System.Drawing.Size(320, 240);
            this.tabPageGeneral.TabIndex = 0;
            this.tabPageGeneral.Text = "General";
            this.tabPageGeneral.UseVisualStyleBackColor = true;
            // 
            // labelFilterDefaults
            // 
            this.labelFilterDefaults.Location = new System.Drawing.Point(6, 3);
            this.labelFilterDefaults.Name = "labelFilterDefaults";
            this.labelFilterDefaults.Size = new System.Drawing.Size(245, 23);
            this.labelFilterDefaults.TabIndex = 0;
            this.labelFilterDefaults.Text = "Default preview filter category and connector:";
            this.labelFilterDefaults.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelVersion
            // 
            this.labelVersion.Location = new System.Drawing.Point(6, 207);
            this.labelVersion.Name = "labelVersion";
            this.labelVersion.Size = new System.Drawing.Size(227, 30);
            this.labelVersion.TabIndex = 4;
            this.labelVersion.Text = "Pelnero Smart Image 1.0\r\n(01)00864058000319(10)";
            this.labelVersion.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // tabPageAttachments
            // 
            this.tabPageAttachments.Controls.Add(this.checkBoxUsePreviewsInComposites);
            this.tabPageAttachments.Controls.Add(this.checkBoxCompositeAttachments);
            this.tabPageAttachments.Controls.Add(this.labelDays);
            this.tabPageAttachments.Controls.Add(this.numericUpDownDays);
            this.tabPageAttachments.Controls.Add(this.labelAutoAttach);
            this.tabPageAttachments.Controls.Add(this.buttonReset);
            this.tabPageAttachments.Location = new System.Drawing.Point(4, 22);
            this.tabPageAttachments.Name = "tabPageAttachments";
            this.tabPageAttachments.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageAttachments.Size = new System.Drawing.Size(320, 240);
            this.tabPageAttachments.TabIndex = 1;
            this.tabPageAttachments.Text = "Attachments";
            this.tabPageAttachments.UseVisualStyleBackColor = true;
            // 
            // labelDays
            // 
            this.labelDays.AutoSize = true;
            this.labelDays.Location = new System.Drawing.Point(212, 12);
            this.labelDays.Name = "labelDays";
            this.labelDays.Size = new System.Drawing.Size(29, 13);
            this.labelDays.TabIndex = 2;
            this.labelDays.Text = "days";
            // 
            // labelAutoAttach
            // 
            this.labelAutoAttach.AutoSize = true;
            this.labelAutoAttach.Location = new System.Drawing.Point(6, 12);
            this.labelAutoAttach.Name = "labelAutoAttach";
            this.labelAutoAttach.Size = new System.Drawing.Size(158, 13);
            this.labelAutoAttach.TabIndex = 0;
            this.labelAutoAttach.Text = "Auto-attach images from the last";
            // 
            // PreferencesDialog
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(355, 322);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PreferencesDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Smart Image Preferences";
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDays)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tabPageGeneral.ResumeLayout(false);
            this.tabPageGeneral.PerformLayout();
            this.tabPageAttachments.ResumeLayout(false);
            this.tabPageAttachments.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabPageGeneral;
        private System.Windows.Forms.CheckBox checkBoxAllowSampleConnector;
        private System.Windows.Forms.Button buttonShowLogs;
        private System.Windows.Forms.Label labelVersion;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.TabPage tabPageAttachments;
        private System.Windows.Forms.Button buttonReset;
        private System.Windows.Forms.Label labelDays;
        private System.Windows.Forms.NumericUpDown numericUpDownDays;
        private System.Windows.Forms.Label labelAutoAttach;
        private System.Windows.Forms.CheckBox checkBoxCompositeAttachments;
        private System.Windows.Forms.Label labelFilterDefaults;
        private System.Windows.Forms.ComboBox comboBoxFilterCategory;
        private System.Windows.Forms.ComboBox comboBoxFilterConnector;
        private System.Windows.Forms.CheckBox checkBoxUsePreviewsInComposites;
    }
}
