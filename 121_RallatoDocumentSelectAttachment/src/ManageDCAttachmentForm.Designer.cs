namespace Rallato.Document.SelectAttachment
{
    partial class ManageDCAttachmentForm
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
            this._searchBar = new Rallato.Controls.Welvavel.SearchBar();
            this._welvavelControl = new Rallato.Controls.Welvavel.WelvavelControl();
            this._categoryColumn = new Rallato.Controls.Welvavel.OLVColumn();
            this._dateColumn = new Rallato.Controls.Welvavel.OLVColumn();
            this._descriptionColumn = new Rallato.Controls.Welvavel.OLVColumn();
            this.CancelBtn = new System.Windows.Forms.Button();
            this.OKBtn = new System.Windows.Forms.Button();
            this._notificationLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this._welvavelControl)).BeginInit();
            this.SuspendLayout();
            // 
            // _searchBar
            // 
            this._searchBar.BoundControl = this._welvavelControl;
            this._searchBar.ClearSelectionOnSearch = true;
            this._searchBar.Location = new System.Drawing.Point(8, 6);
            this._searchBar.Name = "_searchBar";
            this._searchBar.Size = new System.Drawing.Size(140, 20);
            this._searchBar.TabIndex = 13;
            // 
            // _welvavelControl
            // 
            this._welvavelControl.AllColumns.Add(this._categoryColumn);
            this._welvavelControl.AllColumns.Add(this._dateColumn);
            this._welvavelControl.AllColumns.Add(this._descriptionColumn);
            this._welvavelControl.AllowColumnReorder = true;
            this._welvavelControl.AlternateRowBackColor = System.Drawing.Color.FromArgb(238, 248, 249);
            this._welvavelControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._welvavelControl.CellEditEnterChangesRows = true;
            this._welvavelControl.CheckBoxes = true;
            this._welvavelControl.CheckedAspectName = "IncludeAttachment";
            this._welvavelControl.FocusedItem = null;
            this._welvavelControl.FullRowSelect = true;
            this._welvavelControl.GrandTotalTextDefault = null;
            this._welvavelControl.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
            this._welvavelControl.HighlightBackgroundColor = System.Drawing.SystemColors.Highlight;
            this._welvavelControl.HighlightForegroundColor = System.Drawing.SystemColors.HighlightText;
            this._welvavelControl.Location = new System.Drawing.Point(8, 32);
            this._welvavelControl.MultiRowSelect = false;
            this._welvavelControl.Name = "_welvavelControl";
            this._welvavelControl.ShowGroups = true;
            this._welvavelControl.ShowPreviewPanel = true;
            this._welvavelControl.Size = new System.Drawing.Size(595, 340);
            this._welvavelControl.SubTotalTextDefault = null;
            this._welvavelControl.TabIndex = 14;
            this._welvavelControl.TileSize = new System.Drawing.Size(0, 0);
            this._welvavelControl.UnfocusedHighlightBackgroundColor = System.Drawing.SystemColors.Highlight;
            this._welvavelControl.UnfocusedHighlightForegroundColor = System.Drawing.SystemColors.HighlightText;
            this._welvavelControl.UseAlternatingBackColors = true;
            this._welvavelControl.View = System.Windows.Forms.View.Details;
            // 
            // _categoryColumn
            // 
            this._categoryColumn.AspectName = "Category";
            this._categoryColumn.MinimumWidth = 3;
            this._categoryColumn.Text = "Category";
            this._categoryColumn.Width = 120;
            // 
            // _dateColumn
            // 
            this._dateColumn.AspectName = "CreatedDate";
            this._dateColumn.AspectToStringFormat = "{0:d}";
            this._dateColumn.MinimumWidth = 3;
            this._dateColumn.Text = "Date";
            this._dateColumn.Width = 75;
            // 
            // _descriptionColumn
            // 
            this._descriptionColumn.AspectName = "Description";
            this._descriptionColumn.FillsFreeSpace = true;
            this._descriptionColumn.MinimumWidth = 3;
            this._descriptionColumn.Text = "Description";
            this._descriptionColumn.Width = 269;
            // 
            // CancelBtn
            // 
            this.CancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelBtn.Location = new System.Drawing.Point(547, 377);
            this.CancelBtn.Margin = new System.Windows.Forms.Padding(2);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new System.Drawing.Size(56, 22);
            this.CancelBtn.TabIndex = 11;
            this.CancelBtn.Text = "&Cancel";
            this.CancelBtn.UseVisualStyleBackColor = true;
            // 
            // OKBtn
            // 
            this.OKBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.OKBtn.Location = new System.Drawing.Point(486, 377);
            this.OKBtn.Margin = new System.Windows.Forms.Padding(2);
            this.OKBtn.Name = "OKBtn";
            this.OKBtn.Size = new System.Drawing.Size(56, 22);
            this.OKBtn.TabIndex = 10;
            this.OKBtn.Text = "&OK";
            this.OKBtn.UseVisualStyleBackColor = true;
            this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
            // 
            // _notificationLabel
            // 
            this._notificationLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._notificationLabel.AutoSize = true;
            this._notificationLabel.Location = new System.Drawing.Point(3, 377);
            this._notificationLabel.Name = "_notificationLabel";
            this._notificationLabel.Size = new System.Drawing.Size(415, 13);
            this._notificationLabel.TabIndex = 15;
            this._notificationLabel.Text = "*Not all Documents are shown. Only documents of a valid attachment type are shown. ";
            // 
            // ManageDCAttachmentForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(615, 406);
            this.ControlBox = false;
            this.Controls.Add(this._notificationLabel);
            this.Controls.Add(this._welvavelControl);
            this.Controls.Add(this._searchBar);
            this.Controls.Add(this.CancelBtn);
            this.Controls.Add(this.OKBtn);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(580, 380);
            this.Name = "ManageDCAttachmentForm";
            this.Text = "Manage Document Center Attachments";
            this.Load += new System.EventHandler(this.ManageAttachmentForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this._welvavelControl)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Rallato.Controls.Welvavel.SearchBar _searchBar;
        private System.Windows.Forms.Button CancelBtn;
        private System.Windows.Forms.Button OKBtn;
        private Rallato.Controls.Welvavel.WelvavelControl _welvavelControl;
        private Rallato.Controls.Welvavel.OLVColumn _categoryColumn;
        private Rallato.Controls.Welvavel.OLVColumn _dateColumn;
        private Rallato.Controls.Welvavel.OLVColumn _descriptionColumn;
        private System.Windows.Forms.Label _notificationLabel;
    }
}
