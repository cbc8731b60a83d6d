namespace Rallato.Updater
{
    partial class AutoUpdateSetup
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AutoUpdateSetup));
            this.MainMessageLabel = new System.Windows.Forms.Label();
            this.NotifyRadioButton = new System.Windows.Forms.RadioButton();
            this.DLandWaitRadioButton = new System.Windows.Forms.RadioButton();
            this.OKButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.groupBoxResumeControls = new System.Windows.Forms.GroupBox();
            this.buttonResume = new System.Windows.Forms.Button();
            this.labelResumeText = new System.Windows.Forms.Label();
            this.groupBoxLmAddIn = new System.Windows.Forms.GroupBox();
            this.buttonResumeLmAddIn = new System.Windows.Forms.Button();
            this.labelResumeLmAddInText = new System.Windows.Forms.Label();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.NoteMessageLabel = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.OpenTasksSchedButton = new System.Windows.Forms.Button();
            this.OpenSrvrAdmiUtilButton = new System.Windows.Forms.Button();
            this.DownloadTimePicker = new System.Windows.Forms.DateTimePicker();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ReadOnlyTasksTime = new System.Windows.Forms.TextBox();
            this.ReadOnlyExportTime = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.ReadonlyTextRefreshTimer = new System.Windows.Forms.Timer(this.components);
            this.ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.groupBoxAutoUpdateSettings = new System.Windows.Forms.GroupBox();
            this.groupBoxResumeControls.SuspendLayout();
            this.groupBoxLmAddIn.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            this.groupBoxAutoUpdateSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // MainMessageLabel
            // 
            this.MainMessageLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.MainMessageLabel.Location = new System.Drawing.Point(16, 11);
            this.MainMessageLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.MainMessageLabel.Name = "MainMessageLabel";
            this.MainMessageLabel.Size = new System.Drawing.Size(644, 122);
            this.MainMessageLabel.TabIndex = 0;
            this.MainMessageLabel.Text = resources.GetString("MainMessageLabel.Text");
            // 
            // NotifyRadioButton
            // 
            this.NotifyRadioButton.AutoSize = true;
            this.NotifyRadioButton.Location = new System.Drawing.Point(13, 19);
            this.NotifyRadioButton.Margin = new System.Windows.Forms.Padding(4);
            this.NotifyRadioButton.Name = "NotifyRadioButton";
            this.NotifyRadioButton.Size = new System.Drawing.Size(333, 21);
            this.NotifyRadioButton.TabIndex = 3;
            this.NotifyRadioButton.TabStop = true;
            this.NotifyRadioButton.Text = "Notify, but don’t automatically download updates";
            this.NotifyRadioButton.UseVisualStyleBackColor = true;
            this.NotifyRadioButton.CheckedChanged += new System.EventHandler(this.NotifyRadioButton_CheckedChanged);
            // 
            // DLandWaitRadioButton
            // 
            this.DLandWaitRadioButton.AutoSize = true;
            this.DLandWaitRadioButton.Location = new System.Drawing.Point(13, 49);
            this.DLandWaitRadioButton.Margin = new System.Windows.Forms.Padding(4);
            this.DLandWaitRadioButton.Name = "DLandWaitRadioButton";
            this.DLandWaitRadioButton.Size = new System.Drawing.Size(396, 21);
            this.DLandWaitRadioButton.TabIndex = 4;
            this.DLandWaitRadioButton.TabStop = true;
            this.DLandWaitRadioButton.Text = "Download Updates, but let me choose when to install them";
            this.DLandWaitRadioButton.UseVisualStyleBackColor = true;
            this.DLandWaitRadioButton.CheckedChanged += new System.EventHandler(this.DLandWaitRadioButton_CheckedChanged);
            // 
            // OKButton
            // 
            this.OKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OKButton.Location = new System.Drawing.Point(452, 496);
            this.OKButton.Margin = new System.Windows.Forms.Padding(4);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(100, 28);
            this.OKButton.TabIndex = 0;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(560, 496);
            this.cancelButton.Margin = new System.Windows.Forms.Padding(4);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(100, 28);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // groupBoxResumeControls
            // 
            this.groupBoxResumeControls.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBoxResumeControls.Controls.Add(this.buttonResume);
            this.groupBoxResumeControls.Controls.Add(this.labelResumeText);
            this.groupBoxResumeControls.Location = new System.Drawing.Point(81, 373);
            this.groupBoxResumeControls.Margin = new System.Windows.Forms.Padding(4);
            this.groupBoxResumeControls.Name = "groupBoxResumeControls";
            this.groupBoxResumeControls.Padding = new System.Windows.Forms.Padding(4);
            this.groupBoxResumeControls.Size = new System.Drawing.Size(533, 49);
            this.groupBoxResumeControls.TabIndex = 20;
            this.groupBoxResumeControls.TabStop = false;
            // 
            // buttonResume
            // 
            this.buttonResume.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonResume.Location = new System.Drawing.Point(425, 14);
            this.buttonResume.Margin = new System.Windows.Forms.Padding(4);
            this.buttonResume.Name = "buttonResume";
            this.buttonResume.Size = new System.Drawing.Size(100, 28);
            this.buttonResume.TabIndex = 15;
            this.buttonResume.Text = "Resume";
            this.buttonResume.UseVisualStyleBackColor = true;
            this.buttonResume.Click += new System.EventHandler(this.ButtonResume_Click);
            // 
            // labelResumeText
            // 
            this.labelResumeText.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.labelResumeText.ForeColor = System.Drawing.Color.Red;
            this.labelResumeText.Location = new System.Drawing.Point(8, 20);
            this.labelResumeText.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelResumeText.Name = "labelResumeText";
            this.labelResumeText.Size = new System.Drawing.Size(407, 16);
            this.labelResumeText.TabIndex = 17;
            this.labelResumeText.Text = "Automatic check for updates suspended until: 10.10.20019999";
            this.labelResumeText.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // groupBoxLmAddIn
            // 
            this.groupBoxLmAddIn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBoxLmAddIn.Controls.Add(this.buttonResumeLmAddIn);
            this.groupBoxLmAddIn.Controls.Add(this.labelResumeLmAddInText);
            this.groupBoxLmAddIn.Location = new System.Drawing.Point(81, 428);
            this.groupBoxLmAddIn.Margin = new System.Windows.Forms.Padding(4);
            this.groupBoxLmAddIn.Name = "groupBoxLmAddIn";
            this.groupBoxLmAddIn.Padding = new System.Windows.Forms.Padding(4);
            this.groupBoxLmAddIn.Size = new System.Drawing.Size(533, 49);
            this.groupBoxLmAddIn.TabIndex = 21;
            this.groupBoxLmAddIn.TabStop = false;
            // 
            // buttonResumeLmAddIn
            // 
            this.buttonResumeLmAddIn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonResumeLmAddIn.Location = new System.Drawing.Point(425, 14);
            this.buttonResumeLmAddIn.Margin = new System.Windows.Forms.Padding(4);
            this.buttonResumeLmAddIn.Name = "buttonResumeLmAddIn";
            this.buttonResumeLmAddIn.Size = new System.Drawing.Size(100, 28);
            this.buttonResumeLmAddIn.TabIndex = 15;
            this.buttonResumeLmAddIn.Text = "Resume";
            this.buttonResumeLmAddIn.UseVisualStyleBackColor = true;
            this.buttonResumeLmAddIn.Click += new System.EventHandler(this.ButtonResumeLmAddIn_Click);
            // 
            // labelResumeLmAddInText
            // 
            this.labelResumeLmAddInText.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.labelResumeLmAddInText.ForeColor = System.Drawing.Color.Red;
            this.labelResumeLmAddInText.Location = new System.Drawing.Point(49, 16);
            this.labelResumeLmAddInText.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelResumeLmAddInText.Name = "labelResumeLmAddInText";
            this.labelResumeLmAddInText.Size = new System.Drawing.Size(365, 22);
            this.labelResumeLmAddInText.TabIndex = 17;
            this.labelResumeLmAddInText.Text = "Pelnero Letter Merge fields for Word updates suspended";
            this.labelResumeLmAddInText.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "ReportAndTaskMgr_22.png");
            this.imageList1.Images.SetKeyName(1, "server_admin_22.png");
            // 
            // NoteMessageLabel
            // 
            this.NoteMessageLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.NoteMessageLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NoteMessageLabel.Location = new System.Drawing.Point(16, 138);
            this.NoteMessageLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.NoteMessageLabel.Name = "NoteMessageLabel";
            this.NoteMessageLabel.Size = new System.Drawing.Size(644, 36);
            this.NoteMessageLabel.TabIndex = 29;
            this.NoteMessageLabel.Text = "Note: Some Updates, including Procedure Codes, may be automatically downloaded and installed when they become available.";
            // 
            // OpenTasksSchedButton
            // 
            this.OpenTasksSchedButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.OpenTasksSchedButton.ImageIndex = 0;
            this.OpenTasksSchedButton.ImageList = this.imageList1;
            this.OpenTasksSchedButton.Location = new System.Drawing.Point(332, 74);
            this.OpenTasksSchedButton.Margin = new System.Windows.Forms.Padding(4);
            this.OpenTasksSchedButton.Name = "OpenTasksSchedButton";
            this.OpenTasksSchedButton.Size = new System.Drawing.Size(35, 32);
            this.OpenTasksSchedButton.TabIndex = 39;
            this.toolTip1.SetToolTip(this.OpenTasksSchedButton, "Open Reports and Tasks Scheduler");
            this.OpenTasksSchedButton.UseVisualStyleBackColor = true;
            this.OpenTasksSchedButton.Click += new System.EventHandler(this.OpenTasksSchedButton_Click);
            // 
            // OpenSrvrAdmiUtilButton
            // 
            this.OpenSrvrAdmiUtilButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.OpenSrvrAdmiUtilButton.ImageIndex = 1;
            this.OpenSrvrAdmiUtilButton.ImageList = this.imageList1;
            this.OpenSrvrAdmiUtilButton.Location = new System.Drawing.Point(332, 43);
            this.OpenSrvrAdmiUtilButton.Margin = new System.Windows.Forms.Padding(4);
            this.OpenSrvrAdmiUtilButton.Name = "OpenSrvrAdmiUtilButton";
            this.OpenSrvrAdmiUtilButton.Size = new System.Drawing.Size(35, 32);
            this.OpenSrvrAdmiUtilButton.TabIndex = 38;
            this.toolTip1.SetToolTip(this.OpenSrvrAdmiUtilButton, "Open Server Administration Utility");
            this.OpenSrvrAdmiUtilButton.UseVisualStyleBackColor = true;
            this.OpenSrvrAdmiUtilButton.Click += new System.EventHandler(this.OpenSrvrAdmiUtilButton_Click);
            // 
            // DownloadTimePicker
            // 
            this.DownloadTimePicker.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.DownloadTimePicker.CustomFormat = "h:mm tt";
            this.DownloadTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.DownloadTimePicker.Location = new System.Drawing.Point(249, 17);
            this.DownloadTimePicker.Margin = new System.Windows.Forms.Padding(4);
            this.DownloadTimePicker.Name = "DownloadTimePicker";
            this.DownloadTimePicker.ShowUpDown = true;
            this.DownloadTimePicker.Size = new System.Drawing.Size(89, 22);
            this.DownloadTimePicker.TabIndex = 32;
            this.toolTip1.SetToolTip(this.DownloadTimePicker, "Select an after-hours time when your practice can process updates or upgrades");
            this.DownloadTimePicker.Value = new System.DateTime(2019, 9, 3, 3, 0, 0, 0);
            this.DownloadTimePicker.ValueChanged += new System.EventHandler(this.DownloadTimePicker_ValueChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBox1.Controls.Add(this.ReadOnlyTasksTime);
            this.groupBox1.Controls.Add(this.OpenTasksSchedButton);
            this.groupBox1.Controls.Add(this.ReadOnlyExportTime);
            this.groupBox1.Controls.Add(this.OpenSrvrAdmiUtilButton);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.DownloadTimePicker);
            this.groupBox1.Location = new System.Drawing.Point(154, 256);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(4);
            this.groupBox1.Size = new System.Drawing.Size(429, 117);
            this.groupBox1.TabIndex = 30;
            this.groupBox1.TabStop = false;
            // 
            // ReadOnlyTasksTime
            // 
            this.ReadOnlyTasksTime.Enabled = false;
            this.ReadOnlyTasksTime.Location = new System.Drawing.Point(249, 79);
            this.ReadOnlyTasksTime.Margin = new System.Windows.Forms.Padding(4);
            this.ReadOnlyTasksTime.Name = "ReadOnlyTasksTime";
            this.ReadOnlyTasksTime.ReadOnly = true;
            this.ReadOnlyTasksTime.Size = new System.Drawing.Size(67, 22);
            this.ReadOnlyTasksTime.TabIndex = 33;
            this.ReadOnlyTasksTime.Text = "2:30 AM";
            this.ReadOnlyTasksTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // ReadOnlyExportTime
            // 
            this.ReadOnlyExportTime.Enabled = false;
            this.ReadOnlyExportTime.Location = new System.Drawing.Point(249, 48);
            this.ReadOnlyExportTime.Margin = new System.Windows.Forms.Padding(4);
            this.ReadOnlyExportTime.Name = "ReadOnlyExportTime";
            this.ReadOnlyExportTime.ReadOnly = true;
            this.ReadOnlyExportTime.Size = new System.Drawing.Size(67, 22);
            this.ReadOnlyExportTime.TabIndex = 32;
            this.ReadOnlyExportTime.Text = "2:00 AM";
            this.ReadOnlyExportTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label4.Location = new System.Drawing.Point(24, 76);
            this.label4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(217, 28);
            this.label4.TabIndex = 37;
            this.label4.Text = "Reports and Tasks Start Time:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label3.Location = new System.Drawing.Point(24, 46);
            this.label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(217, 28);
            this.label3.TabIndex = 36;
            this.label3.Text = "Database Export Time:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label2.Location = new System.Drawing.Point(24, 14);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(217, 28);
            this.label2.TabIndex = 35;
            this.label2.Text = "Install Scheduled Updates Time:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ReadonlyTextRefreshTimer
            // 
            this.ReadonlyTextRefreshTimer.Interval = 5000;
            this.ReadonlyTextRefreshTimer.Tick += new System.EventHandler(this.ReadonlyTextRefreshTimer_Tick);
            // 
            // ErrorProvider
            // 
            this.ErrorProvider.ContainerControl = this;
            this.ErrorProvider.Icon = ((System.Drawing.Icon)(resources.GetObject("ErrorProvider.Icon")));
            // 
            // groupBoxAutoUpdateSettings
            // 
            this.groupBoxAutoUpdateSettings.Controls.Add(this.NotifyRadioButton);
            this.groupBoxAutoUpdateSettings.Controls.Add(this.DLandWaitRadioButton);
            this.groupBoxAutoUpdateSettings.Location = new System.Drawing.Point(154, 178);
            this.groupBoxAutoUpdateSettings.Margin = new System.Windows.Forms.Padding(4);
            this.groupBoxAutoUpdateSettings.Name = "groupBoxAutoUpdateSettings";
            this.groupBoxAutoUpdateSettings.Padding = new System.Windows.Forms.Padding(4);
            this.groupBoxAutoUpdateSettings.Size = new System.Drawing.Size(429, 81);
            this.groupBoxAutoUpdateSettings.TabIndex = 31;
            this.groupBoxAutoUpdateSettings.TabStop = false;
            // 
            // AutoUpdateSetup
            // 
            this.AcceptButton = this.OKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(676, 539);
            this.Controls.Add(this.groupBoxAutoUpdateSettings);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.NoteMessageLabel);
            this.Controls.Add(this.groupBoxLmAddIn);
            this.Controls.Add(this.groupBoxResumeControls);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.MainMessageLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AutoUpdateSetup";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Automatic Updates Setup";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AutoUpdateSetup_FormClosing);
            this.Shown += new System.EventHandler(this.AutoUpdateSetup_Shown);
            this.groupBoxResumeControls.ResumeLayout(false);
            this.groupBoxLmAddIn.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            this.groupBoxAutoUpdateSettings.ResumeLayout(false);
            this.groupBoxAutoUpdateSettings.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Label MainMessageLabel;
        private System.Windows.Forms.RadioButton NotifyRadioButton;
        private System.Windows.Forms.RadioButton DLandWaitRadioButton;
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.GroupBox groupBoxResumeControls;
        private System.Windows.Forms.Button buttonResume;
        private System.Windows.Forms.Label labelResumeText;
        private System.Windows.Forms.GroupBox groupBoxLmAddIn;
        private System.Windows.Forms.Button buttonResumeLmAddIn;
        private System.Windows.Forms.Label labelResumeLmAddInText;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Label NoteMessageLabel;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button OpenTasksSchedButton;
        private System.Windows.Forms.Button OpenSrvrAdmiUtilButton;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DateTimePicker DownloadTimePicker;
        private System.Windows.Forms.TextBox ReadOnlyExportTime;
        private System.Windows.Forms.TextBox ReadOnlyTasksTime;
        private System.Windows.Forms.Timer ReadonlyTextRefreshTimer;
        private System.Windows.Forms.ErrorProvider ErrorProvider;
        private System.Windows.Forms.GroupBox groupBoxAutoUpdateSettings;
    }
}
