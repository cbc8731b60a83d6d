namespace Pelnero.DorroRix.Gui.WinForms
{
    partial class ReceiptDetailView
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReceiptDetailView));
            this.tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
            this.adjustmentTypeGroupBox = new System.Windows.Forms.GroupBox();
            this.adjustmentTypeLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.adjustmentTypeSelectionWelvavelControl = new Rallato.Controls.Welvavel.WelvavelControl();
            this.adjustmentId = new Rallato.Controls.Welvavel.OLVColumn();
            this.adjustmentTypeCol = new Rallato.Controls.Welvavel.OLVColumn();
            this.adjustmentDescriptionCol = new Rallato.Controls.Welvavel.OLVColumn();
            this.searchBar = new Rallato.Controls.Welvavel.SearchBar();
            this.panelTextAtTop = new System.Windows.Forms.Panel();
            this.bodyText = new System.Windows.Forms.Label();
            this.splitDetailsGroupBox = new System.Windows.Forms.GroupBox();
            this.splitDetailsLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.splitControl = new Rallato.Controls.Welvavel.WelvavelControl();
            this.olvPatientColumn = new Rallato.Controls.Welvavel.OLVColumn();
            this.olvProviderColumn = new Rallato.Controls.Welvavel.OLVColumn();
            this.olvAmountColumn = new Rallato.Controls.Welvavel.OLVColumn();
            this.olvRefundAmountColumn = new Rallato.Controls.Welvavel.OLVColumn();
            this.amountPanel = new System.Windows.Forms.Panel();
            this.amountControl = new Rallato.Controls.Core.Text.MoneyControl();
            this.amountLabel = new System.Windows.Forms.Label();
            this.buttonsPanel = new System.Windows.Forms.Panel();
            this.processButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.tableLayoutPanelMain.SuspendLayout();
            this.adjustmentTypeGroupBox.SuspendLayout();
            this.adjustmentTypeLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.adjustmentTypeSelectionWelvavelControl)).BeginInit();
            this.panelTextAtTop.SuspendLayout();
            this.splitDetailsGroupBox.SuspendLayout();
            this.splitDetailsLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitControl)).BeginInit();
            this.amountPanel.SuspendLayout();
            this.buttonsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanelMain
            // 
            this.tableLayoutPanelMain.AutoSize = true;
            this.tableLayoutPanelMain.ColumnCount = 1;
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelMain.Controls.Add(this.adjustmentTypeGroupBox, 0, 2);
            this.tableLayoutPanelMain.Controls.Add(this.panelTextAtTop, 0, 0);
            this.tableLayoutPanelMain.Controls.Add(this.splitDetailsGroupBox, 0, 1);
            this.tableLayoutPanelMain.Controls.Add(this.buttonsPanel, 0, 3);
            this.tableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelMain.Margin = new System.Windows.Forms.Padding(5);
            this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
            this.tableLayoutPanelMain.Padding = new System.Windows.Forms.Padding(8);
            this.tableLayoutPanelMain.RowCount = 4;
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 28F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 36F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 36F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanelMain.Size = new System.Drawing.Size(416, 620);
            this.tableLayoutPanelMain.TabIndex = 0;
            // 
            // adjustmentTypeGroupBox
            // 
            this.adjustmentTypeGroupBox.Controls.Add(this.adjustmentTypeLayoutPanel);
            this.adjustmentTypeGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.adjustmentTypeGroupBox.Location = new System.Drawing.Point(12, 372);
            this.adjustmentTypeGroupBox.Margin = new System.Windows.Forms.Padding(4);
            this.adjustmentTypeGroupBox.Name = "adjustmentTypeGroupBox";
            this.adjustmentTypeGroupBox.Padding = new System.Windows.Forms.Padding(4);
            this.adjustmentTypeGroupBox.Size = new System.Drawing.Size(392, 195);
            this.adjustmentTypeGroupBox.TabIndex = 3;
            this.adjustmentTypeGroupBox.TabStop = false;
            this.adjustmentTypeGroupBox.Text = "Adjusment Type";
            // 
            // adjustmentTypeLayoutPanel
            // 
            this.adjustmentTypeLayoutPanel.ColumnCount = 1;
            this.adjustmentTypeLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.adjustmentTypeLayoutPanel.Controls.Add(this.adjustmentTypeSelectionWelvavelControl, 0, 1);
            this.adjustmentTypeLayoutPanel.Controls.Add(this.searchBar, 0, 0);
            this.adjustmentTypeLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.adjustmentTypeLayoutPanel.Location = new System.Drawing.Point(4, 19);
            this.adjustmentTypeLayoutPanel.Margin = new System.Windows.Forms.Padding(4);
            this.adjustmentTypeLayoutPanel.Name = "adjustmentTypeLayoutPanel";
            this.adjustmentTypeLayoutPanel.RowCount = 2;
            this.adjustmentTypeLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.adjustmentTypeLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.adjustmentTypeLayoutPanel.Size = new System.Drawing.Size(384, 172);
            this.adjustmentTypeLayoutPanel.TabIndex = 3;
            // 
            // adjustmentTypeSelectionWelvavelControl
            // 
            this.adjustmentTypeSelectionWelvavelControl.AllColumns.Add(this.adjustmentId);
            this.adjustmentTypeSelectionWelvavelControl.AllColumns.Add(this.adjustmentTypeCol);
            this.adjustmentTypeSelectionWelvavelControl.AllColumns.Add(this.adjustmentDescriptionCol);
            this.adjustmentTypeSelectionWelvavelControl.CellEditEnterChangesRows = true;
            this.adjustmentTypeSelectionWelvavelControl.CheckBoxes = false;
            this.adjustmentTypeSelectionWelvavelControl.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.adjustmentId,
            this.adjustmentTypeCol,
            this.adjustmentDescriptionCol});
            this.adjustmentTypeSelectionWelvavelControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.adjustmentTypeSelectionWelvavelControl.FullRowSelect = true;
            this.adjustmentTypeSelectionWelvavelControl.GrandTotalTextDefault = null;
            this.adjustmentTypeSelectionWelvavelControl.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
            this.adjustmentTypeSelectionWelvavelControl.Location = new System.Drawing.Point(4, 36);
            this.adjustmentTypeSelectionWelvavelControl.LowLevelScroll = new System.Drawing.Point(0, 0);
            this.adjustmentTypeSelectionWelvavelControl.Margin = new System.Windows.Forms.Padding(4);
            this.adjustmentTypeSelectionWelvavelControl.MultiRowSelect = false;
            this.adjustmentTypeSelectionWelvavelControl.Name = "adjustmentTypeSelectionWelvavelControl";
            this.adjustmentTypeSelectionWelvavelControl.Padding = new System.Windows.Forms.Padding(4);
            this.adjustmentTypeSelectionWelvavelControl.ShowCommandMenuOnRightClick = true;
            this.adjustmentTypeSelectionWelvavelControl.ShowGroups = false;
            this.adjustmentTypeSelectionWelvavelControl.Size = new System.Drawing.Size(376, 132);
            this.adjustmentTypeSelectionWelvavelControl.SubTotalTextDefault = null;
            this.adjustmentTypeSelectionWelvavelControl.TabIndex = 3;
            this.adjustmentTypeSelectionWelvavelControl.TileSize = new System.Drawing.Size(0, 0);
            this.adjustmentTypeSelectionWelvavelControl.View = System.Windows.Forms.View.Details;
            // 
            // adjustmentId
            // 
            this.adjustmentId.AspectName = "Id";
            this.adjustmentId.HeaderTextAlign = new System.Nullable<System.Windows.Forms.HorizontalAlignment>(System.Windows.Forms.HorizontalAlignment.Center);
            this.adjustmentId.MinimumWidth = 3;
            this.adjustmentId.Text = "ID";
            this.adjustmentId.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.adjustmentId.Width = 32;
            // 
            // adjustmentTypeCol
            // 
            this.adjustmentTypeCol.AspectName = "IsChargeType";
            this.adjustmentTypeCol.AspectToStringFormat = "+";
            this.adjustmentTypeCol.AutoCompleteEditor = false;
            this.adjustmentTypeCol.AutoCompleteEditorMode = System.Windows.Forms.AutoCompleteMode.None;
            this.adjustmentTypeCol.Groupable = false;
            this.adjustmentTypeCol.Hideable = false;
            this.adjustmentTypeCol.IsEditable = false;
            this.adjustmentTypeCol.MaximumWidth = 48;
            this.adjustmentTypeCol.MinimumWidth = 32;
            this.adjustmentTypeCol.Text = "+/-";
            this.adjustmentTypeCol.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.adjustmentTypeCol.Width = 32;
            // 
            // adjustmentDescriptionCol
            // 
            this.adjustmentDescriptionCol.AspectName = "Description";
            this.adjustmentDescriptionCol.AutoCompleteEditor = false;
            this.adjustmentDescriptionCol.AutoCompleteEditorMode = System.Windows.Forms.AutoCompleteMode.None;
            this.adjustmentDescriptionCol.FillsFreeSpace = true;
            this.adjustmentDescriptionCol.Groupable = false;
            this.adjustmentDescriptionCol.Hideable = false;
            this.adjustmentDescriptionCol.IsEditable = false;
            this.adjustmentDescriptionCol.MinimumWidth = 3;
            this.adjustmentDescriptionCol.Text = "Description";
            this.adjustmentDescriptionCol.Width = 300;
            // 
            // searchBar
            // 
            this.searchBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.searchBar.BoundControl = this.adjustmentTypeSelectionWelvavelControl;
            this.searchBar.ClearSelectionOnSearch = true;
            this.searchBar.CueText = "Search";
            this.searchBar.Location = new System.Drawing.Point(243, 4);
            this.searchBar.Margin = new System.Windows.Forms.Padding(4);
            this.searchBar.Name = "searchBar";
            this.searchBar.Size = new System.Drawing.Size(137, 24);
            this.searchBar.TabIndex = 2;
            // 
            // panelTextAtTop
            // 
            this.panelTextAtTop.Controls.Add(this.bodyText);
            this.panelTextAtTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelTextAtTop.Location = new System.Drawing.Point(8, 8);
            this.panelTextAtTop.Margin = new System.Windows.Forms.Padding(0);
            this.panelTextAtTop.Name = "panelTextAtTop";
            this.panelTextAtTop.Size = new System.Drawing.Size(400, 157);
            this.panelTextAtTop.TabIndex = 6;
            // 
            // bodyText
            // 
            this.bodyText.BackColor = System.Drawing.SystemColors.Control;
            this.bodyText.CausesValidation = false;
            this.bodyText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bodyText.Location = new System.Drawing.Point(0, 0);
            this.bodyText.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.bodyText.Name = "bodyText";
            this.bodyText.Size = new System.Drawing.Size(400, 157);
            this.bodyText.TabIndex = 0;
            this.bodyText.Text = resources.GetString("bodyText.Text");
            // 
            // splitDetailsGroupBox
            // 
            this.splitDetailsGroupBox.Controls.Add(this.splitDetailsLayoutPanel);
            this.splitDetailsGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitDetailsGroupBox.Location = new System.Drawing.Point(12, 169);
            this.splitDetailsGroupBox.Margin = new System.Windows.Forms.Padding(4);
            this.splitDetailsGroupBox.Name = "splitDetailsGroupBox";
            this.splitDetailsGroupBox.Padding = new System.Windows.Forms.Padding(4);
            this.splitDetailsGroupBox.Size = new System.Drawing.Size(392, 195);
            this.splitDetailsGroupBox.TabIndex = 0;
            this.splitDetailsGroupBox.TabStop = false;
            this.splitDetailsGroupBox.Text = "Split Details";
            // 
            // splitDetailsLayoutPanel
            // 
            this.splitDetailsLayoutPanel.ColumnCount = 1;
            this.splitDetailsLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.splitDetailsLayoutPanel.Controls.Add(this.splitControl, 0, 0);
            this.splitDetailsLayoutPanel.Controls.Add(this.amountPanel, 0, 1);
            this.splitDetailsLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitDetailsLayoutPanel.Location = new System.Drawing.Point(4, 19);
            this.splitDetailsLayoutPanel.Margin = new System.Windows.Forms.Padding(4);
            this.splitDetailsLayoutPanel.Name = "splitDetailsLayoutPanel";
            this.splitDetailsLayoutPanel.RowCount = 2;
            this.splitDetailsLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.splitDetailsLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.splitDetailsLayoutPanel.Size = new System.Drawing.Size(384, 172);
            this.splitDetailsLayoutPanel.TabIndex = 4;
            // 
            // splitControl
            // 
            this.splitControl.AllColumns.Add(this.olvPatientColumn);
            this.splitControl.AllColumns.Add(this.olvProviderColumn);
            this.splitControl.AllColumns.Add(this.olvAmountColumn);
            this.splitControl.AllColumns.Add(this.olvRefundAmountColumn);
            this.splitControl.CellEditActivation = Rallato.Controls.Welvavel.ObjectListView.CellEditActivateMode.SingleClick;
            this.splitControl.CellEditEnterChangesRows = true;
            this.splitControl.CheckBoxes = false;
            this.splitControl.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvPatientColumn,
            this.olvProviderColumn,
            this.olvAmountColumn,
            this.olvRefundAmountColumn});
            this.splitControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitControl.FullRowSelect = true;
            this.splitControl.GrandTotalTextDefault = null;
            this.splitControl.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
            this.splitControl.Location = new System.Drawing.Point(5, 5);
            this.splitControl.LowLevelScroll = new System.Drawing.Point(0, 0);
            this.splitControl.Margin = new System.Windows.Forms.Padding(5);
            this.splitControl.MultiRowSelect = true;
            this.splitControl.Name = "splitControl";
            this.splitControl.ShowCommandMenuOnRightClick = true;
            this.splitControl.ShowGroups = true;
            this.splitControl.Size = new System.Drawing.Size(374, 130);
            this.splitControl.SubTotalTextDefault = null;
            this.splitControl.TabIndex = 0;
            this.splitControl.TileSize = new System.Drawing.Size(0, 0);
            this.splitControl.View = System.Windows.Forms.View.Details;
            // 
            // olvPatientColumn
            // 
            this.olvPatientColumn.AspectName = "PatientName";
            this.olvPatientColumn.IsEditable = false;
            this.olvPatientColumn.MinimumWidth = 3;
            this.olvPatientColumn.Text = "Patient";
            this.olvPatientColumn.Width = 170;
            // 
            // olvProviderColumn
            // 
            this.olvProviderColumn.AspectName = "ProviderId";
            this.olvProviderColumn.IsEditable = false;
            this.olvProviderColumn.MinimumWidth = 3;
            this.olvProviderColumn.Text = "Provider";
            this.olvProviderColumn.Width = 70;
            // 
            // olvAmountColumn
            // 
            this.olvAmountColumn.AspectName = "Amount";
            this.olvAmountColumn.AspectToStringFormat = "{0:0.00}";
            this.olvAmountColumn.IsEditable = false;
            this.olvAmountColumn.MinimumWidth = 3;
            this.olvAmountColumn.Text = "Amount";
            this.olvAmountColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.olvAmountColumn.Width = 70;
            // 
            // olvRefundAmountColumn
            // 
            this.olvRefundAmountColumn.AspectName = "RefundAmount";
            this.olvRefundAmountColumn.AspectToStringFormat = "{0:0.00}";
            this.olvRefundAmountColumn.Groupable = false;
            this.olvRefundAmountColumn.MinimumWidth = 3;
            this.olvRefundAmountColumn.Sortable = false;
            this.olvRefundAmountColumn.Text = "Refund Amount";
            this.olvRefundAmountColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.olvRefundAmountColumn.Width = 110;
            this.olvRefundAmountColumn.ValueChanged += new System.EventHandler<Rallato.Controls.Welvavel.ValueChangedEventArgs>(this.OnAmountValueEdited);
            // 
            // amountPanel
            // 
            this.amountPanel.Controls.Add(this.amountControl);
            this.amountPanel.Controls.Add(this.amountLabel);
            this.amountPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.amountPanel.Location = new System.Drawing.Point(4, 144);
            this.amountPanel.Margin = new System.Windows.Forms.Padding(4);
            this.amountPanel.Name = "amountPanel";
            this.amountPanel.Size = new System.Drawing.Size(376, 24);
            this.amountPanel.TabIndex = 4;
            // 
            // amountControl
            // 
            this.amountControl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.amountControl.Location = new System.Drawing.Point(251, 4);
            this.amountControl.LowerRange = new decimal(new int[] {
            -1,
            -1,
            -1,
            -2147483648});
            this.amountControl.Margin = new System.Windows.Forms.Padding(4);
            this.amountControl.Name = "amountControl";
            this.amountControl.ReadOnly = true;
            this.amountControl.Size = new System.Drawing.Size(94, 20);
            this.amountControl.TabIndex = 1;
            this.amountControl.UpperRange = new decimal(new int[] {
            -1,
            -1,
            -1,
            0});
            this.amountControl.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // amountLabel
            // 
            this.amountLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.amountLabel.AutoSize = true;
            this.amountLabel.Location = new System.Drawing.Point(167, 6);
            this.amountLabel.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.amountLabel.Name = "amountLabel";
            this.amountLabel.Size = new System.Drawing.Size(56, 16);
            this.amountLabel.TabIndex = 0;
            this.amountLabel.Text = "Amount:";
            // 
            // buttonsPanel
            // 
            this.buttonsPanel.Controls.Add(this.processButton);
            this.buttonsPanel.Controls.Add(this.cancelButton);
            this.buttonsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonsPanel.Location = new System.Drawing.Point(12, 575);
            this.buttonsPanel.Margin = new System.Windows.Forms.Padding(4);
            this.buttonsPanel.Name = "buttonsPanel";
            this.buttonsPanel.Size = new System.Drawing.Size(392, 33);
            this.buttonsPanel.TabIndex = 7;
            // 
            // processButton
            // 
            this.processButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.processButton.Location = new System.Drawing.Point(188, 0);
            this.processButton.Margin = new System.Windows.Forms.Padding(4);
            this.processButton.Name = "processButton";
            this.processButton.Size = new System.Drawing.Size(96, 29);
            this.processButton.TabIndex = 4;
            this.processButton.Text = "Process";
            this.processButton.UseVisualStyleBackColor = true;
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(292, 0);
            this.cancelButton.Margin = new System.Windows.Forms.Padding(4);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(96, 29);
            this.cancelButton.TabIndex = 5;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // ReceiptDetailView
            // 
            this.AcceptButton = this.processButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoSize = true;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(425, 630);
            this.ControlBox = false;
            this.Controls.Add(this.tableLayoutPanelMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(5);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReceiptDetailView";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Void Credit Card Payment";
            this.Load += new System.EventHandler(this.ReceiptDetailView_Load);
            this.tableLayoutPanelMain.ResumeLayout(false);
            this.adjustmentTypeGroupBox.ResumeLayout(false);
            this.adjustmentTypeLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.adjustmentTypeSelectionWelvavelControl)).EndInit();
            this.panelTextAtTop.ResumeLayout(false);
            this.splitDetailsGroupBox.ResumeLayout(false);
            this.splitDetailsLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitControl)).EndInit();
            this.amountPanel.ResumeLayout(false);
            this.amountPanel.PerformLayout();
            this.buttonsPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMain;
        private Rallato.Controls.Welvavel.WelvavelControl adjustmentTypeSelectionWelvavelControl;
        private Rallato.Controls.Welvavel.OLVColumn adjustmentTypeCol;
        private Rallato.Controls.Welvavel.OLVColumn adjustmentDescriptionCol;
        private Rallato.Controls.Welvavel.OLVColumn adjustmentId;
        private Rallato.Controls.Welvavel.SearchBar searchBar;
        private System.Windows.Forms.Panel panelTextAtTop;
        private System.Windows.Forms.Label bodyText;
        private System.Windows.Forms.Label amountLabel;
        private Rallato.Controls.Core.Text.MoneyControl amountControl;
        private System.Windows.Forms.GroupBox splitDetailsGroupBox;
        private Rallato.Controls.Welvavel.WelvavelControl splitControl;
        private System.Windows.Forms.GroupBox adjustmentTypeGroupBox;
        private System.Windows.Forms.TableLayoutPanel adjustmentTypeLayoutPanel;
        private System.Windows.Forms.Panel buttonsPanel;
        private System.Windows.Forms.Button processButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.TableLayoutPanel splitDetailsLayoutPanel;
        private System.Windows.Forms.Panel amountPanel;
        private Rallato.Controls.Welvavel.OLVColumn olvPatientColumn;
        private Rallato.Controls.Welvavel.OLVColumn olvProviderColumn;
        private Rallato.Controls.Welvavel.OLVColumn olvAmountColumn;
        private Rallato.Controls.Welvavel.OLVColumn olvRefundAmountColumn;
    }
}
