namespace InsuranceCoverage.Views
{
    partial class CoverageTableControl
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CoverageTableControl));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.welvavelControl = new Rallato.Controls.Welvavel.WelvavelControl();
            this.BegProcCol = new Rallato.Controls.Welvavel.OLVColumn();
            this.EndProcCol = new Rallato.Controls.Welvavel.OLVColumn();
            this.CategoryCol = new Rallato.Controls.Welvavel.OLVColumn();
            this.CoveragePercentCol = new Rallato.Controls.Welvavel.OLVColumn();
            this.DeductibleTypeCol = new Rallato.Controls.Welvavel.OLVColumn();
            this.CoPayCol = new Rallato.Controls.Welvavel.OLVColumn();
            this.PreAuthCol = new Rallato.Controls.Welvavel.OLVColumn();
            this.SortCol = new Rallato.Controls.Welvavel.OLVColumn();
            this.panel2 = new System.Windows.Forms.Panel();
            this.AddButton = new Rallato.Controls.Core.Buttons.AddButton();
            this.EditButton = new Rallato.Controls.Core.Buttons.EditButton();
            this.Split3WayButton = new Rallato.Controls.Core.Buttons.SplitButton();
            this.CopyRecordButton = new Rallato.Controls.Core.Buttons.CopyButton();
            this.DeleteButton = new Rallato.Controls.Core.Buttons.DeleteButton();
            this.ClearButton = new Rallato.Controls.Core.Buttons.ClearButton();
            this.labelCoverageTable = new System.Windows.Forms.Label();
            this.labelSelectInsuranceToCopyFrom = new System.Windows.Forms.Label();
            this.ComboBoxCopaymentCalculationOption = new Rallato.Controls.BorderedComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.StandardCoverageTableCB = new Rallato.Controls.BorderedComboBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.buttonCopySelectCarrier = new Rallato.Controls.Core.Buttons.CheveronButton();
            this.CopyFromInNetworkBtn = new Rallato.Controls.Core.Buttons.CopyButton();
            this.CopayCalcLbl = new System.Windows.Forms.Label();
            this.CopyFromInNetworkLbl = new System.Windows.Forms.Label();
            this.LabelSelectStandardCoverageTable = new System.Windows.Forms.Label();
            this.rallatoErrorProvider1 = new Rallato.Controls.Core.Misc.RallatoErrorProvider(this.components);
            this.searchBar1 = new Rallato.Controls.Welvavel.SearchBar();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.welvavelControl)).BeginInit();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rallatoErrorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tableLayoutPanel1.Controls.Add(this.welvavelControl, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel2, 1, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(2, 25);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 332F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(624, 332);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // welvavelControl
            // 
            this.welvavelControl.AllColumns.Add(this.BegProcCol);
            this.welvavelControl.AllColumns.Add(this.EndProcCol);
            this.welvavelControl.AllColumns.Add(this.CategoryCol);
            this.welvavelControl.AllColumns.Add(this.CoveragePercentCol);
            this.welvavelControl.AllColumns.Add(this.DeductibleTypeCol);
            this.welvavelControl.AllColumns.Add(this.CoPayCol);
            this.welvavelControl.AllColumns.Add(this.PreAuthCol);
            this.welvavelControl.AllColumns.Add(this.SortCol);
            this.welvavelControl.CellEditActivation = Rallato.Controls.Welvavel.ObjectListView.CellEditActivateMode.DoubleClick;
            this.welvavelControl.CellEditEnterChangesRows = true;
            this.welvavelControl.CellEditMaxLength = 100;
            this.welvavelControl.CellEditTabChangesRows = true;
            this.welvavelControl.CheckBoxes = false;
            this.welvavelControl.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.BegProcCol,
            this.EndProcCol,
            this.CategoryCol,
            this.CoveragePercentCol,
            this.DeductibleTypeCol,
            this.CoPayCol,
            this.PreAuthCol});
            this.welvavelControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.welvavelControl.FullRowSelect = true;
            this.welvavelControl.GrandTotalTextDefault = null;
            this.welvavelControl.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
            this.welvavelControl.HeaderWordWrap = true;
            this.welvavelControl.LastColumnFillsFreeSpace = true;
            this.welvavelControl.LowLevelScroll = new System.Drawing.Point(0, 0);
            this.welvavelControl.Location = new System.Drawing.Point(0, 0);
            this.welvavelControl.Margin = new System.Windows.Forms.Padding(0);
            this.welvavelControl.MultiRowSelect = true;
            this.welvavelControl.Name = "welvavelControl";
            this.welvavelControl.RowHeight = 21;
            this.welvavelControl.SelectColumnsOnRightClick = false;
            this.welvavelControl.SelectColumnsOnRightClickBehaviour = Rallato.Controls.Welvavel.ObjectListView.ColumnSelectBehaviour.None;
            this.welvavelControl.ShowCommandMenuOnRightClick = true;
            this.welvavelControl.ShowFilterMenuOnRightClick = false;
            this.welvavelControl.ShowGroups = false;
            this.welvavelControl.Size = new System.Drawing.Size(592, 332);
            this.welvavelControl.SubTotalTextDefault = null;
            this.welvavelControl.TabIndex = 1;
            this.welvavelControl.TileSize = new System.Drawing.Size(0, 0);
            this.welvavelControl.UseCellFormatEvents = true;
            this.welvavelControl.View = System.Windows.Forms.View.Details;
            this.welvavelControl.CellEditFinishing += new Rallato.Controls.Welvavel.CellEditEventHandler(this.WelvavelControl_CellEditFinishing);
            this.welvavelControl.CellEditStarting += new Rallato.Controls.Welvavel.CellEditEventHandler(this.WelvavelControl_CellEditStarting);
            this.welvavelControl.SelectionChanged += new System.EventHandler(this.WelvavelControl_SelectionChanged);
            this.welvavelControl.FormatCell += new System.EventHandler<Rallato.Controls.Welvavel.FormatCellEventArgs>(this.welvavelControl_FormatCell);
            this.welvavelControl.CellToolTipShowing += new System.EventHandler<Rallato.Controls.Welvavel.ToolTipShowingEventArgs>(this.welvavelControl_CellToolTipShowing);
            // 
            // BegProcCol
            // 
            this.BegProcCol.AspectName = "BeginProc";
            this.BegProcCol.Groupable = false;
            this.BegProcCol.MaximumWidth = 120;
            this.BegProcCol.MinimumWidth = 75;
            this.BegProcCol.Text = "Beg Proc";
            this.BegProcCol.Width = 75;
            // 
            // EndProcCol
            // 
            this.EndProcCol.AspectName = "EndProc";
            this.EndProcCol.MaximumWidth = 120;
            this.EndProcCol.MinimumWidth = 75;
            this.EndProcCol.Text = "End Proc";
            this.EndProcCol.Width = 75;
            // 
            // CategoryCol
            // 
            this.CategoryCol.AspectName = "Category";
            this.CategoryCol.MinimumWidth = 60;
            this.CategoryCol.Text = "Category";
            this.CategoryCol.Width = 193;
            // 
            // CoveragePercentCol
            // 
            this.CoveragePercentCol.AspectName = "CoveragePercent";
            this.CoveragePercentCol.MaximumWidth = 90;
            this.CoveragePercentCol.MinimumWidth = 45;
            this.CoveragePercentCol.Text = "Cov%";
            this.CoveragePercentCol.Width = 45;
            // 
            // DeductibleTypeCol
            // 
            this.DeductibleTypeCol.AspectName = "DeductibleType";
            this.DeductibleTypeCol.ButtonSizing = Rallato.Controls.Welvavel.OLVColumn.ButtonSizingMode.CellBounds;
            this.DeductibleTypeCol.MaximumWidth = 160;
            this.DeductibleTypeCol.MinimumWidth = 80;
            this.DeductibleTypeCol.Text = "Deductible";
            this.DeductibleTypeCol.Width = 80;
            // 
            // CoPayCol
            // 
            this.CoPayCol.AspectName = "CoPay";
            this.CoPayCol.AspectToStringFormat = "{0:P0}";
            this.CoPayCol.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.CoPayCol.MaximumWidth = 90;
            this.CoPayCol.MinimumWidth = 60;
            this.CoPayCol.Text = "Co-Pay";
            this.CoPayCol.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // PreAuthCol
            // 
            this.PreAuthCol.AspectName = "PreAuthRequired";
            this.PreAuthCol.CellVerticalAlignment = new System.Nullable<System.Drawing.StringAlignment>(System.Drawing.StringAlignment.Center);
            this.PreAuthCol.CheckBoxes = true;
            this.PreAuthCol.FillsFreeSpace = true;
            this.PreAuthCol.MinimumWidth = 60;
            this.PreAuthCol.Text = "Pre-Auth Required";
            this.PreAuthCol.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // SortCol
            // 
            this.SortCol.AspectName = "SortValue";
            this.SortCol.DisplayIndex = 7;
            this.SortCol.IsVisible = false;
            this.SortCol.MaximumWidth = 1;
            this.SortCol.MinimumWidth = 1;
            this.SortCol.Width = 1;
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.BackColor = System.Drawing.Color.White;
            this.panel2.Controls.Add(this.AddButton);
            this.panel2.Controls.Add(this.EditButton);
            this.panel2.Controls.Add(this.Split3WayButton);
            this.panel2.Controls.Add(this.CopyRecordButton);
            this.panel2.Controls.Add(this.DeleteButton);
            this.panel2.Controls.Add(this.ClearButton);
            this.panel2.Location = new System.Drawing.Point(597, 3);
            this.panel2.MaximumSize = new System.Drawing.Size(30, 277);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(24, 149);
            this.panel2.TabIndex = 2;
            // 
            // AddButton
            // 
            this.AddButton.Location = new System.Drawing.Point(0, 0);
            this.AddButton.Margin = new System.Windows.Forms.Padding(0);
            this.AddButton.Name = "AddButton";
            this.AddButton.Size = new System.Drawing.Size(24, 24);
            this.AddButton.TabIndex = 1;
            this.AddButton.Text = "&A";
            this.toolTip1.SetToolTip(this.AddButton, "Add (Alt +A)");
            this.AddButton.UseVisualStyleBackColor = true;
            this.AddButton.Click += new System.EventHandler(this.AddButton_Click);
            // 
            // EditButton
            // 
            this.EditButton.Enabled = false;
            this.EditButton.Location = new System.Drawing.Point(0, 24);
            this.EditButton.Margin = new System.Windows.Forms.Padding(0);
            this.EditButton.Name = "EditButton";
            this.EditButton.Size = new System.Drawing.Size(24, 24);
            this.EditButton.TabIndex = 2;
            this.EditButton.Text = "&E";
            this.toolTip1.SetToolTip(this.EditButton, "Edit (Alt +E)");
            this.EditButton.UseVisualStyleBackColor = true;
            this.EditButton.Click += new System.EventHandler(this.EditButton_Click);
            // 
            // Split3WayButton
            // 
            this.Split3WayButton.Enabled = false;
            this.Split3WayButton.Location = new System.Drawing.Point(0, 48);
            this.Split3WayButton.Margin = new System.Windows.Forms.Padding(0);
            this.Split3WayButton.Name = "Split3WayButton";
            this.Split3WayButton.Size = new System.Drawing.Size(24, 24);
            this.Split3WayButton.TabIndex = 3;
            this.Split3WayButton.Text = "&S";
            this.toolTip1.SetToolTip(this.Split3WayButton, "Split (Alt +S)");
            this.Split3WayButton.UseVisualStyleBackColor = true;
            this.Split3WayButton.Click += new System.EventHandler(this.Split3WayButton_Click);
            // 
            // CopyRecordButton
            // 
            this.CopyRecordButton.Enabled = false;
            this.CopyRecordButton.Location = new System.Drawing.Point(0, 72);
            this.CopyRecordButton.Margin = new System.Windows.Forms.Padding(0);
            this.CopyRecordButton.Name = "CopyRecordButton";
            this.CopyRecordButton.Size = new System.Drawing.Size(24, 24);
            this.CopyRecordButton.TabIndex = 4;
            this.CopyRecordButton.Text = "&y";
            this.toolTip1.SetToolTip(this.CopyRecordButton, "Copy (Alt +Y)");
            this.CopyRecordButton.UseVisualStyleBackColor = true;
            this.CopyRecordButton.Click += new System.EventHandler(this.CopyRecordButton_Click);
            // 
            // DeleteButton
            // 
            this.DeleteButton.Enabled = false;
            this.DeleteButton.Location = new System.Drawing.Point(0, 96);
            this.DeleteButton.Margin = new System.Windows.Forms.Padding(0);
            this.DeleteButton.Name = "DeleteButton";
            this.DeleteButton.Size = new System.Drawing.Size(24, 24);
            this.DeleteButton.TabIndex = 5;
            this.DeleteButton.Text = "&D";
            this.toolTip1.SetToolTip(this.DeleteButton, "Delete (Alt +D)");
            this.DeleteButton.UseVisualStyleBackColor = true;
            this.DeleteButton.Click += new System.EventHandler(this.DeleteButton_Click);
            // 
            // ClearButton
            // 
            this.ClearButton.Location = new System.Drawing.Point(0, 124);
            this.ClearButton.Margin = new System.Windows.Forms.Padding(0);
            this.ClearButton.Name = "ClearButton";
            this.ClearButton.Size = new System.Drawing.Size(24, 24);
            this.ClearButton.TabIndex = 6;
            this.ClearButton.Text = "&X";
            this.toolTip1.SetToolTip(this.ClearButton, "Clear (Alt+X)");
            this.ClearButton.UseVisualStyleBackColor = true;
            this.ClearButton.Click += new System.EventHandler(this.ClearButton_Click);
            // 
            // labelCoverageTable
            // 
            this.labelCoverageTable.AutoSize = true;
            this.labelCoverageTable.Location = new System.Drawing.Point(3, 6);
            this.labelCoverageTable.Name = "labelCoverageTable";
            this.labelCoverageTable.Size = new System.Drawing.Size(83, 13);
            this.labelCoverageTable.TabIndex = 1;
            this.labelCoverageTable.Text = "Coverage &Table";
            // 
            // labelSelectInsuranceToCopyFrom
            // 
            this.labelSelectInsuranceToCopyFrom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelSelectInsuranceToCopyFrom.AutoSize = true;
            this.labelSelectInsuranceToCopyFrom.Location = new System.Drawing.Point(637, 33);
            this.labelSelectInsuranceToCopyFrom.Name = "labelSelectInsuranceToCopyFrom";
            this.labelSelectInsuranceToCopyFrom.Size = new System.Drawing.Size(179, 13);
            this.labelSelectInsuranceToCopyFrom.TabIndex = 3;
            this.labelSelectInsuranceToCopyFrom.Text = "Select Insurance Plan to Copy From:";
            // 
            // ComboBoxCopaymentCalculationOption
            // 
            this.ComboBoxCopaymentCalculationOption.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ComboBoxCopaymentCalculationOption.BackColor = System.Drawing.Color.White;
            this.ComboBoxCopaymentCalculationOption.BorderColor = System.Drawing.Color.DarkGray;
            this.ComboBoxCopaymentCalculationOption.BorderWidth = 1F;
            this.ComboBoxCopaymentCalculationOption.DrawBorderAroundSelectionArrow = false;
            this.ComboBoxCopaymentCalculationOption.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxCopaymentCalculationOption.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ComboBoxCopaymentCalculationOption.FormattingEnabled = true;
            this.ComboBoxCopaymentCalculationOption.Items.AddRange(new object[] {
            "None",
            "Fee x Coverage %",
            "(Fee - Co-Pay) x Coverage %",
            "(Fee x Coverage %) - Co-Pay"});
            this.ComboBoxCopaymentCalculationOption.Location = new System.Drawing.Point(640, 137);
            this.ComboBoxCopaymentCalculationOption.Name = "ComboBoxCopaymentCalculationOption";
            this.ComboBoxCopaymentCalculationOption.Size = new System.Drawing.Size(171, 21);
            this.ComboBoxCopaymentCalculationOption.TabIndex = 10;
            this.ComboBoxCopaymentCalculationOption.SelectedIndexChanged += new System.EventHandler(this.ComboBoxCoPaymentCalculationOption_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(637, 55);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(174, 13);
            this.label2.TabIndex = 7;
            this.label2.Text = "Se&lect a Standard Coverage Table:";
            // 
            // StandardCoverageTableCB
            // 
            this.StandardCoverageTableCB.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.StandardCoverageTableCB.BackColor = System.Drawing.Color.White;
            this.StandardCoverageTableCB.BorderColor = System.Drawing.Color.DarkGray;
            this.StandardCoverageTableCB.BorderWidth = 1F;
            this.StandardCoverageTableCB.DrawBorderAroundSelectionArrow = false;
            this.StandardCoverageTableCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.StandardCoverageTableCB.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.StandardCoverageTableCB.FormattingEnabled = true;
            this.StandardCoverageTableCB.Location = new System.Drawing.Point(640, 75);
            this.StandardCoverageTableCB.Name = "StandardCoverageTableCB";
            this.StandardCoverageTableCB.Size = new System.Drawing.Size(171, 21);
            this.StandardCoverageTableCB.TabIndex = 8;
            this.StandardCoverageTableCB.SelectedIndexChanged += new System.EventHandler(this.StandardCoverageTableCB_SelectedIndexChanged);
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 5000;
            this.toolTip1.BackColor = System.Drawing.Color.White;
            this.toolTip1.InitialDelay = 500;
            this.toolTip1.ReshowDelay = 50;
            // 
            // buttonCopySelectCarrier
            // 
            this.buttonCopySelectCarrier.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCopySelectCarrier.Location = new System.Drawing.Point(824, 27);
            this.buttonCopySelectCarrier.Margin = new System.Windows.Forms.Padding(0);
            this.buttonCopySelectCarrier.Name = "buttonCopySelectCarrier";
            this.buttonCopySelectCarrier.Size = new System.Drawing.Size(24, 24);
            this.buttonCopySelectCarrier.TabIndex = 4;
            this.buttonCopySelectCarrier.Text = "&f";
            this.toolTip1.SetToolTip(this.buttonCopySelectCarrier, "Alt+F");
            this.buttonCopySelectCarrier.UseVisualStyleBackColor = true;
            this.buttonCopySelectCarrier.Click += new System.EventHandler(this.buttonCopySelectCarrier_Click);
            // 
            // CopyFromInNetworkBtn
            // 
            this.CopyFromInNetworkBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.CopyFromInNetworkBtn.Enabled = false;
            this.CopyFromInNetworkBtn.Location = new System.Drawing.Point(836, 27);
            this.CopyFromInNetworkBtn.Margin = new System.Windows.Forms.Padding(0);
            this.CopyFromInNetworkBtn.Name = "CopyFromInNetworkBtn";
            this.CopyFromInNetworkBtn.Size = new System.Drawing.Size(24, 24);
            this.CopyFromInNetworkBtn.TabIndex = 6;
            this.CopyFromInNetworkBtn.Text = "&f";
            this.toolTip1.SetToolTip(this.CopyFromInNetworkBtn, " (Alt+F)");
            this.CopyFromInNetworkBtn.UseVisualStyleBackColor = true;
            this.CopyFromInNetworkBtn.Visible = false;
            this.CopyFromInNetworkBtn.Click += new System.EventHandler(this.CopyFromInNetworkBtn_Click);
            // 
            // CopayCalcLbl
            // 
            this.CopayCalcLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.CopayCalcLbl.AutoSize = true;
            this.CopayCalcLbl.Location = new System.Drawing.Point(637, 118);
            this.CopayCalcLbl.Name = "CopayCalcLbl";
            this.CopayCalcLbl.Size = new System.Drawing.Size(198, 13);
            this.CopayCalcLbl.TabIndex = 9;
            this.CopayCalcLbl.Text = "C&o-Payment Calculations for Ins. Portion:";
            // 
            // CopyFromInNetworkLbl
            // 
            this.CopyFromInNetworkLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.CopyFromInNetworkLbl.AutoSize = true;
            this.CopyFromInNetworkLbl.Location = new System.Drawing.Point(637, 33);
            this.CopyFromInNetworkLbl.Name = "CopyFromInNetworkLbl";
            this.CopyFromInNetworkLbl.Size = new System.Drawing.Size(194, 13);
            this.CopyFromInNetworkLbl.TabIndex = 5;
            this.CopyFromInNetworkLbl.Text = "Copy From In-Network Coverage Table:";
            this.CopyFromInNetworkLbl.Visible = false;
            // 
            // LabelSelectStandardCoverageTable
            // 
            this.LabelSelectStandardCoverageTable.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.LabelSelectStandardCoverageTable.AutoSize = true;
            this.LabelSelectStandardCoverageTable.Location = new System.Drawing.Point(637, 55);
            this.LabelSelectStandardCoverageTable.Name = "LabelSelectStandardCoverageTable";
            this.LabelSelectStandardCoverageTable.Size = new System.Drawing.Size(174, 13);
            this.LabelSelectStandardCoverageTable.TabIndex = 7;
            this.LabelSelectStandardCoverageTable.Text = "Se&lect a Standard Coverage Table:";
            // 
            // rallatoErrorProvider1
            // 
            this.rallatoErrorProvider1.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.rallatoErrorProvider1.ContainerControl = this;
            this.rallatoErrorProvider1.Icon = ((System.Drawing.Icon)(resources.GetObject("rallatoErrorProvider1.Icon")));
            // 
            // searchBar1
            // 
            this.searchBar1.BoundControl = this.welvavelControl;
            this.searchBar1.ClearSelectionOnSearch = true;
            this.searchBar1.CueText = "Search";
            this.searchBar1.Location = new System.Drawing.Point(416, 3);
            this.searchBar1.Name = "searchBar1";
            this.searchBar1.Size = new System.Drawing.Size(173, 22);
            this.searchBar1.TabIndex = 2;
            // 
            // CoverageTableControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.searchBar1);
            this.Controls.Add(this.labelSelectInsuranceToCopyFrom);
            this.Controls.Add(this.buttonCopySelectCarrier);
            this.Controls.Add(this.CopyFromInNetworkLbl);
            this.Controls.Add(this.CopyFromInNetworkBtn);
            this.Controls.Add(this.LabelSelectStandardCoverageTable);
            this.Controls.Add(this.StandardCoverageTableCB);
            this.Controls.Add(this.CopayCalcLbl);
            this.Controls.Add(this.ComboBoxCopaymentCalculationOption);
            this.Controls.Add(this.labelCoverageTable);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "CoverageTableControl";
            this.Size = new System.Drawing.Size(888, 368);
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.welvavelControl)).EndInit();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rallatoErrorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private Rallato.Controls.Welvavel.WelvavelControl welvavelControl;
        private System.Windows.Forms.Panel panel2;
        private Rallato.Controls.Core.Buttons.AddButton AddButton;
        private Rallato.Controls.Core.Buttons.EditButton EditButton;
        private Rallato.Controls.Core.Buttons.SplitButton Split3WayButton;
        private Rallato.Controls.Core.Buttons.DeleteButton DeleteButton;
        private Rallato.Controls.Core.Buttons.CopyButton CopyRecordButton;
        private Rallato.Controls.Welvavel.OLVColumn BegProcCol;
        private Rallato.Controls.Welvavel.OLVColumn EndProcCol;
        private Rallato.Controls.Welvavel.OLVColumn CategoryCol;
        private Rallato.Controls.Welvavel.OLVColumn CoveragePercentCol;
        private Rallato.Controls.Welvavel.OLVColumn DeductibleTypeCol;
        private Rallato.Controls.Welvavel.OLVColumn CoPayCol;
        private Rallato.Controls.Welvavel.OLVColumn PreAuthCol;
        private System.Windows.Forms.Label labelCoverageTable;
        private System.Windows.Forms.Label labelSelectInsuranceToCopyFrom;
        private Rallato.Controls.Core.Buttons.CheveronButton buttonCopySelectCarrier;
        private Rallato.Controls.Core.Buttons.ClearButton ClearButton;
        private Rallato.Controls.BorderedComboBox ComboBoxCopaymentCalculationOption;
        private System.Windows.Forms.Label label2;
        private Rallato.Controls.BorderedComboBox StandardCoverageTableCB;
        private Rallato.Controls.Welvavel.OLVColumn SortCol;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label CopayCalcLbl;
        private System.Windows.Forms.Label CopyFromInNetworkLbl;
        private System.Windows.Forms.Label LabelSelectStandardCoverageTable;
        private Rallato.Controls.Core.Buttons.CopyButton CopyFromInNetworkBtn;
        private Rallato.Controls.Core.Misc.RallatoErrorProvider rallatoErrorProvider1;
        private Rallato.Controls.Welvavel.SearchBar searchBar1;
    }
}
