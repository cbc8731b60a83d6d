namespace ECNum
{
    partial class DbFileSearch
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
            this.FoundFilesListview = new System.Windows.Forms.ListView();
            this.FileNameHeader = new System.Windows.Forms.ColumnHeader();
            this.LocationHeader = new System.Windows.Forms.ColumnHeader();
            this.ModifiedHeader = new System.Windows.Forms.ColumnHeader();
            this.DoneButton = new System.Windows.Forms.Button();
            this.InfoLabel = new System.Windows.Forms.Label();
            this.CurrentSearchFolderLabel = new System.Windows.Forms.Label();
            this.CloseBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // FoundFilesListview
            // 
            this.FoundFilesListview.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.FoundFilesListview.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.FileNameHeader,
            this.LocationHeader,
            this.ModifiedHeader});
            this.FoundFilesListview.Location = new System.Drawing.Point(12, 48);
            this.FoundFilesListview.Name = "FoundFilesListview";
            this.FoundFilesListview.Size = new System.Drawing.Size(494, 278);
            this.FoundFilesListview.TabIndex = 0;
            this.FoundFilesListview.UseCompatibleStateImageBehavior = false;
            this.FoundFilesListview.View = System.Windows.Forms.View.Details;
            // 
            // FileNameHeader
            // 
            this.FileNameHeader.Text = "Filename";
            this.FileNameHeader.Width = 120;
            // 
            // LocationHeader
            // 
            this.LocationHeader.Text = "Location";
            this.LocationHeader.Width = 250;
            // 
            // ModifiedHeader
            // 
            this.ModifiedHeader.Text = "Date Modified";
            this.ModifiedHeader.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ModifiedHeader.Width = 120;
            // 
            // DoneButton
            // 
            this.DoneButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.DoneButton.Location = new System.Drawing.Point(12, 335);
            this.DoneButton.Name = "DoneButton";
            this.DoneButton.Size = new System.Drawing.Size(174, 23);
            this.DoneButton.TabIndex = 1;
            this.DoneButton.Text = "Stop Searching";
            this.DoneButton.UseVisualStyleBackColor = true;
            this.DoneButton.Click += new System.EventHandler(this.DoneButton_Click);
            // 
            // InfoLabel
            // 
            this.InfoLabel.Location = new System.Drawing.Point(12, 8);
            this.InfoLabel.Name = "InfoLabel";
            this.InfoLabel.Size = new System.Drawing.Size(494, 37);
            this.InfoLabel.TabIndex = 2;
            this.InfoLabel.Text = "Searching for old CDA claim database files...";
            // 
            // CurrentSearchFolderLabel
            // 
            this.CurrentSearchFolderLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.CurrentSearchFolderLabel.AutoEllipsis = true;
            this.CurrentSearchFolderLabel.Location = new System.Drawing.Point(15, 22);
            this.CurrentSearchFolderLabel.Name = "CurrentSearchFolderLabel";
            this.CurrentSearchFolderLabel.Size = new System.Drawing.Size(491, 23);
            this.CurrentSearchFolderLabel.TabIndex = 3;
            this.CurrentSearchFolderLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // CloseBtn
            // 
            this.CloseBtn.Location = new System.Drawing.Point(431, 335);
            this.CloseBtn.Name = "CloseBtn";
            this.CloseBtn.Size = new System.Drawing.Size(75, 23);
            this.CloseBtn.TabIndex = 4;
            this.CloseBtn.Text = "Close";
            this.CloseBtn.UseVisualStyleBackColor = true;
            this.CloseBtn.Click += new System.EventHandler(this.CloseBtn_Click);
            // 
            // DbFileSearch
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(518, 367);
            this.ControlBox = false;
            this.Controls.Add(this.CloseBtn);
            this.Controls.Add(this.CurrentSearchFolderLabel);
            this.Controls.Add(this.InfoLabel);
            this.Controls.Add(this.DoneButton);
            this.Controls.Add(this.FoundFilesListview);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DbFileSearch";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Searching for old CDA claim database files";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ListView FoundFilesListview;
        private System.Windows.Forms.Button DoneButton;
        private System.Windows.Forms.ColumnHeader FileNameHeader;
        private System.Windows.Forms.ColumnHeader LocationHeader;
        private System.Windows.Forms.ColumnHeader ModifiedHeader;
        private System.Windows.Forms.Label InfoLabel;
        private System.Windows.Forms.Label CurrentSearchFolderLabel;
        private System.Windows.Forms.Button CloseBtn;
    }
}
