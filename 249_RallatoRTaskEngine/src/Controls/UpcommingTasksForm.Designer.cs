namespace Rallato.RTask.Engine.Controls
{
    partial class UpcommingTasksForm
    {
        private System.ComponentModel.IContainer components = null;
        private Rallato.Controls.Welvavel.WelvavelControl _welvavelControl;
        private Rallato.Controls.Welvavel.OLVColumn _templateNameColumn;
        private Rallato.Controls.Welvavel.OLVColumn _runColumn;
        private Rallato.Controls.Welvavel.OLVColumn _taskDetailColumn;
        private Rallato.Controls.Welvavel.SearchBar _searchBar;
        private System.Windows.Forms.Button _closeButton;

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

        private void InitializeComponent()
        {
            this._welvavelControl = new Rallato.Controls.Welvavel.WelvavelControl();
            this._runColumn = new Rallato.Controls.Welvavel.OLVColumn();
            this._templateNameColumn = new Rallato.Controls.Welvavel.OLVColumn();
            this._taskDetailColumn = new Rallato.Controls.Welvavel.OLVColumn();
            this._searchBar = new Rallato.Controls.Welvavel.SearchBar();
            this._closeButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this._welvavelControl)).BeginInit();
            this.SuspendLayout();
            // 
            // _welvavelControl
            // 
            this._welvavelControl.AllColumns.Add(this._runColumn);
            this._welvavelControl.AllColumns.Add(this._templateNameColumn);
            this._welvavelControl.AllColumns.Add(this._taskDetailColumn);
            this._welvavelControl.AlternateRowBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(248)))), ((int)(((byte)(249)))));
            this._welvavelControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._welvavelControl.CellEditEnterChangesRows = true;
            this._welvavelControl.CheckBoxes = false;
            this._welvavelControl.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._runColumn,
            this._templateNameColumn,
            this._taskDetailColumn});
            this._welvavelControl.FullRowSelect = true;
            this._welvavelControl.GrandTotalTextDefault = null;
            this._welvavelControl.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
            this._welvavelControl.HighlightBackgroundColor = System.Drawing.SystemColors.Highlight;
            this._welvavelControl.HighlightForegroundColor = System.Drawing.SystemColors.HighlightText;
            this._welvavelControl.Location = new System.Drawing.Point(5, 28);
            this._welvavelControl.MultiRowSelect = false;
            this._welvavelControl.Name = "_welvavelControl";
            this._welvavelControl.ShowGroups = true;
            this._welvavelControl.Size = new System.Drawing.Size(427, 329);
            this._welvavelControl.SubTotalTextDefault = null;
            this._welvavelControl.TabIndex = 1;
            this._welvavelControl.TileSize = new System.Drawing.Size(0, 0);
            this._welvavelControl.UnfocusedHighlightBackgroundColor = System.Drawing.SystemColors.Highlight;
            this._welvavelControl.UnfocusedHighlightForegroundColor = System.Drawing.SystemColors.HighlightText;
            this._welvavelControl.UseAlternatingBackColors = true;
            this._welvavelControl.View = System.Windows.Forms.View.Details;
            // 
            // _runColumn
            // 
            this._runColumn.AspectName = "RunDate";
            this._runColumn.AspectToStringFormat = "{0:d}";
            this._runColumn.IsEditable = false;
            this._runColumn.MinimumWidth = 3;
            this._runColumn.Text = "Run Date";
            // 
            // _templateNameColumn
            // 
            this._templateNameColumn.AspectName = "TemplateName";
            this._templateNameColumn.IsEditable = false;
            this._templateNameColumn.MinimumWidth = 3;
            this._templateNameColumn.Text = "Scheduled Task";
            this._templateNameColumn.Width = 180;
            // 
            // _taskDetailColumn
            // 
            this._taskDetailColumn.AspectName = "TemplateDetails";
            this._taskDetailColumn.FillsFreeSpace = true;
            this._taskDetailColumn.Groupable = false;
            this._taskDetailColumn.IsEditable = false;
            this._taskDetailColumn.MinimumWidth = 3;
            this._taskDetailColumn.Text = "Details";
            this._taskDetailColumn.Width = 183;
            // 
            // _searchBar
            // 
            this._searchBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._searchBar.BoundControl = this._welvavelControl;
            this._searchBar.Location = new System.Drawing.Point(292, 4);
            this._searchBar.Name = "_searchBar";
            this._searchBar.Size = new System.Drawing.Size(140, 20);
            this._searchBar.TabIndex = 0;
            // 
            // _closeButton
            // 
            this._closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._closeButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._closeButton.Location = new System.Drawing.Point(365, 360);
            this._closeButton.Name = "_closeButton";
            this._closeButton.Size = new System.Drawing.Size(65, 23);
            this._closeButton.TabIndex = 2;
            this._closeButton.Text = "Close";
            this._closeButton.UseVisualStyleBackColor = true;
            // 
            // UpcommingTasksForm
            // 
            this.AcceptButton = this._closeButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(438, 387);
            this.ControlBox = false;
            this.Controls.Add(this._closeButton);
            this.Controls.Add(this._searchBar);
            this.Controls.Add(this._welvavelControl);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(400, 400);
            this.Name = "UpcommingTasksForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Schedule";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.UpcommingTasksForm_FormClosing);
            this.Load += new System.EventHandler(this.UpcommingTasksForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this._welvavelControl)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
