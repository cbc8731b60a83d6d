using Rallato.Controls.Welvavel;
namespace Rallato.AttachmentAPI.UI
{
    partial class SelectPayorForm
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
            this.welvavelControl = new Rallato.Controls.Welvavel.WelvavelControl();
            this.olvColumnPayorId = new Rallato.Controls.Welvavel.OLVColumn();
            this.olvColumnPayorName = new Rallato.Controls.Welvavel.OLVColumn();
            this.searchBar1 = new Rallato.Controls.Welvavel.SearchBar();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.welvavelControl)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // welvavelControl
            // 
            this.welvavelControl.AllColumns.Add(this.olvColumnPayorId);
            this.welvavelControl.AllColumns.Add(this.olvColumnPayorName);
            this.welvavelControl.AlternateRowBackColor = System.Drawing.Color.FromArgb(238, 248, 249);
            this.welvavelControl.CellEditActivation = Rallato.Controls.Welvavel.ObjectListView.CellEditActivateMode.DoubleClick;
            this.welvavelControl.CellEditEnterChangesRows = true;
            this.welvavelControl.CheckBoxes = false;
            this.welvavelControl.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvColumnPayorId,
            this.olvColumnPayorName});
            this.welvavelControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.welvavelControl.FocusedItem = null;
            this.welvavelControl.FullRowSelect = true;
            this.welvavelControl.GrandTotalTextDefault = null;
            this.welvavelControl.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
            this.welvavelControl.HighlightBackgroundColor = System.Drawing.SystemColors.Highlight;
            this.welvavelControl.HighlightForegroundColor = System.Drawing.SystemColors.HighlightText;
            this.welvavelControl.LastColumnFillsFreeSpace = true;
            this.welvavelControl.Location = new System.Drawing.Point(5, 25);
            this.welvavelControl.MultiRowSelect = false;
            this.welvavelControl.Name = "welvavelControl";
            this.welvavelControl.ShowGroups = false;
            this.welvavelControl.Size = new System.Drawing.Size(329, 394);
            this.welvavelControl.SubTotalTextDefault = null;
            this.welvavelControl.TabIndex = 0;
            this.welvavelControl.TileSize = new System.Drawing.Size(0, 0);
            this.welvavelControl.UnfocusedHighlightBackgroundColor = System.Drawing.SystemColors.Highlight;
            this.welvavelControl.UnfocusedHighlightForegroundColor = System.Drawing.SystemColors.HighlightText;
            this.welvavelControl.UseAlternatingBackColors = true;
            this.welvavelControl.View = System.Windows.Forms.View.Details;
            this.welvavelControl.CellEditStarting += new Rallato.Controls.Welvavel.CellEditEventHandler(this.welvavelControl_CellEditStarting);
            // 
            // olvColumnPayorId
            // 
            this.olvColumnPayorId.AspectName = "PayorId";
            this.olvColumnPayorId.Hideable = false;
            this.olvColumnPayorId.MinimumWidth = 3;
            this.olvColumnPayorId.Text = "Payor Id";
            // 
            // olvColumnPayorName
            // 
            this.olvColumnPayorName.AspectName = "Name";
            this.olvColumnPayorName.FillsFreeSpace = true;
            this.olvColumnPayorName.Hideable = false;
            this.olvColumnPayorName.MinimumWidth = 3;
            this.olvColumnPayorName.Text = "Name";
            this.olvColumnPayorName.Width = 265;
            // 
            // searchBar1
            // 
            this.searchBar1.BoundControl = this.welvavelControl;
            this.searchBar1.ClearSelectionOnSearch = true;
            this.searchBar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.searchBar1.Location = new System.Drawing.Point(5, 5);
            this.searchBar1.Name = "searchBar1";
            this.searchBar1.Size = new System.Drawing.Size(329, 20);
            this.searchBar1.TabIndex = 1;
            // 
            // buttonOK
            // 
            this.buttonOK.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonOK.Location = new System.Drawing.Point(177, 2);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 22);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonCancel.Location = new System.Drawing.Point(252, 2);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 22);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.buttonOK);
            this.panel1.Controls.Add(this.buttonCancel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(5, 419);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(2);
            this.panel1.Size = new System.Drawing.Size(329, 26);
            this.panel1.TabIndex = 4;
            // 
            // SelectPayorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(339, 450);
            this.ControlBox = false;
            this.Controls.Add(this.welvavelControl);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.searchBar1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "SelectPayorForm";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select Payor";
            ((System.ComponentModel.ISupportInitialize)(this.welvavelControl)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private WelvavelControl welvavelControl;
        private OLVColumn olvColumnPayorId;
        private OLVColumn olvColumnPayorName;
        private SearchBar searchBar1;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Panel panel1;
    }
}
