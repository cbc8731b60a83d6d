namespace BlastASAP.Core.Dialogs {
    using System;
    using System.Windows.Forms;

    partial class BlastAsapMainView : Form {

        private System.ComponentModel.IContainer components = null;
        private ToolStrip toolStrip1;
        private Rallato.Controls.Welvavel.WelvavelControl BlastAsapListWelvavelCtrl;
        private Rallato.Controls.Welvavel.OLVColumn ApptDateCol;
        private Rallato.Controls.Welvavel.OLVColumn PatientNameCol;
        private Rallato.Controls.Welvavel.OLVColumn ProviderCol;
        private Rallato.Controls.Welvavel.OLVColumn ReasonCol;
        private Rallato.Controls.Welvavel.OLVColumn ApptLengthCol;
        private Rallato.Controls.Welvavel.OLVColumn MobilePhoneCol;
        private Rallato.Controls.Welvavel.OLVColumn CCDueDateCol;
        private Rallato.Controls.Welvavel.OLVColumn AppointmentNote;
        private Rallato.Controls.Welvavel.OLVColumn FillListTypeCol;
        private Rallato.Controls.Welvavel.OLVColumn PreferredNameCol;
        private Rallato.Controls.Welvavel.SearchBar searchBar1;
        private Panel panel1;
        private Button textSetupButton;
        private Button sendButton;
        private Button cancelButton;
        private StatusStrip statusStrip1;
        private ToolStripLabel StatusLbl;
        private ToolStripButton setupTBar;
        private ToolStripButton restoreDefaultTBar;
        private ToolStripButton selectAllTBar;
        private ErrorProvider errorProvider1;


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BlastAsapMainView));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.setupTBar = new System.Windows.Forms.ToolStripButton();
            this.restoreDefaultTBar = new System.Windows.Forms.ToolStripButton();
            this.selectAllTBar = new System.Windows.Forms.ToolStripButton();
            this.BlastAsapListWelvavelCtrl = new Rallato.Controls.Welvavel.WelvavelControl();
            this.FillListTypeCol = new Rallato.Controls.Welvavel.OLVColumn();
            this.ApptDateCol = new Rallato.Controls.Welvavel.OLVColumn();
            this.PatientNameCol = new Rallato.Controls.Welvavel.OLVColumn();
            this.PreferredNameCol = new Rallato.Controls.Welvavel.OLVColumn();
            this.ProviderCol = new Rallato.Controls.Welvavel.OLVColumn();
            this.ReasonCol = new Rallato.Controls.Welvavel.OLVColumn();
            this.ApptLengthCol = new Rallato.Controls.Welvavel.OLVColumn();
            this.MobilePhoneCol = new Rallato.Controls.Welvavel.OLVColumn();
            this.CCDueDateCol = new Rallato.Controls.Welvavel.OLVColumn();
            this.AppointmentNote = new Rallato.Controls.Welvavel.OLVColumn();
            this.searchBar1 = new Rallato.Controls.Welvavel.SearchBar();
            this.panel1 = new System.Windows.Forms.Panel();
            this.textSetupButton = new System.Windows.Forms.Button();
            this.sendButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.StatusLbl = new System.Windows.Forms.ToolStripLabel();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BlastAsapListWelvavelCtrl)).BeginInit();
            this.panel1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.setupTBar,
            this.restoreDefaultTBar,
            this.selectAllTBar});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1264, 31);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // setupTBar
            // 
            this.setupTBar.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.setupTBar.Image = ((System.Drawing.Image)(resources.GetObject("setupTBar.Image")));
            this.setupTBar.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.setupTBar.Name = "setupTBar";
            this.setupTBar.Size = new System.Drawing.Size(28, 28);
            this.setupTBar.Text = "Fill Appointment List Setup";
            this.setupTBar.Click += new System.EventHandler(this.HandleToolbarItem_Click);
            // 
            // restoreDefaultTBar
            // 
            this.restoreDefaultTBar.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.restoreDefaultTBar.Image = ((System.Drawing.Image)(resources.GetObject("restoreDefaultTBar.Image")));
            this.restoreDefaultTBar.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.restoreDefaultTBar.Name = "restoreDefaultTBar";
            this.restoreDefaultTBar.Size = new System.Drawing.Size(28, 28);
            this.restoreDefaultTBar.Text = "Restore default Sort";
            this.restoreDefaultTBar.ToolTipText = "Restore Default Sort";
            this.restoreDefaultTBar.Click += new System.EventHandler(this.HandleToolbarItem_Click);
            // 
            // selectAllTBar
            // 
            this.selectAllTBar.CheckOnClick = true;
            this.selectAllTBar.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.selectAllTBar.Image = global::BlastASAP.Core.Properties.Resources.RALLATO_all_selected_Dis_32;
            this.selectAllTBar.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.selectAllTBar.Name = "selectAllTBar";
            this.selectAllTBar.Size = new System.Drawing.Size(28, 28);
            this.selectAllTBar.Text = "Select All";
            this.selectAllTBar.CheckedChanged += new System.EventHandler(this.selectAllTBar_CheckedChanged);
            this.selectAllTBar.Click += new System.EventHandler(this.HandleToolbarItem_Click);
            // 
            // BlastAsapListWelvavelCtrl
            // 
            this.BlastAsapListWelvavelCtrl.AllColumns.Add(this.FillListTypeCol);
            this.BlastAsapListWelvavelCtrl.AllColumns.Add(this.ApptDateCol);
            this.BlastAsapListWelvavelCtrl.AllColumns.Add(this.PatientNameCol);
            this.BlastAsapListWelvavelCtrl.AllColumns.Add(this.PreferredNameCol);
            this.BlastAsapListWelvavelCtrl.AllColumns.Add(this.ProviderCol);
            this.BlastAsapListWelvavelCtrl.AllColumns.Add(this.ReasonCol);
            this.BlastAsapListWelvavelCtrl.AllColumns.Add(this.ApptLengthCol);
            this.BlastAsapListWelvavelCtrl.AllColumns.Add(this.MobilePhoneCol);
            this.BlastAsapListWelvavelCtrl.AllColumns.Add(this.CCDueDateCol);
            this.BlastAsapListWelvavelCtrl.AllColumns.Add(this.AppointmentNote);
            this.BlastAsapListWelvavelCtrl.AllowColumnReorder = true;
            this.BlastAsapListWelvavelCtrl.AlternateRowBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(248)))), ((int)(((byte)(249)))));
            this.BlastAsapListWelvavelCtrl.CellEditEnterChangesRows = true;
            this.BlastAsapListWelvavelCtrl.CheckBoxes = false;
            this.BlastAsapListWelvavelCtrl.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.FillListTypeCol,
            this.ApptDateCol,
            this.PatientNameCol,
            this.PreferredNameCol,
            this.ProviderCol,
            this.ReasonCol,
            this.ApptLengthCol,
            this.MobilePhoneCol,
            this.CCDueDateCol,
            this.AppointmentNote});
            this.BlastAsapListWelvavelCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BlastAsapListWelvavelCtrl.FullRowSelect = true;
            this.BlastAsapListWelvavelCtrl.GrandTotalTextDefault = null;
            this.BlastAsapListWelvavelCtrl.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
            this.BlastAsapListWelvavelCtrl.HeaderWordWrap = true;
            this.BlastAsapListWelvavelCtrl.HighlightBackgroundColor = System.Drawing.SystemColors.Highlight;
            this.BlastAsapListWelvavelCtrl.HighlightForegroundColor = System.Drawing.SystemColors.HighlightText;
            this.BlastAsapListWelvavelCtrl.LastColumnFillsFreeSpace = true;
            this.BlastAsapListWelvavelCtrl.Location = new System.Drawing.Point(0, 0);
            this.BlastAsapListWelvavelCtrl.MultiRowSelect = true;
            this.BlastAsapListWelvavelCtrl.Name = "BlastAsapListWelvavelCtrl";
            this.BlastAsapListWelvavelCtrl.ShowGroups = false;
            this.BlastAsapListWelvavelCtrl.Size = new System.Drawing.Size(1264, 441);
            this.BlastAsapListWelvavelCtrl.SubTotalTextDefault = null;
            this.BlastAsapListWelvavelCtrl.TabIndex = 0;
            this.BlastAsapListWelvavelCtrl.TileSize = new System.Drawing.Size(0, 0);
            this.BlastAsapListWelvavelCtrl.UnfocusedHighlightBackgroundColor = System.Drawing.SystemColors.Highlight;
            this.BlastAsapListWelvavelCtrl.UnfocusedHighlightForegroundColor = System.Drawing.SystemColors.HighlightText;
            this.BlastAsapListWelvavelCtrl.UseAlternatingBackColors = true;
            this.BlastAsapListWelvavelCtrl.View = System.Windows.Forms.View.Details;
            this.BlastAsapListWelvavelCtrl.SelectedIndexChanged += new System.EventHandler(this.BlastAsapListWelvavelCtrl_SelectedIndexChanged);
            this.BlastAsapListWelvavelCtrl.Load += new System.EventHandler(this.BlastAsapListWelvavelCtrl_Load);
            // 
            // FillListTypeCol
            // 
            this.FillListTypeCol.AspectName = "GetFillListType";
            this.FillListTypeCol.MinimumWidth = 3;
            this.FillListTypeCol.Text = "Type";
            this.FillListTypeCol.Width = 70;
            // 
            // ApptDateCol
            // 
            this.ApptDateCol.AspectName = "GetApptDate";
            this.ApptDateCol.MinimumWidth = 3;
            this.ApptDateCol.Text = "Date";
            this.ApptDateCol.Width = 140;
            // 
            // PatientNameCol
            // 
            this.PatientNameCol.AspectName = "GetPatName";
            this.PatientNameCol.MinimumWidth = 3;
            this.PatientNameCol.Text = "Patient Name";
            this.PatientNameCol.UseInitialLetterForGroup = true;
            this.PatientNameCol.Width = 140;
            // 
            // PreferredNameCol
            // 
            this.PreferredNameCol.AspectName = "GetPatPreferredName";
            this.PreferredNameCol.MinimumWidth = 3;
            this.PreferredNameCol.Text = "Preferred Name";
            this.PreferredNameCol.UseInitialLetterForGroup = true;
            this.PreferredNameCol.Width = 120;
            // 
            // ProviderCol
            // 
            this.ProviderCol.AspectName = "GetFullProvider";
            this.ProviderCol.MinimumWidth = 3;
            this.ProviderCol.Text = "Provider";
            this.ProviderCol.Width = 80;
            // 
            // ReasonCol
            // 
            this.ReasonCol.AspectName = "GetApptDescription";
            this.ReasonCol.MinimumWidth = 3;
            this.ReasonCol.Text = "Reason";
            this.ReasonCol.Width = 175;
            // 
            // ApptLengthCol
            // 
            this.ApptLengthCol.AspectName = "GetApptLength";
            this.ApptLengthCol.MinimumWidth = 3;
            this.ApptLengthCol.Text = "Appt Length";
            // 
            // MobilePhoneCol
            // 
            this.MobilePhoneCol.AspectName = "GetMobilePhone";
            this.MobilePhoneCol.MinimumWidth = 3;
            this.MobilePhoneCol.Text = "Mobile Phone";
            this.MobilePhoneCol.Width = 90;
            // 
            // CCDueDateCol
            // 
            this.CCDueDateCol.AspectName = "GetCcDueDate";
            this.CCDueDateCol.MinimumWidth = 3;
            this.CCDueDateCol.Text = "CC Due Date";
            this.CCDueDateCol.Width = 80;
            // 
            // AppointmentNote
            // 
            this.AppointmentNote.AspectName = "GetAppointmentNote";
            this.AppointmentNote.MinimumWidth = 3;
            this.AppointmentNote.Text = "Appointment Note";
            this.AppointmentNote.Width = 200;
            // 
            // searchBar1
            // 
            this.searchBar1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.searchBar1.BoundControl = this.BlastAsapListWelvavelCtrl;
            this.searchBar1.ClearSelectionOnSearch = true;
            this.searchBar1.Location = new System.Drawing.Point(1114, 5);
            this.searchBar1.Name = "searchBar1";
            this.searchBar1.Size = new System.Drawing.Size(140, 20);
            this.searchBar1.TabIndex = 2;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.BlastAsapListWelvavelCtrl);
            this.panel1.Location = new System.Drawing.Point(0, 31);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1264, 441);
            this.panel1.TabIndex = 8;
            // 
            // textSetupButton
            // 
            this.textSetupButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.textSetupButton.Location = new System.Drawing.Point(12, 491);
            this.textSetupButton.Name = "textSetupButton";
            this.textSetupButton.Size = new System.Drawing.Size(75, 23);
            this.textSetupButton.TabIndex = 3;
            this.textSetupButton.Text = "&Text Setup";
            this.textSetupButton.UseVisualStyleBackColor = true;
            this.textSetupButton.Click += new System.EventHandler(this.textSetupButton_Click);
            // 
            // sendButton
            // 
            this.sendButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.sendButton.Location = new System.Drawing.Point(111, 491);
            this.sendButton.Name = "sendButton";
            this.sendButton.Size = new System.Drawing.Size(75, 23);
            this.sendButton.TabIndex = 4;
            this.sendButton.Text = "&Send";
            this.sendButton.UseVisualStyleBackColor = true;
            this.sendButton.Click += new System.EventHandler(this.sendButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.Location = new System.Drawing.Point(1177, 491);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 5;
            this.cancelButton.Text = "&Close";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StatusLbl});
            this.statusStrip1.Location = new System.Drawing.Point(0, 526);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1264, 22);
            this.statusStrip1.TabIndex = 6;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // StatusLbl
            // 
            this.StatusLbl.Name = "StatusLbl";
            this.StatusLbl.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.StatusLbl.Size = new System.Drawing.Size(0, 20);
            this.StatusLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // BlastAsapMainView
            // 
            this.AcceptButton = this.cancelButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1264, 548);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.sendButton);
            this.Controls.Add(this.textSetupButton);
            this.Controls.Add(this.searchBar1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.toolStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(960, 300);
            this.Name = "BlastAsapMainView";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Fill Appointment List";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BlastAsapMainView_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.BlastAsapMainView_FormClosed);
            this.Load += new System.EventHandler(this.BlastAsapMainView_Load);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BlastAsapListWelvavelCtrl)).EndInit();
            this.panel1.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
