using System.Windows.Forms;

namespace ElveNia
{
    partial class ViewWebSyncHistory
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            var componentResourceManager =
                new System.ComponentModel.ComponentResourceManager(typeof (ViewWebSyncHistory));
            this.TvDirs = new System.Windows.Forms.TreeView();
            var btnDone = new Button();
            this.TbContents = new System.Windows.Forms.TextBox();
            var btnExpandAll = new Button();
            var btnCollapseAll = new Button();
            this.TbFileName = new System.Windows.Forms.TextBox();
            this.TbUsername = new System.Windows.Forms.TextBox();
            var label1 = new Label();
            var label2 = new Label();
            var label3 = new Label();
            this.TbPassword = new System.Windows.Forms.TextBox();
            this.TbLogPath = new System.Windows.Forms.TextBox();
            this.FolderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            var btnFolderPicker = new Button();
            this.BtnChangeFormat = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // tvDirs
            // 
            this.TvDirs.Location = new System.Drawing.Point(13, 57);
            this.TvDirs.Name = "tvDirs";
            this.TvDirs.ShowNodeToolTips = true;
            this.TvDirs.Size = new System.Drawing.Size(315, 575);
            this.TvDirs.TabIndex = 3;
            this.TvDirs.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TvDirs_AfterSelect);
            // 
            // btnDone
            // 
            btnDone.Location = new System.Drawing.Point(772, 648);
            btnDone.Name = "btnDone";
            btnDone.Size = new System.Drawing.Size(75, 23);
            btnDone.TabIndex = 8;
            btnDone.Text = "Done";
            btnDone.UseVisualStyleBackColor = true;
            btnDone.Click += new System.EventHandler(this.BtnDone_Click);
            // 
            // tbContents
            // 
            this.TbContents.Location = new System.Drawing.Point(345, 86);
            this.TbContents.Multiline = true;
            this.TbContents.Name = "tbContents";
            this.TbContents.ReadOnly = true;
            this.TbContents.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.TbContents.Size = new System.Drawing.Size(502, 546);
            this.TbContents.TabIndex = 4;
            // 
            // btnExpandAll
            // 
            btnExpandAll.Location = new System.Drawing.Point(13, 648);
            btnExpandAll.Name = "btnExpandAll";
            btnExpandAll.Size = new System.Drawing.Size(75, 23);
            btnExpandAll.TabIndex = 5;
            btnExpandAll.Text = "Expand All";
            btnExpandAll.UseVisualStyleBackColor = true;
            btnExpandAll.Click += new System.EventHandler(this.BtnExpandAll_Click);
            // 
            // btnCollapseAll
            // 
            btnCollapseAll.Location = new System.Drawing.Point(132, 648);
            btnCollapseAll.Name = "btnCollapseAll";
            btnCollapseAll.Size = new System.Drawing.Size(75, 23);
            btnCollapseAll.TabIndex = 6;
            btnCollapseAll.Text = "Collapse All";
            btnCollapseAll.UseVisualStyleBackColor = true;
            btnCollapseAll.Click += new System.EventHandler(this.BtnCollapseAll_Click);
            // 
            // tbFileName
            // 
            this.TbFileName.Location = new System.Drawing.Point(345, 57);
            this.TbFileName.Name = "tbFileName";
            this.TbFileName.ReadOnly = true;
            this.TbFileName.Size = new System.Drawing.Size(270, 20);
            this.TbFileName.TabIndex = 6;
            this.TbFileName.TabStop = false;
            // 
            // tbUsername
            // 
            this.TbUsername.Location = new System.Drawing.Point(71, 13);
            this.TbUsername.Name = "tbUsername";
            this.TbUsername.Size = new System.Drawing.Size(80, 20);
            this.TbUsername.TabIndex = 0;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(13, 16);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(58, 13);
            label1.TabIndex = 8;
            label1.Text = "Username:";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(293, 16);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(53, 13);
            label2.TabIndex = 9;
            label2.Text = "Log Path:";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(153, 16);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(56, 13);
            label3.TabIndex = 10;
            label3.Text = "Password:";
            // 
            // tbPassword
            // 
            this.TbPassword.Location = new System.Drawing.Point(211, 13);
            this.TbPassword.Name = "tbPassword";
            this.TbPassword.Size = new System.Drawing.Size(80, 20);
            this.TbPassword.TabIndex = 1;
            this.TbPassword.UseSystemPasswordChar = true;
            // 
            // tbLogPath
            // 
            this.TbLogPath.Location = new System.Drawing.Point(345, 13);
            this.TbLogPath.Name = "tbLogPath";
            this.TbLogPath.ReadOnly = true;
            this.TbLogPath.Size = new System.Drawing.Size(479, 20);
            this.TbLogPath.TabIndex = 12;
            this.TbLogPath.TabStop = false;
            // 
            // btnFolderPicker
            // 
            btnFolderPicker.Location = new System.Drawing.Point(821, 11);
            btnFolderPicker.Name = "btnFolderPicker";
            btnFolderPicker.Size = new System.Drawing.Size(26, 23);
            btnFolderPicker.TabIndex = 2;
            btnFolderPicker.Text = "...";
            btnFolderPicker.UseVisualStyleBackColor = true;
            btnFolderPicker.Click += new System.EventHandler(this.BtnFolderPicker_Click);
            // 
            // btnChangeFormat
            // 
            this.BtnChangeFormat.Location = new System.Drawing.Point(345, 648);
            this.BtnChangeFormat.Name = "btnChangeFormat";
            this.BtnChangeFormat.Size = new System.Drawing.Size(75, 23);
            this.BtnChangeFormat.TabIndex = 7;
            this.BtnChangeFormat.Text = "Format";
            this.BtnChangeFormat.UseVisualStyleBackColor = true;
            this.BtnChangeFormat.Click += new System.EventHandler(this.BtnChangeFormat_Click);
            // 
            // ViewWebSyncHistory
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(859, 687);
            this.Controls.Add(this.BtnChangeFormat);
            this.Controls.Add(btnFolderPicker);
            this.Controls.Add(this.TbLogPath);
            this.Controls.Add(this.TbPassword);
            this.Controls.Add(label3);
            this.Controls.Add(label2);
            this.Controls.Add(label1);
            this.Controls.Add(this.TbUsername);
            this.Controls.Add(this.TbFileName);
            this.Controls.Add(btnCollapseAll);
            this.Controls.Add(btnExpandAll);
            this.Controls.Add(this.TbContents);
            this.Controls.Add(btnDone);
            this.Controls.Add(this.TvDirs);
            this.Icon = ((System.Drawing.Icon) (componentResourceManager.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(867, 721);
            this.MinimumSize = new System.Drawing.Size(867, 721);
            this.Name = "ViewWebSyncHistory";
            this.Text = "View WebSync History";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        public System.Windows.Forms.TreeView TvDirs { get; set; }
        public System.Windows.Forms.TextBox TbContents { get; set; }
        public System.Windows.Forms.TextBox TbFileName { get; set; }
        public System.Windows.Forms.TextBox TbUsername { get; set; }
        public System.Windows.Forms.TextBox TbPassword { get; set; }
        public System.Windows.Forms.TextBox TbLogPath { get; set; }
        public System.Windows.Forms.FolderBrowserDialog FolderBrowserDialog1 { get; set; }
        public System.Windows.Forms.Button BtnChangeFormat { get; set; }
    }
}
