using Rallato.Controls.Welvavel;

namespace HealthHistory
{
    partial class MultipleItem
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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.MoveRightBtn = new System.Windows.Forms.Button();
            this.MoveLeftBtn = new System.Windows.Forms.Button();
            this.ClearBtn = new System.Windows.Forms.Button();
            this.AddBtn = new System.Windows.Forms.Button();
            this.CancelBtn = new System.Windows.Forms.Button();
            this.ItemsFromWelvavelControl = new Rallato.Controls.Welvavel.WelvavelControl();
            this.olvFomItemsCol = new Rallato.Controls.Welvavel.OLVColumn();
            this.TypeCol = new Rallato.Controls.Welvavel.OLVColumn();
            this.ItemsToWelvavelControl = new Rallato.Controls.Welvavel.WelvavelControl();
            this.ToDescCol = new Rallato.Controls.Welvavel.OLVColumn();
            this.ToTypeCol = new Rallato.Controls.Welvavel.OLVColumn();
            this.label2 = new System.Windows.Forms.Label();
            this.FromSearchBar = new Rallato.Controls.Welvavel.SearchBar();
            this.label3 = new System.Windows.Forms.Label();
            this.OrigWelvavelCtrl = new Rallato.Controls.Welvavel.WelvavelControl();
            this.OrigDescCol = new Rallato.Controls.Welvavel.OLVColumn();
            this.OrigTypeCol = new Rallato.Controls.Welvavel.OLVColumn();
            ((System.ComponentModel.ISupportInitialize)(this.ItemsFromWelvavelControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemsToWelvavelControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.OrigWelvavelCtrl)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Available:";
            // 
            // MoveRightBtn
            // 
            this.MoveRightBtn.Enabled = false;
            this.MoveRightBtn.Location = new System.Drawing.Point(281, 80);
            this.MoveRightBtn.Name = "MoveRightBtn";
            this.MoveRightBtn.Size = new System.Drawing.Size(75, 23);
            this.MoveRightBtn.TabIndex = 3;
            this.MoveRightBtn.Text = "&Add";
            this.MoveRightBtn.UseVisualStyleBackColor = true;
            this.MoveRightBtn.Click += new System.EventHandler(this.MoveRightBtn_Click);
            // 
            // MoveLeftBtn
            // 
            this.MoveLeftBtn.Enabled = false;
            this.MoveLeftBtn.Location = new System.Drawing.Point(281, 109);
            this.MoveLeftBtn.Name = "MoveLeftBtn";
            this.MoveLeftBtn.Size = new System.Drawing.Size(75, 23);
            this.MoveLeftBtn.TabIndex = 4;
            this.MoveLeftBtn.Text = "&Remove";
            this.MoveLeftBtn.UseVisualStyleBackColor = true;
            this.MoveLeftBtn.Click += new System.EventHandler(this.MoveLeftBtn_Click);
            // 
            // ClearBtn
            // 
            this.ClearBtn.Enabled = false;
            this.ClearBtn.Location = new System.Drawing.Point(281, 138);
            this.ClearBtn.Name = "ClearBtn";
            this.ClearBtn.Size = new System.Drawing.Size(75, 23);
            this.ClearBtn.TabIndex = 5;
            this.ClearBtn.Text = "Re&move All";
            this.ClearBtn.UseVisualStyleBackColor = true;
            this.ClearBtn.Click += new System.EventHandler(this.ClearBtn_Click);
            // 
            // AddBtn
            // 
            this.AddBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.AddBtn.Enabled = false;
            this.AddBtn.Location = new System.Drawing.Point(468, 394);
            this.AddBtn.Name = "AddBtn";
            this.AddBtn.Size = new System.Drawing.Size(75, 23);
            this.AddBtn.TabIndex = 8;
            this.AddBtn.Text = "OK";
            this.AddBtn.UseVisualStyleBackColor = true;
            this.AddBtn.Click += new System.EventHandler(this.AddBtn_Click);
            // 
            // CancelBtn
            // 
            this.CancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelBtn.Location = new System.Drawing.Point(549, 394);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new System.Drawing.Size(75, 23);
            this.CancelBtn.TabIndex = 9;
            this.CancelBtn.Text = "Cancel";
            this.CancelBtn.UseVisualStyleBackColor = true;
            this.CancelBtn.Click += new System.EventHandler(this.CancelBtn_Click);
            // 
            // ItemsFromWelvavelControl
            // 
            this.ItemsFromWelvavelControl.AllColumns.Add(this.olvFomItemsCol);
            this.ItemsFromWelvavelControl.AllColumns.Add(this.TypeCol);
            this.ItemsFromWelvavelControl.AlternateRowBackColor = System.Drawing.Color.FromArgb(238, 248, 249);
            this.ItemsFromWelvavelControl.CellEditActivation = ObjectListView.CellEditActivateMode.DoubleClick;
            this.ItemsFromWelvavelControl.CellEditEnterChangesRows = true;
            this.ItemsFromWelvavelControl.CheckBoxes = false;
            this.ItemsFromWelvavelControl.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvFomItemsCol});
            this.ItemsFromWelvavelControl.FullRowSelect = true;
            this.ItemsFromWelvavelControl.GrandTotalTextDefault = null;
            this.ItemsFromWelvavelControl.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.ItemsFromWelvavelControl.HighlightBackgroundColor = System.Drawing.SystemColors.Highlight;
            this.ItemsFromWelvavelControl.HighlightForegroundColor = System.Drawing.SystemColors.HighlightText;
            this.ItemsFromWelvavelControl.Location = new System.Drawing.Point(13, 37);
            this.ItemsFromWelvavelControl.MultiRowSelect = true;
            this.ItemsFromWelvavelControl.Name = "ItemsFromWelvavelControl";
            this.ItemsFromWelvavelControl.ShowGroups = true;
            this.ItemsFromWelvavelControl.Size = new System.Drawing.Size(262, 347);
            this.ItemsFromWelvavelControl.SubTotalTextDefault = null;
            this.ItemsFromWelvavelControl.TabIndex = 2;
            this.ItemsFromWelvavelControl.TileSize = new System.Drawing.Size(0, 0);
            this.ItemsFromWelvavelControl.UnfocusedHighlightBackgroundColor = System.Drawing.SystemColors.Highlight;
            this.ItemsFromWelvavelControl.UnfocusedHighlightForegroundColor = System.Drawing.SystemColors.HighlightText;
            this.ItemsFromWelvavelControl.UseAlternatingBackColors = true;
            this.ItemsFromWelvavelControl.View = System.Windows.Forms.View.Details;
            this.ItemsFromWelvavelControl.CellEditStarting += new Rallato.Controls.Welvavel.CellEditEventHandler(this.ItemsFromWelvavelControl_CellEditStarting);
            this.ItemsFromWelvavelControl.SelectionChanged += new System.EventHandler(this.UpdateBtns);
            // 
            // olvFomItemsCol
            // 
            this.olvFomItemsCol.AspectName = "Description";
            this.olvFomItemsCol.FillsFreeSpace = true;
            this.olvFomItemsCol.MinimumWidth = 3;
            this.olvFomItemsCol.Text = "";
            this.olvFomItemsCol.Width = 258;
            // 
            // TypeCol
            // 
            this.TypeCol.AspectName = "Hhtype";
            this.TypeCol.IsVisible = false;
            this.TypeCol.MinimumWidth = 3;
            this.TypeCol.Text = "Type";
            // 
            // ItemsToWelvavelControl
            // 
            this.ItemsToWelvavelControl.AllColumns.Add(this.ToDescCol);
            this.ItemsToWelvavelControl.AllColumns.Add(this.ToTypeCol);
            this.ItemsToWelvavelControl.AlternateRowBackColor = System.Drawing.Color.FromArgb(238, 248, 249);
            this.ItemsToWelvavelControl.CellEditActivation = ObjectListView.CellEditActivateMode.DoubleClick;
            this.ItemsToWelvavelControl.CellEditEnterChangesRows = true;
            this.ItemsToWelvavelControl.CheckBoxes = false;
            this.ItemsToWelvavelControl.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ToDescCol});
            this.ItemsToWelvavelControl.FullRowSelect = true;
            this.ItemsToWelvavelControl.GrandTotalTextDefault = null;
            this.ItemsToWelvavelControl.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.ItemsToWelvavelControl.HighlightBackgroundColor = System.Drawing.SystemColors.Highlight;
            this.ItemsToWelvavelControl.HighlightForegroundColor = System.Drawing.SystemColors.HighlightText;
            this.ItemsToWelvavelControl.Location = new System.Drawing.Point(362, 37);
            this.ItemsToWelvavelControl.MultiRowSelect = true;
            this.ItemsToWelvavelControl.Name = "ItemsToWelvavelControl";
            this.ItemsToWelvavelControl.ShowGroups = true;
            this.ItemsToWelvavelControl.Size = new System.Drawing.Size(262, 180);
            this.ItemsToWelvavelControl.SubTotalTextDefault = null;
            this.ItemsToWelvavelControl.TabIndex = 7;
            this.ItemsToWelvavelControl.TileSize = new System.Drawing.Size(0, 0);
            this.ItemsToWelvavelControl.UnfocusedHighlightBackgroundColor = System.Drawing.SystemColors.Highlight;
            this.ItemsToWelvavelControl.UnfocusedHighlightForegroundColor = System.Drawing.SystemColors.HighlightText;
            this.ItemsToWelvavelControl.UseAlternatingBackColors = true;
            this.ItemsToWelvavelControl.View = System.Windows.Forms.View.Details;
            this.ItemsToWelvavelControl.CellEditStarting += new Rallato.Controls.Welvavel.CellEditEventHandler(this.ItemsToWelvavelControl_CellEditStarting);
            this.ItemsToWelvavelControl.SelectionChanged += new System.EventHandler(this.UpdateBtns);
            // 
            // ToDescCol
            // 
            this.ToDescCol.AspectName = "Description";
            this.ToDescCol.FillsFreeSpace = true;
            this.ToDescCol.Groupable = false;
            this.ToDescCol.Hideable = false;
            this.ToDescCol.MinimumWidth = 3;
            this.ToDescCol.Text = "";
            this.ToDescCol.Width = 258;
            // 
            // ToTypeCol
            // 
            this.ToTypeCol.AspectName = "Hhtype";
            this.ToTypeCol.IsVisible = false;
            this.ToTypeCol.MinimumWidth = 3;
            this.ToTypeCol.Text = "Type";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(369, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(52, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "Selected:";
            // 
            // FromSearchBar
            // 
            this.FromSearchBar.BoundControl = this.ItemsFromWelvavelControl;
            this.FromSearchBar.ClearSelectionOnSearch = true;
            this.FromSearchBar.Location = new System.Drawing.Point(135, 9);
            this.FromSearchBar.Name = "FromSearchBar";
            this.FromSearchBar.Size = new System.Drawing.Size(140, 20);
            this.FromSearchBar.TabIndex = 0;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(369, 227);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(113, 13);
            this.label3.TabIndex = 11;
            this.label3.Text = "Current Health History:";
            // 
            // OrigWelvavelCtrl
            // 
            this.OrigWelvavelCtrl.AllColumns.Add(this.OrigDescCol);
            this.OrigWelvavelCtrl.AllColumns.Add(this.OrigTypeCol);
            this.OrigWelvavelCtrl.AlternateRowBackColor = System.Drawing.Color.FromArgb(238, 248, 249);
            this.OrigWelvavelCtrl.CellEditEnterChangesRows = true;
            this.OrigWelvavelCtrl.CheckBoxes = false;
            this.OrigWelvavelCtrl.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.OrigDescCol});
            this.OrigWelvavelCtrl.FullRowSelect = true;
            this.OrigWelvavelCtrl.GrandTotalTextDefault = null;
            this.OrigWelvavelCtrl.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.OrigWelvavelCtrl.HighlightBackgroundColor = System.Drawing.SystemColors.Highlight;
            this.OrigWelvavelCtrl.HighlightForegroundColor = System.Drawing.SystemColors.HighlightText;
            this.OrigWelvavelCtrl.Location = new System.Drawing.Point(362, 248);
            this.OrigWelvavelCtrl.MultiRowSelect = true;
            this.OrigWelvavelCtrl.Name = "OrigWelvavelCtrl";
            this.OrigWelvavelCtrl.ShowGroups = true;
            this.OrigWelvavelCtrl.Size = new System.Drawing.Size(262, 136);
            this.OrigWelvavelCtrl.SubTotalTextDefault = null;
            this.OrigWelvavelCtrl.TabIndex = 11;
            this.OrigWelvavelCtrl.TabStop = false;
            this.OrigWelvavelCtrl.TileSize = new System.Drawing.Size(0, 0);
            this.OrigWelvavelCtrl.UnfocusedHighlightBackgroundColor = System.Drawing.SystemColors.Highlight;
            this.OrigWelvavelCtrl.UnfocusedHighlightForegroundColor = System.Drawing.SystemColors.HighlightText;
            this.OrigWelvavelCtrl.UseAlternatingBackColors = true;
            this.OrigWelvavelCtrl.View = System.Windows.Forms.View.Details;
            // 
            // OrigDescCol
            // 
            this.OrigDescCol.AspectName = "Description";
            this.OrigDescCol.FillsFreeSpace = true;
            this.OrigDescCol.Hyperlink = true;
            this.OrigDescCol.MinimumWidth = 3;
            this.OrigDescCol.Text = "";
            this.OrigDescCol.Width = 258;
            // 
            // OrigTypeCol
            // 
            this.OrigTypeCol.AspectName = "Type";
            this.OrigTypeCol.DisplayIndex = 1;
            this.OrigTypeCol.IsVisible = false;
            this.OrigTypeCol.MinimumWidth = 3;
            this.OrigTypeCol.Text = "";
            // 
            // MultipleItem
            // 
            this.AcceptButton = this.AddBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CancelBtn;
            this.ClientSize = new System.Drawing.Size(641, 431);
            this.ControlBox = false;
            this.Controls.Add(this.OrigWelvavelCtrl);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.FromSearchBar);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.ItemsToWelvavelControl);
            this.Controls.Add(this.ItemsFromWelvavelControl);
            this.Controls.Add(this.CancelBtn);
            this.Controls.Add(this.AddBtn);
            this.Controls.Add(this.ClearBtn);
            this.Controls.Add(this.MoveLeftBtn);
            this.Controls.Add(this.MoveRightBtn);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MultipleItem";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "MultipleItem";
            this.Load += new System.EventHandler(this.MultipleItem_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ItemsFromWelvavelControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemsToWelvavelControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.OrigWelvavelCtrl)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button MoveRightBtn;
        private System.Windows.Forms.Button MoveLeftBtn;
        private System.Windows.Forms.Button ClearBtn;
        private System.Windows.Forms.Button AddBtn;
        private System.Windows.Forms.Button CancelBtn;
        private Rallato.Controls.Welvavel.WelvavelControl ItemsFromWelvavelControl;
        private Rallato.Controls.Welvavel.WelvavelControl ItemsToWelvavelControl;
        private Rallato.Controls.Welvavel.OLVColumn olvFomItemsCol;
        private Rallato.Controls.Welvavel.OLVColumn ToDescCol;
        private System.Windows.Forms.Label label2;
        private Rallato.Controls.Welvavel.OLVColumn TypeCol;
        private Rallato.Controls.Welvavel.OLVColumn ToTypeCol;
        private Rallato.Controls.Welvavel.SearchBar FromSearchBar;
        private System.Windows.Forms.Label label3;
        private Rallato.Controls.Welvavel.WelvavelControl OrigWelvavelCtrl;
        private Rallato.Controls.Welvavel.OLVColumn OrigDescCol;
        private Rallato.Controls.Welvavel.OLVColumn OrigTypeCol;
    }
}
