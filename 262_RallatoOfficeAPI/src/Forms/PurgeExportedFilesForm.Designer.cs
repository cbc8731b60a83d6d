namespace Rallato.Office.API.Forms
{
    partial class PurgeExportedFilesForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.TimeFrameUpDn = new System.Windows.Forms.NumericUpDown();
            this.TimeFrameCbx = new System.Windows.Forms.ComboBox();
            this.LettersRbn = new System.Windows.Forms.RadioButton();
            this.ReportsRbn = new System.Windows.Forms.RadioButton();
            this.AllFilesRbn = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.OKBtn = new System.Windows.Forms.Button();
            this.CancelBtn = new System.Windows.Forms.Button();
            this.ExportsFolderBtn = new System.Windows.Forms.Button();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            ((System.ComponentModel.ISupportInitialize)(this.TimeFrameUpDn)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 16);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(209, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "&Purge Exported Files with a date older than";
            // 
            // TimeFrameUpDn
            // 
            this.TimeFrameUpDn.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TimeFrameUpDn.Location = new System.Drawing.Point(223, 15);
            this.TimeFrameUpDn.Margin = new System.Windows.Forms.Padding(2);
            this.TimeFrameUpDn.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.TimeFrameUpDn.Name = "TimeFrameUpDn";
            this.TimeFrameUpDn.Size = new System.Drawing.Size(45, 20);
            this.TimeFrameUpDn.TabIndex = 1;
            this.TimeFrameUpDn.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.TimeFrameUpDn.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.TimeFrameUpDn.ValueChanged += new System.EventHandler(this.TimeFrameUpDn_ValueChanged);
            // 
            // TimeFrameCbx
            // 
            this.TimeFrameCbx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.TimeFrameCbx.FormattingEnabled = true;
            this.TimeFrameCbx.Items.AddRange(new object[] {
            "Day(s) ago",
            "Week(s) ago",
            "Month(s) ago"});
            this.TimeFrameCbx.Location = new System.Drawing.Point(272, 14);
            this.TimeFrameCbx.Margin = new System.Windows.Forms.Padding(2);
            this.TimeFrameCbx.Name = "TimeFrameCbx";
            this.TimeFrameCbx.Size = new System.Drawing.Size(92, 21);
            this.TimeFrameCbx.TabIndex = 2;
            this.TimeFrameCbx.SelectedIndexChanged += new System.EventHandler(this.TimeFrameCbx_SelectedIndexChanged);
            // 
            // LettersRbn
            // 
            this.LettersRbn.AutoSize = true;
            this.LettersRbn.Location = new System.Drawing.Point(28, 42);
            this.LettersRbn.Margin = new System.Windows.Forms.Padding(2);
            this.LettersRbn.Name = "LettersRbn";
            this.LettersRbn.Size = new System.Drawing.Size(236, 17);
            this.LettersRbn.TabIndex = 3;
            this.LettersRbn.TabStop = true;
            this.LettersRbn.Text = "Purge data text files for &Letters/Quick Letters";
            this.LettersRbn.UseVisualStyleBackColor = true;
            this.LettersRbn.Click += new System.EventHandler(this.LettersRbn_Click);
            // 
            // ReportsRbn
            // 
            this.ReportsRbn.AutoSize = true;
            this.ReportsRbn.Location = new System.Drawing.Point(28, 64);
            this.ReportsRbn.Margin = new System.Windows.Forms.Padding(2);
            this.ReportsRbn.Name = "ReportsRbn";
            this.ReportsRbn.Size = new System.Drawing.Size(295, 17);
            this.ReportsRbn.TabIndex = 4;
            this.ReportsRbn.TabStop = true;
            this.ReportsRbn.Text = "Purge exported text and log &files (from reports and utilities)";
            this.ReportsRbn.UseVisualStyleBackColor = true;
            this.ReportsRbn.Click += new System.EventHandler(this.ReportsRbn_Click);
            // 
            // AllFilesRbn
            // 
            this.AllFilesRbn.AutoSize = true;
            this.AllFilesRbn.Location = new System.Drawing.Point(28, 86);
            this.AllFilesRbn.Margin = new System.Windows.Forms.Padding(2);
            this.AllFilesRbn.Name = "AllFilesRbn";
            this.AllFilesRbn.Size = new System.Drawing.Size(255, 17);
            this.AllFilesRbn.TabIndex = 5;
            this.AllFilesRbn.TabStop = true;
            this.AllFilesRbn.Text = "Purge &all data, text and log files (All of the above)";
            this.AllFilesRbn.UseVisualStyleBackColor = true;
            this.AllFilesRbn.Click += new System.EventHandler(this.AllFilesRbn_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(9, 120);
            this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(302, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "This process will permanently delete the selected exported files";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(9, 139);
            this.label3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(294, 13);
            this.label3.TabIndex = 7;
            this.label3.Text = "from the EXPORTS directory that are older than the specified";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(9, 159);
            this.label4.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(55, 13);
            this.label4.TabIndex = 8;
            this.label4.Text = "timeframe.";
            // 
            // OKBtn
            // 
            this.OKBtn.Location = new System.Drawing.Point(212, 189);
            this.OKBtn.Margin = new System.Windows.Forms.Padding(2);
            this.OKBtn.Name = "OKBtn";
            this.OKBtn.Size = new System.Drawing.Size(75, 23);
            this.OKBtn.TabIndex = 9;
            this.OKBtn.Text = "OK";
            this.OKBtn.UseVisualStyleBackColor = true;
            this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
            // 
            // CancelBtn
            // 
            this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelBtn.Location = new System.Drawing.Point(291, 189);
            this.CancelBtn.Margin = new System.Windows.Forms.Padding(2);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new System.Drawing.Size(75, 23);
            this.CancelBtn.TabIndex = 10;
            this.CancelBtn.Text = "Cancel";
            this.CancelBtn.UseVisualStyleBackColor = true;
            this.CancelBtn.Click += new System.EventHandler(this.CancelBtn_Click);
            // 
            // ExportsFolderBtn
            // 
            this.ExportsFolderBtn.Location = new System.Drawing.Point(11, 189);
            this.ExportsFolderBtn.Margin = new System.Windows.Forms.Padding(2);
            this.ExportsFolderBtn.Name = "ExportsFolderBtn";
            this.ExportsFolderBtn.Size = new System.Drawing.Size(158, 23);
            this.ExportsFolderBtn.TabIndex = 11;
            this.ExportsFolderBtn.Text = "Open E&xports Folder...";
            this.ExportsFolderBtn.UseVisualStyleBackColor = true;
            this.ExportsFolderBtn.Click += new System.EventHandler(this.ExportsFolderBtn_Click);
            // 
            // PurgeExportedFilesForm
            // 
            this.AcceptButton = this.OKBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CancelBtn;
            this.ClientSize = new System.Drawing.Size(377, 223);
            this.Controls.Add(this.ExportsFolderBtn);
            this.Controls.Add(this.CancelBtn);
            this.Controls.Add(this.OKBtn);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.AllFilesRbn);
            this.Controls.Add(this.ReportsRbn);
            this.Controls.Add(this.LettersRbn);
            this.Controls.Add(this.TimeFrameCbx);
            this.Controls.Add(this.TimeFrameUpDn);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MaximumSize = new System.Drawing.Size(393, 257);
            this.MinimumSize = new System.Drawing.Size(393, 257);
            this.Name = "PurgeExportedFilesForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Purge Exported Files";
            ((System.ComponentModel.ISupportInitialize)(this.TimeFrameUpDn)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown TimeFrameUpDn;
        private System.Windows.Forms.ComboBox TimeFrameCbx;
        private System.Windows.Forms.RadioButton LettersRbn;
        private System.Windows.Forms.RadioButton ReportsRbn;
        private System.Windows.Forms.RadioButton AllFilesRbn;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button OKBtn;
        private System.Windows.Forms.Button CancelBtn;
        private System.Windows.Forms.Button ExportsFolderBtn;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
    }
}
