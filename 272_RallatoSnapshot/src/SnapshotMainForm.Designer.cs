using System;

namespace Rallato.Snapshot
{
    partial class SnapshotMainForm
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
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem(new string[] {
            "item1",
            "subitem-1",
            "subitem-2",
            "subitem-3",
            "subitem-4",
            "subitem-5"}, -1);
            System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem("item2");
            System.Windows.Forms.ListViewItem listViewItem3 = new System.Windows.Forms.ListViewItem("item3");
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SnapshotMainForm));
            this.SIgroupBox = new System.Windows.Forms.GroupBox();
            this.DSFdrivelabel = new System.Windows.Forms.Label();
            this.CreateSShotButton = new System.Windows.Forms.Button();
            this.CommonDirButton = new System.Windows.Forms.Button();
            this.dtxver = new System.Windows.Forms.TextBox();
            this.freespace = new System.Windows.Forms.TextBox();
            this.commonfolder = new System.Windows.Forms.TextBox();
            this.dbserver = new System.Windows.Forms.TextBox();
            this.wkstname = new System.Windows.Forms.TextBox();
            this.RallatoVerLabel = new System.Windows.Forms.Label();
            this.FSDrvLabel = new System.Windows.Forms.Label();
            this.CommonDirLabel = new System.Windows.Forms.Label();
            this.DBSrvLabel = new System.Windows.Forms.Label();
            this.WSNameLabel = new System.Windows.Forms.Label();
            this.SShotListLabel = new System.Windows.Forms.Label();
            this.SShotListView = new System.Windows.Forms.ListView();
            this.columnHeader1 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader2 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader3 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader4 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader5 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader6 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.RestoreButton = new System.Windows.Forms.Button();
            this.DeleteButton = new System.Windows.Forms.Button();
            this.CloseButton = new System.Windows.Forms.Button();
            this.toolTips = new System.Windows.Forms.ToolTip(this.components);
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.SIgroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // SIgroupBox
            // 
            this.SIgroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.SIgroupBox.Controls.Add(this.DSFdrivelabel);
            this.SIgroupBox.Controls.Add(this.CreateSShotButton);
            this.SIgroupBox.Controls.Add(this.CommonDirButton);
            this.SIgroupBox.Controls.Add(this.dtxver);
            this.SIgroupBox.Controls.Add(this.freespace);
            this.SIgroupBox.Controls.Add(this.commonfolder);
            this.SIgroupBox.Controls.Add(this.dbserver);
            this.SIgroupBox.Controls.Add(this.wkstname);
            this.SIgroupBox.Controls.Add(this.RallatoVerLabel);
            this.SIgroupBox.Controls.Add(this.FSDrvLabel);
            this.SIgroupBox.Controls.Add(this.CommonDirLabel);
            this.SIgroupBox.Controls.Add(this.DBSrvLabel);
            this.SIgroupBox.Controls.Add(this.WSNameLabel);
            this.SIgroupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SIgroupBox.Location = new System.Drawing.Point(12, 12);
            this.SIgroupBox.Name = "SIgroupBox";
            this.SIgroupBox.Size = new System.Drawing.Size(554, 157);
            this.SIgroupBox.TabIndex = 2;
            this.SIgroupBox.TabStop = false;
            this.SIgroupBox.Text = "Current System Information";
            // 
            // DSFdrivelabel
            // 
            this.DSFdrivelabel.AutoSize = true;
            this.DSFdrivelabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DSFdrivelabel.Location = new System.Drawing.Point(140, 127);
            this.DSFdrivelabel.Name = "DSFdrivelabel";
            this.DSFdrivelabel.Size = new System.Drawing.Size(19, 13);
            this.DSFdrivelabel.TabIndex = 9;
            this.DSFdrivelabel.Text = "M:";
            this.DSFdrivelabel.Visible = false;
            // 
            // CreateSShotButton
            // 
            this.CreateSShotButton.Location = new System.Drawing.Point(435, 122);
            this.CreateSShotButton.Name = "CreateSShotButton";
            this.CreateSShotButton.Size = new System.Drawing.Size(114, 23);
            this.CreateSShotButton.TabIndex = 17;
            this.CreateSShotButton.Text = "&Create Snapshot";
            this.CreateSShotButton.UseVisualStyleBackColor = true;
            this.CreateSShotButton.Click += new System.EventHandler(this.CreateSShotButton_Click);
            // 
            // CommonDirButton
            // 
            this.CommonDirButton.Location = new System.Drawing.Point(435, 86);
            this.CommonDirButton.Name = "CommonDirButton";
            this.CommonDirButton.Size = new System.Drawing.Size(114, 23);
            this.CommonDirButton.TabIndex = 14;
            this.CommonDirButton.Text = "O&pen Folder";
            this.CommonDirButton.UseVisualStyleBackColor = true;
            this.CommonDirButton.Click += new System.EventHandler(this.CommonDirButton_Click);
            // 
            // dtxver
            // 
            this.dtxver.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.dtxver.BackColor = System.Drawing.SystemColors.Control;
            this.dtxver.Cursor = System.Windows.Forms.Cursors.No;
            this.dtxver.Location = new System.Drawing.Point(471, 22);
            this.dtxver.Name = "dtxver";
            this.dtxver.ReadOnly = true;
            this.dtxver.Size = new System.Drawing.Size(75, 21);
            this.dtxver.TabIndex = 12;
            this.dtxver.TabStop = false;
            this.dtxver.Text = "rallato_ver";
            // 
            // freespace
            // 
            this.freespace.BackColor = System.Drawing.SystemColors.Control;
            this.freespace.Cursor = System.Windows.Forms.Cursors.No;
            this.freespace.Location = new System.Drawing.Point(161, 122);
            this.freespace.Name = "freespace";
            this.freespace.ReadOnly = true;
            this.freespace.Size = new System.Drawing.Size(130, 21);
            this.freespace.TabIndex = 10;
            this.freespace.TabStop = false;
            this.freespace.Text = "free_space";
            // 
            // commonfolder
            // 
            this.commonfolder.BackColor = System.Drawing.SystemColors.Control;
            this.commonfolder.Cursor = System.Windows.Forms.Cursors.No;
            this.commonfolder.Location = new System.Drawing.Point(148, 89);
            this.commonfolder.Name = "commonfolder";
            this.commonfolder.ReadOnly = true;
            this.commonfolder.Size = new System.Drawing.Size(281, 21);
            this.commonfolder.TabIndex = 7;
            this.commonfolder.TabStop = false;
            this.commonfolder.Text = "common_dir";
            // 
            // dbserver
            // 
            this.dbserver.BackColor = System.Drawing.SystemColors.Control;
            this.dbserver.Cursor = System.Windows.Forms.Cursors.No;
            this.dbserver.Location = new System.Drawing.Point(148, 55);
            this.dbserver.Name = "dbserver";
            this.dbserver.ReadOnly = true;
            this.dbserver.Size = new System.Drawing.Size(170, 21);
            this.dbserver.TabIndex = 6;
            this.dbserver.TabStop = false;
            this.dbserver.Text = "db_server";
            // 
            // wkstname
            // 
            this.wkstname.BackColor = System.Drawing.SystemColors.Control;
            this.wkstname.Cursor = System.Windows.Forms.Cursors.No;
            this.wkstname.Location = new System.Drawing.Point(148, 22);
            this.wkstname.Name = "wkstname";
            this.wkstname.ReadOnly = true;
            this.wkstname.Size = new System.Drawing.Size(170, 21);
            this.wkstname.TabIndex = 5;
            this.wkstname.TabStop = false;
            this.wkstname.Text = "AVery-LongName-thatwill_Probably-be-too-long";
            this.wkstname.TextChanged += new System.EventHandler(this.Wkstname_TextChanged);
            // 
            // RallatoVerLabel
            // 
            this.RallatoVerLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.RallatoVerLabel.AutoSize = true;
            this.RallatoVerLabel.Location = new System.Drawing.Point(333, 25);
            this.RallatoVerLabel.Name = "RallatoVerLabel";
            this.RallatoVerLabel.Size = new System.Drawing.Size(136, 15);
            this.RallatoVerLabel.TabIndex = 11;
            this.RallatoVerLabel.Text = "Current Pelnero Version:";
            // 
            // FSDrvLabel
            // 
            this.FSDrvLabel.AutoSize = true;
            this.FSDrvLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FSDrvLabel.Location = new System.Drawing.Point(6, 127);
            this.FSDrvLabel.Name = "FSDrvLabel";
            this.FSDrvLabel.Size = new System.Drawing.Size(139, 13);
            this.FSDrvLabel.TabIndex = 4;
            this.FSDrvLabel.Text = "Free Space on Server Drive";
            // 
            // CommonDirLabel
            // 
            this.CommonDirLabel.AutoSize = true;
            this.CommonDirLabel.Location = new System.Drawing.Point(6, 92);
            this.CommonDirLabel.Name = "CommonDirLabel";
            this.CommonDirLabel.Size = new System.Drawing.Size(112, 15);
            this.CommonDirLabel.TabIndex = 2;
            this.CommonDirLabel.Text = "Common Directory:";
            // 
            // DBSrvLabel
            // 
            this.DBSrvLabel.AutoSize = true;
            this.DBSrvLabel.Location = new System.Drawing.Point(6, 58);
            this.DBSrvLabel.Name = "DBSrvLabel";
            this.DBSrvLabel.Size = new System.Drawing.Size(101, 15);
            this.DBSrvLabel.TabIndex = 1;
            this.DBSrvLabel.Text = "Database Server:";
            // 
            // WSNameLabel
            // 
            this.WSNameLabel.AutoSize = true;
            this.WSNameLabel.Location = new System.Drawing.Point(6, 25);
            this.WSNameLabel.Name = "WSNameLabel";
            this.WSNameLabel.Size = new System.Drawing.Size(111, 15);
            this.WSNameLabel.TabIndex = 0;
            this.WSNameLabel.Text = "Workstation Name:";
            // 
            // SShotListLabel
            // 
            this.SShotListLabel.AutoSize = true;
            this.SShotListLabel.Location = new System.Drawing.Point(18, 191);
            this.SShotListLabel.Name = "SShotListLabel";
            this.SShotListLabel.Size = new System.Drawing.Size(94, 13);
            this.SShotListLabel.TabIndex = 0;
            this.SShotListLabel.Text = "Saved Snapshots:";
            // 
            // SShotListView
            // 
            this.SShotListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.SShotListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader6});
            this.SShotListView.FullRowSelect = true;
            this.SShotListView.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1,
            listViewItem2,
            listViewItem3});
            this.SShotListView.Location = new System.Drawing.Point(12, 207);
            this.SShotListView.MultiSelect = false;
            this.SShotListView.Name = "SShotListView";
            this.SShotListView.ShowItemToolTips = true;
            this.SShotListView.Size = new System.Drawing.Size(554, 142);
            this.SShotListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.SShotListView.TabIndex = 1;
            this.SShotListView.UseCompatibleStateImageBehavior = false;
            this.SShotListView.View = System.Windows.Forms.View.Details;
            this.SShotListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.SShotListView_ColumnClick);
            this.SShotListView.SelectedIndexChanged += new System.EventHandler(this.SShotListView_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Date";
            this.columnHeader1.Width = 80;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Time";
            this.columnHeader2.Width = 80;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Version";
            this.columnHeader3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Reason";
            this.columnHeader4.Width = 220;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Faircom AES";
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Uncompressed Size";
            this.columnHeader6.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader6.Width = 110;
            // 
            // RestoreButton
            // 
            this.RestoreButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.RestoreButton.Enabled = false;
            this.RestoreButton.Location = new System.Drawing.Point(12, 355);
            this.RestoreButton.Name = "RestoreButton";
            this.RestoreButton.Size = new System.Drawing.Size(102, 23);
            this.RestoreButton.TabIndex = 3;
            this.RestoreButton.Text = "R&estore Snapshot";
            this.RestoreButton.UseVisualStyleBackColor = true;
            this.RestoreButton.Click += new System.EventHandler(this.RestoreButton_Click);
            // 
            // DeleteButton
            // 
            this.DeleteButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.DeleteButton.Enabled = false;
            this.DeleteButton.Location = new System.Drawing.Point(120, 355);
            this.DeleteButton.Name = "DeleteButton";
            this.DeleteButton.Size = new System.Drawing.Size(102, 23);
            this.DeleteButton.TabIndex = 4;
            this.DeleteButton.Text = "&Delete Snapshot";
            this.DeleteButton.UseVisualStyleBackColor = true;
            this.DeleteButton.Click += new System.EventHandler(this.DeleteButton_Click);
            // 
            // CloseButton
            // 
            this.CloseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.CloseButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CloseButton.Location = new System.Drawing.Point(491, 355);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Size = new System.Drawing.Size(75, 23);
            this.CloseButton.TabIndex = 5;
            this.CloseButton.Text = "C&lose";
            this.CloseButton.UseVisualStyleBackColor = true;
            this.CloseButton.Click += new System.EventHandler(this.CloseButton_Click);
            // 
            // toolTips
            // 
            this.toolTips.AutoPopDelay = 10000;
            this.toolTips.InitialDelay = 500;
            this.toolTips.ReshowDelay = 100;
            // 
            // folderBrowserDialog
            // 
            this.folderBrowserDialog.RootFolder = System.Environment.SpecialFolder.MyComputer;
            this.folderBrowserDialog.ShowNewFolderButton = false;
            // 
            // SnapshotMainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(570, 379);
            this.ControlBox = false;
            this.Controls.Add(this.CloseButton);
            this.Controls.Add(this.DeleteButton);
            this.Controls.Add(this.RestoreButton);
            this.Controls.Add(this.SShotListView);
            this.Controls.Add(this.SShotListLabel);
            this.Controls.Add(this.SIgroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(590, 421);
            this.Name = "SnapshotMainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Pelnero Snapshot";
            this.SIgroupBox.ResumeLayout(false);
            this.SIgroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.GroupBox SIgroupBox;
        private System.Windows.Forms.TextBox wkstname;
        private System.Windows.Forms.Label RallatoVerLabel;
        private System.Windows.Forms.Label FSDrvLabel;
        private System.Windows.Forms.Label CommonDirLabel;
        private System.Windows.Forms.Label DBSrvLabel;
        private System.Windows.Forms.Label WSNameLabel;
        private System.Windows.Forms.TextBox freespace;
        private System.Windows.Forms.TextBox commonfolder;
        private System.Windows.Forms.TextBox dbserver;
        private System.Windows.Forms.TextBox dtxver;
        private System.Windows.Forms.Button CommonDirButton;
        private System.Windows.Forms.Button CreateSShotButton;
        private System.Windows.Forms.Label SShotListLabel;
        private System.Windows.Forms.ListView SShotListView;
        private System.Windows.Forms.Button RestoreButton;
        private System.Windows.Forms.Button DeleteButton;
        private System.Windows.Forms.Button CloseButton;
        private System.Windows.Forms.ToolTip toolTips;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
        private System.Windows.Forms.Label DSFdrivelabel;
    }
}
