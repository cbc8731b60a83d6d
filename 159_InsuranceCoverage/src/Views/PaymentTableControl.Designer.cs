namespace InsuranceCoverage.Views
{
    partial class PaymentTableControl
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
            this.welvavelControl = new Rallato.Controls.Welvavel.WelvavelControl();
            this.olvColumnAdaCode = new Rallato.Controls.Welvavel.OLVColumn();
            this.olvColumnDescription = new Rallato.Controls.Welvavel.OLVColumn();
            this.olvColumnFee = new Rallato.Controls.Welvavel.OLVColumn();
            this.olvColumnAllowedAmount = new Rallato.Controls.Welvavel.OLVColumn();
            this.addButton = new Rallato.Controls.Core.Buttons.AddButton();
            this.editButton = new Rallato.Controls.Core.Buttons.EditButton();
            this.deleteButton = new Rallato.Controls.Core.Buttons.DeleteButton();
            this.clearButton = new Rallato.Controls.Core.Buttons.ClearButton();
            this.labelCopyFeesFromInsPlan = new System.Windows.Forms.Label();
            this.buttonCopyFeesFromCarrier = new Rallato.Controls.Core.Buttons.CheveronButton();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.buttonCopyAllowedAmountsFromInNetworkTable = new Rallato.Controls.Core.Buttons.CopyButton();
            this.buttonCopyFeesFromInNetworkTable = new Rallato.Controls.Core.Buttons.CopyButton();
            this.clearButtonClearAllowedAmounts = new Rallato.Controls.Core.Buttons.ClearButton();
            this.labelAllowedAmounts = new System.Windows.Forms.Label();
            this.buttonCopyFromAllowedAmount = new Rallato.Controls.Core.Buttons.CopyButton();
            this.selectAllowedAmountFeeScheduleDropMenu = new Rallato.Controls.Selection.SelectFeeScheduleDropMenu();
            this.labelCopyAllowedAmountsFromFeeSched = new System.Windows.Forms.Label();
            this.labelCopyAllowedAmountsFromInsPlan = new System.Windows.Forms.Label();
            this.buttonCopyAllowedAmountsFromCarrier = new Rallato.Controls.Core.Buttons.CheveronButton();
            this.clearButtonClearPaidColumn = new Rallato.Controls.Core.Buttons.ClearButton();
            this.labelPaymentTable = new System.Windows.Forms.Label();
            this.buttonCalc = new System.Windows.Forms.Button();
            this.buttonCopyFromFee = new Rallato.Controls.Core.Buttons.CopyButton();
            this.selectFeeScheduleDropMenu = new Rallato.Controls.Selection.SelectFeeScheduleDropMenu();
            this.labelCopyFeesFromFeeSched = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.searchBar1 = new Rallato.Controls.Welvavel.SearchBar();
            this.labelPaymentTableLbl = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.welvavelControl)).BeginInit();
            this.tableLayoutPanel.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // welvavelControl
            // 
            this.welvavelControl.AllColumns.Add(this.olvColumnAdaCode);
            this.welvavelControl.AllColumns.Add(this.olvColumnDescription);
            this.welvavelControl.AllColumns.Add(this.olvColumnFee);
            this.welvavelControl.AllColumns.Add(this.olvColumnAllowedAmount);
            this.welvavelControl.CellEditActivation = Rallato.Controls.Welvavel.ObjectListView.CellEditActivateMode.DoubleClick;
            this.welvavelControl.CellEditEnterChangesRows = true;
            this.welvavelControl.CellEditTabChangesRows = true;
            this.welvavelControl.CheckBoxes = false;
            this.welvavelControl.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvColumnAdaCode,
            this.olvColumnDescription,
            this.olvColumnFee,
            this.olvColumnAllowedAmount});
            this.welvavelControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.welvavelControl.FullRowSelect = true;
            this.welvavelControl.GrandTotalTextDefault = null;
            this.welvavelControl.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
            this.welvavelControl.Location = new System.Drawing.Point(3, 27);
            this.welvavelControl.LowLevelScroll = new System.Drawing.Point(0, 0);
            this.welvavelControl.MultiRowSelect = true;
            this.welvavelControl.Name = "welvavelControl";
            this.welvavelControl.RowHeight = 21;
            this.welvavelControl.SelectColumnsOnRightClick = false;
            this.welvavelControl.SelectColumnsOnRightClickBehaviour = Rallato.Controls.Welvavel.ObjectListView.ColumnSelectBehaviour.None;
            this.welvavelControl.ShowCommandMenuOnRightClick = true;
            this.welvavelControl.ShowFilterMenuOnRightClick = false;
            this.welvavelControl.ShowGroups = false;
            this.welvavelControl.Size = new System.Drawing.Size(716, 537);
            this.welvavelControl.SubTotalTextDefault = null;
            this.welvavelControl.TabIndex = 1;
            this.welvavelControl.TileSize = new System.Drawing.Size(0, 0);
            this.welvavelControl.View = System.Windows.Forms.View.Details;
            this.welvavelControl.CellEditFinishing += new Rallato.Controls.Welvavel.CellEditEventHandler(this.WelvavelControl_CellEditFinishing);
            this.welvavelControl.CellEditStarting += new Rallato.Controls.Welvavel.CellEditEventHandler(this.WelvavelControl_CellEditStarting);
            this.welvavelControl.CellEditValidating += new Rallato.Controls.Welvavel.CellEditEventHandler(this.WelvavelControl_CellEditValidating);
            this.welvavelControl.FormatRow += new System.EventHandler<Rallato.Controls.Welvavel.FormatRowEventArgs>(this.welvavelControl_FormatRow);
            this.welvavelControl.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.WelvavelControl_ItemSelectionChanged);
            this.welvavelControl.CellToolTipShowing += new System.EventHandler<Rallato.Controls.Welvavel.ToolTipShowingEventArgs>(this.WelvavelControl_CellToolTipShowing);
            // 
            // olvColumnAdaCode
            // 
            this.olvColumnAdaCode.AspectName = "AdaCode";
            this.olvColumnAdaCode.AspectToStringFormat = "";
            this.olvColumnAdaCode.Groupable = false;
            this.olvColumnAdaCode.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.olvColumnAdaCode.Hideable = false;
            this.olvColumnAdaCode.MaximumWidth = 80;
            this.olvColumnAdaCode.MinimumWidth = 80;
            this.olvColumnAdaCode.Text = "Code";
            this.olvColumnAdaCode.Width = 80;
            // 
            // olvColumnDescription
            // 
            this.olvColumnDescription.AspectName = "Description";
            this.olvColumnDescription.FillsFreeSpace = true;
            this.olvColumnDescription.Groupable = false;
            this.olvColumnDescription.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.olvColumnDescription.Hideable = false;
            this.olvColumnDescription.IsEditable = false;
            this.olvColumnDescription.MinimumWidth = 3;
            this.olvColumnDescription.Text = "Description";
            this.olvColumnDescription.Width = 432;
            // 
            // olvColumnFee
            // 
            this.olvColumnFee.AspectName = "Fee";
            this.olvColumnFee.AspectToStringFormat = "{0:c}";
            this.olvColumnFee.Groupable = false;
            this.olvColumnFee.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.olvColumnFee.Hideable = false;
            this.olvColumnFee.MaximumWidth = 100;
            this.olvColumnFee.MinimumWidth = 100;
            this.olvColumnFee.Text = "Paid";
            this.olvColumnFee.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.olvColumnFee.Width = 100;
            // 
            // olvColumnAllowedAmount
            // 
            this.olvColumnAllowedAmount.AspectName = "AllowedAmount";
            this.olvColumnAllowedAmount.AspectToStringFormat = "{0:c}";
            this.olvColumnAllowedAmount.Groupable = false;
            this.olvColumnAllowedAmount.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.olvColumnAllowedAmount.Hideable = false;
            this.olvColumnAllowedAmount.MaximumWidth = 100;
            this.olvColumnAllowedAmount.MinimumWidth = 100;
            this.olvColumnAllowedAmount.Text = "Allowed";
            this.olvColumnAllowedAmount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.olvColumnAllowedAmount.Width = 100;
            // 
            // addButton
            // 
            this.addButton.Dock = System.Windows.Forms.DockStyle.Top;
            this.addButton.Location = new System.Drawing.Point(0, 0);
            this.addButton.Margin = new System.Windows.Forms.Padding(0);
            this.addButton.Name = "AddButton";
            this.addButton.Size = new System.Drawing.Size(24, 24);
            this.addButton.TabIndex = 0;
            this.addButton.Text = "&A";
            this.toolTip1.SetToolTip(this.addButton, "Add (Alt + A)");
            this.addButton.UseVisualStyleBackColor = true;
            this.addButton.Click += new System.EventHandler(this.AddButton_Click);
            // 
            // editButton
            // 
            this.editButton.Dock = System.Windows.Forms.DockStyle.Top;
            this.editButton.Location = new System.Drawing.Point(0, 24);
            this.editButton.Margin = new System.Windows.Forms.Padding(0);
            this.editButton.Name = "EditButton";
            this.editButton.Size = new System.Drawing.Size(24, 24);
            this.editButton.TabIndex = 1;
            this.editButton.Text = "&E";
            this.toolTip1.SetToolTip(this.editButton, "Edit (Alt + E)");
            this.editButton.UseVisualStyleBackColor = true;
            this.editButton.Click += new System.EventHandler(this.EditButton_Click);
            // 
            // deleteButton
            // 
            this.deleteButton.Dock = System.Windows.Forms.DockStyle.Top;
            this.deleteButton.Location = new System.Drawing.Point(0, 48);
            this.deleteButton.Margin = new System.Windows.Forms.Padding(0);
            this.deleteButton.Name = "DeleteButton";
            this.deleteButton.Size = new System.Drawing.Size(24, 24);
            this.deleteButton.TabIndex = 2;
            this.deleteButton.Text = "&D";
            this.toolTip1.SetToolTip(this.deleteButton, "Delete (Alt + D)");
            this.deleteButton.UseVisualStyleBackColor = true;
            this.deleteButton.Click += new System.EventHandler(this.DeleteButton_Click);
            // 
            // clearButton
            // 
            this.clearButton.Dock = System.Windows.Forms.DockStyle.Top;
            this.clearButton.Location = new System.Drawing.Point(0, 72);
            this.clearButton.Margin = new System.Windows.Forms.Padding(0);
            this.clearButton.Name = "ClearButton";
            this.clearButton.Size = new System.Drawing.Size(24, 24);
            this.clearButton.TabIndex = 3;
            this.clearButton.Text = "&X";
            this.toolTip1.SetToolTip(this.clearButton, "Clear (Alt + X)");
            this.clearButton.UseVisualStyleBackColor = true;
            this.clearButton.Click += new System.EventHandler(this.ClearButton_Click);
            // 
            // labelCopyFeesFromInsPlan
            // 
            this.labelCopyFeesFromInsPlan.AutoSize = true;
            this.labelCopyFeesFromInsPlan.Location = new System.Drawing.Point(7, 31);
            this.labelCopyFeesFromInsPlan.Name = "labelCopyFeesFromInsPlan";
            this.labelCopyFeesFromInsPlan.Size = new System.Drawing.Size(179, 13);
            this.labelCopyFeesFromInsPlan.TabIndex = 2;
            this.labelCopyFeesFromInsPlan.Text = "Select Insurance Plan to Copy From:";
            // 
            // buttonCopyFeesFromCarrier
            // 
            this.buttonCopyFeesFromCarrier.Location = new System.Drawing.Point(207, 23);
            this.buttonCopyFeesFromCarrier.Margin = new System.Windows.Forms.Padding(0);
            this.buttonCopyFeesFromCarrier.Name = "buttonCopyFeesFromCarrier";
            this.buttonCopyFeesFromCarrier.Size = new System.Drawing.Size(24, 24);
            this.buttonCopyFeesFromCarrier.TabIndex = 3;
            this.buttonCopyFeesFromCarrier.Text = "&F";
            this.toolTip1.SetToolTip(this.buttonCopyFeesFromCarrier, "Copy From Carrier (Alt+F)");
            this.buttonCopyFeesFromCarrier.UseVisualStyleBackColor = true;
            this.buttonCopyFeesFromCarrier.Click += new System.EventHandler(this.ButtonCopyPaidFromCarrier_Click);
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.ColumnCount = 3;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 250F));
            this.tableLayoutPanel.Controls.Add(this.welvavelControl, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.panel1, 1, 1);
            this.tableLayoutPanel.Controls.Add(this.panel3, 2, 1);
            this.tableLayoutPanel.Controls.Add(this.panel2, 0, 0);
            this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 2;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.Size = new System.Drawing.Size(996, 567);
            this.tableLayoutPanel.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.clearButton);
            this.panel1.Controls.Add(this.deleteButton);
            this.panel1.Controls.Add(this.editButton);
            this.panel1.Controls.Add(this.addButton);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(722, 24);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(24, 543);
            this.panel1.TabIndex = 2;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.buttonCopyAllowedAmountsFromInNetworkTable);
            this.panel3.Controls.Add(this.buttonCopyFeesFromInNetworkTable);
            this.panel3.Controls.Add(this.clearButtonClearAllowedAmounts);
            this.panel3.Controls.Add(this.labelAllowedAmounts);
            this.panel3.Controls.Add(this.buttonCopyFromAllowedAmount);
            this.panel3.Controls.Add(this.selectAllowedAmountFeeScheduleDropMenu);
            this.panel3.Controls.Add(this.labelCopyAllowedAmountsFromFeeSched);
            this.panel3.Controls.Add(this.labelCopyAllowedAmountsFromInsPlan);
            this.panel3.Controls.Add(this.buttonCopyAllowedAmountsFromCarrier);
            this.panel3.Controls.Add(this.clearButtonClearPaidColumn);
            this.panel3.Controls.Add(this.labelPaymentTable);
            this.panel3.Controls.Add(this.buttonCalc);
            this.panel3.Controls.Add(this.buttonCopyFromFee);
            this.panel3.Controls.Add(this.selectFeeScheduleDropMenu);
            this.panel3.Controls.Add(this.labelCopyFeesFromFeeSched);
            this.panel3.Controls.Add(this.labelCopyFeesFromInsPlan);
            this.panel3.Controls.Add(this.buttonCopyFeesFromCarrier);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(746, 24);
            this.panel3.Margin = new System.Windows.Forms.Padding(0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(250, 543);
            this.panel3.TabIndex = 2;
            // 
            // buttonCopyAllowedAmountsFromInNetworkTable
            // 
            this.buttonCopyAllowedAmountsFromInNetworkTable.Location = new System.Drawing.Point(207, 140);
            this.buttonCopyAllowedAmountsFromInNetworkTable.Margin = new System.Windows.Forms.Padding(0);
            this.buttonCopyAllowedAmountsFromInNetworkTable.Name = "buttonCopyAllowedAmountsFromInNetworkTable";
            this.buttonCopyAllowedAmountsFromInNetworkTable.Size = new System.Drawing.Size(25, 28);
            this.buttonCopyAllowedAmountsFromInNetworkTable.TabIndex = 13;
            this.buttonCopyAllowedAmountsFromInNetworkTable.Text = "&N";
            this.toolTip1.SetToolTip(this.buttonCopyAllowedAmountsFromInNetworkTable, "Copy From In-Network (Alt+N)");
            this.buttonCopyAllowedAmountsFromInNetworkTable.UseVisualStyleBackColor = true;
            this.buttonCopyAllowedAmountsFromInNetworkTable.Visible = false;
            this.buttonCopyAllowedAmountsFromInNetworkTable.Click += new System.EventHandler(this.ButtonCopyAllowedFromInNetwork_Click);
            // 
            // buttonCopyFeesFromInNetworkTable
            // 
            this.buttonCopyFeesFromInNetworkTable.Location = new System.Drawing.Point(207, 21);
            this.buttonCopyFeesFromInNetworkTable.Margin = new System.Windows.Forms.Padding(0);
            this.buttonCopyFeesFromInNetworkTable.Name = "buttonCopyFeesFromInNetworkTable";
            this.buttonCopyFeesFromInNetworkTable.Size = new System.Drawing.Size(25, 28);
            this.buttonCopyFeesFromInNetworkTable.TabIndex = 4;
            this.buttonCopyFeesFromInNetworkTable.Text = "&I";
            this.toolTip1.SetToolTip(this.buttonCopyFeesFromInNetworkTable, "Copy From In-Network (Alt+I)");
            this.buttonCopyFeesFromInNetworkTable.UseVisualStyleBackColor = true;
            this.buttonCopyFeesFromInNetworkTable.Visible = false;
            this.buttonCopyFeesFromInNetworkTable.Click += new System.EventHandler(this.ButtonCopyPaidFromInNetwork_Click);
            // 
            // clearButtonClearAllowedAmounts
            // 
            this.clearButtonClearAllowedAmounts.Location = new System.Drawing.Point(140, 114);
            this.clearButtonClearAllowedAmounts.Margin = new System.Windows.Forms.Padding(0);
            this.clearButtonClearAllowedAmounts.Name = "clearButtonClearAllowedAmounts";
            this.clearButtonClearAllowedAmounts.Size = new System.Drawing.Size(24, 24);
            this.clearButtonClearAllowedAmounts.TabIndex = 10;
            this.clearButtonClearAllowedAmounts.Text = "&L";
            this.toolTip1.SetToolTip(this.clearButtonClearAllowedAmounts, "Clear Allowed Amounts (Alt+L)");
            this.clearButtonClearAllowedAmounts.UseVisualStyleBackColor = true;
            this.clearButtonClearAllowedAmounts.Click += new System.EventHandler(this.ClearAllowedAmountsButton_Click);
            // 
            // labelAllowedAmounts
            // 
            this.labelAllowedAmounts.AutoSize = true;
            this.labelAllowedAmounts.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelAllowedAmounts.Location = new System.Drawing.Point(7, 120);
            this.labelAllowedAmounts.Name = "labelAllowedAmounts";
            this.labelAllowedAmounts.Size = new System.Drawing.Size(108, 13);
            this.labelAllowedAmounts.TabIndex = 9;
            this.labelAllowedAmounts.Text = "Allowed Amounts*";
            // 
            // buttonCopyFromAllowedAmount
            // 
            this.buttonCopyFromAllowedAmount.Location = new System.Drawing.Point(207, 168);
            this.buttonCopyFromAllowedAmount.Margin = new System.Windows.Forms.Padding(0);
            this.buttonCopyFromAllowedAmount.Name = "buttonCopyFromAllowedAmount";
            this.buttonCopyFromAllowedAmount.Size = new System.Drawing.Size(25, 28);
            this.buttonCopyFromAllowedAmount.TabIndex = 16;
            this.buttonCopyFromAllowedAmount.Text = "&P";
            this.toolTip1.SetToolTip(this.buttonCopyFromAllowedAmount, "Copy From Fee Schedule (Alt+P)");
            this.buttonCopyFromAllowedAmount.UseVisualStyleBackColor = true;
            this.buttonCopyFromAllowedAmount.Click += new System.EventHandler(this.ButtonCopyAllowedFromFee_Click);
            // 
            // selectAllowedAmountFeeScheduleDropMenu
            // 
            this.selectAllowedAmountFeeScheduleDropMenu.HideUnnamedOption = false;
            this.selectAllowedAmountFeeScheduleDropMenu.Location = new System.Drawing.Point(76, 173);
            this.selectAllowedAmountFeeScheduleDropMenu.MinimumSize = new System.Drawing.Size(22, 22);
            this.selectAllowedAmountFeeScheduleDropMenu.MultiSelect = true;
            this.selectAllowedAmountFeeScheduleDropMenu.Name = "selectAllowedAmountFeeScheduleDropMenu";
            this.selectAllowedAmountFeeScheduleDropMenu.Size = new System.Drawing.Size(82, 22);
            this.selectAllowedAmountFeeScheduleDropMenu.TabIndex = 15;
            this.selectAllowedAmountFeeScheduleDropMenu.ViewModel = null;
            // 
            // labelCopyAllowedAmountsFromFeeSched
            // 
            this.labelCopyAllowedAmountsFromFeeSched.AutoSize = true;
            this.labelCopyAllowedAmountsFromFeeSched.Location = new System.Drawing.Point(7, 167);
            this.labelCopyAllowedAmountsFromFeeSched.Name = "labelCopyAllowedAmountsFromFeeSched";
            this.labelCopyAllowedAmountsFromFeeSched.Padding = new System.Windows.Forms.Padding(0, 9, 0, 0);
            this.labelCopyAllowedAmountsFromFeeSched.Size = new System.Drawing.Size(63, 22);
            this.labelCopyAllowedAmountsFromFeeSched.TabIndex = 14;
            this.labelCopyAllowedAmountsFromFeeSched.Text = "Copy From: ";
            // 
            // labelCopyAllowedAmountsFromInsPlan
            // 
            this.labelCopyAllowedAmountsFromInsPlan.AutoSize = true;
            this.labelCopyAllowedAmountsFromInsPlan.Location = new System.Drawing.Point(7, 148);
            this.labelCopyAllowedAmountsFromInsPlan.Name = "labelCopyAllowedAmountsFromInsPlan";
            this.labelCopyAllowedAmountsFromInsPlan.Size = new System.Drawing.Size(179, 13);
            this.labelCopyAllowedAmountsFromInsPlan.TabIndex = 11;
            this.labelCopyAllowedAmountsFromInsPlan.Text = "Select Insurance Plan to Copy From:";
            // 
            // buttonCopyAllowedAmountsFromCarrier
            // 
            this.buttonCopyAllowedAmountsFromCarrier.Location = new System.Drawing.Point(207, 140);
            this.buttonCopyAllowedAmountsFromCarrier.Margin = new System.Windows.Forms.Padding(0);
            this.buttonCopyAllowedAmountsFromCarrier.Name = "buttonCopyAllowedAmountsFromCarrier";
            this.buttonCopyAllowedAmountsFromCarrier.Size = new System.Drawing.Size(24, 24);
            this.buttonCopyAllowedAmountsFromCarrier.TabIndex = 12;
            this.buttonCopyAllowedAmountsFromCarrier.Text = "&Y";
            this.toolTip1.SetToolTip(this.buttonCopyAllowedAmountsFromCarrier, "Copy From Carrier (Alt+Y)");
            this.buttonCopyAllowedAmountsFromCarrier.UseVisualStyleBackColor = true;
            this.buttonCopyAllowedAmountsFromCarrier.Click += new System.EventHandler(this.ButtonCopyAllowedFromCarrier_Click);
            // 
            // clearButtonClearPaidColumn
            // 
            this.clearButtonClearPaidColumn.Location = new System.Drawing.Point(140, 0);
            this.clearButtonClearPaidColumn.Margin = new System.Windows.Forms.Padding(0);
            this.clearButtonClearPaidColumn.Name = "clearButtonClearPaidColumn";
            this.clearButtonClearPaidColumn.Size = new System.Drawing.Size(24, 24);
            this.clearButtonClearPaidColumn.TabIndex = 1;
            this.clearButtonClearPaidColumn.Text = "&T";
            this.toolTip1.SetToolTip(this.clearButtonClearPaidColumn, "Clear Paid Amounts (Alt+T)");
            this.clearButtonClearPaidColumn.UseVisualStyleBackColor = true;
            this.clearButtonClearPaidColumn.Click += new System.EventHandler(this.ClearFeesButton_Click);
            // 
            // labelPaymentTable
            // 
            this.labelPaymentTable.AutoSize = true;
            this.labelPaymentTable.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPaymentTable.Location = new System.Drawing.Point(7, 3);
            this.labelPaymentTable.Name = "labelPaymentTable";
            this.labelPaymentTable.Size = new System.Drawing.Size(84, 13);
            this.labelPaymentTable.TabIndex = 0;
            this.labelPaymentTable.Text = "Paid Amounts";
            // 
            // buttonCalc
            // 
            this.buttonCalc.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonCalc.FlatAppearance.BorderSize = 0;
            this.buttonCalc.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonCalc.Font = new System.Drawing.Font("Microsoft Sans Serif", 1.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCalc.ForeColor = System.Drawing.Color.Transparent;
            this.buttonCalc.Image = global::InsuranceCoverage.Properties.Resources.Calculate;
            this.buttonCalc.Location = new System.Drawing.Point(175, 53);
            this.buttonCalc.Name = "buttonCalc";
            this.buttonCalc.Size = new System.Drawing.Size(24, 24);
            this.buttonCalc.TabIndex = 7;
            this.buttonCalc.Text = "&V";
            this.toolTip1.SetToolTip(this.buttonCalc, "Copy From Schedule Using Coverage% (Alt+V)");
            this.buttonCalc.UseVisualStyleBackColor = true;
            this.buttonCalc.Click += new System.EventHandler(this.buttonCalc_Click);
            // 
            // buttonCopyFromFee
            // 
            this.buttonCopyFromFee.Location = new System.Drawing.Point(207, 51);
            this.buttonCopyFromFee.Margin = new System.Windows.Forms.Padding(0);
            this.buttonCopyFromFee.Name = "buttonCopyFromFee";
            this.buttonCopyFromFee.Size = new System.Drawing.Size(25, 28);
            this.buttonCopyFromFee.TabIndex = 8;
            this.buttonCopyFromFee.Text = "&O";
            this.toolTip1.SetToolTip(this.buttonCopyFromFee, "Copy From Fee Schedule (Alt+O)");
            this.buttonCopyFromFee.UseVisualStyleBackColor = true;
            this.buttonCopyFromFee.Click += new System.EventHandler(this.ButtonCopyPaidFromFee_Click);
            // 
            // selectFeeScheduleDropMenu
            // 
            this.selectFeeScheduleDropMenu.HideUnnamedOption = false;
            this.selectFeeScheduleDropMenu.Location = new System.Drawing.Point(76, 56);
            this.selectFeeScheduleDropMenu.MinimumSize = new System.Drawing.Size(22, 22);
            this.selectFeeScheduleDropMenu.MultiSelect = true;
            this.selectFeeScheduleDropMenu.Name = "selectFeeScheduleDropMenu";
            this.selectFeeScheduleDropMenu.Size = new System.Drawing.Size(82, 22);
            this.selectFeeScheduleDropMenu.TabIndex = 6;
            this.selectFeeScheduleDropMenu.ViewModel = null;
            // 
            // labelCopyFeesFromFeeSched
            // 
            this.labelCopyFeesFromFeeSched.AutoSize = true;
            this.labelCopyFeesFromFeeSched.Location = new System.Drawing.Point(7, 50);
            this.labelCopyFeesFromFeeSched.Name = "labelCopyFeesFromFeeSched";
            this.labelCopyFeesFromFeeSched.Padding = new System.Windows.Forms.Padding(0, 9, 0, 0);
            this.labelCopyFeesFromFeeSched.Size = new System.Drawing.Size(63, 22);
            this.labelCopyFeesFromFeeSched.TabIndex = 5;
            this.labelCopyFeesFromFeeSched.Text = "Copy From: ";
            // 
            // panel2
            // 
            this.tableLayoutPanel.SetColumnSpan(this.panel2, 2);
            this.panel2.Controls.Add(this.searchBar1);
            this.panel2.Controls.Add(this.labelPaymentTableLbl);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(0, 0, 24, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(722, 24);
            this.panel2.TabIndex = 0;
            // 
            // searchBar1
            // 
            this.searchBar1.BoundControl = this.welvavelControl;
            this.searchBar1.ClearSelectionOnSearch = true;
            this.searchBar1.CueText = "Search";
            this.searchBar1.Dock = System.Windows.Forms.DockStyle.Left;
            this.searchBar1.Location = new System.Drawing.Point(171, 0);
            this.searchBar1.MinimumSize = new System.Drawing.Size(172, 21);
            this.searchBar1.Name = "searchBar1";
            this.searchBar1.Padding = new System.Windows.Forms.Padding(15, 2, 0, 0);
            this.searchBar1.Size = new System.Drawing.Size(172, 24);
            this.searchBar1.TabIndex = 2;
            // 
            // labelPaymentTableLbl
            // 
            this.labelPaymentTableLbl.AutoSize = true;
            this.labelPaymentTableLbl.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelPaymentTableLbl.Location = new System.Drawing.Point(0, 0);
            this.labelPaymentTableLbl.Name = "labelPaymentTableLbl";
            this.labelPaymentTableLbl.Padding = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.labelPaymentTableLbl.Size = new System.Drawing.Size(171, 19);
            this.labelPaymentTableLbl.TabIndex = 1;
            this.labelPaymentTableLbl.Text = "Payment Table && Allo&wed Amounts";
            // 
            // PaymentTableControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableLayoutPanel);
            this.Name = "PaymentTableControl";
            this.Size = new System.Drawing.Size(996, 567);
            ((System.ComponentModel.ISupportInitialize)(this.welvavelControl)).EndInit();
            this.tableLayoutPanel.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Rallato.Controls.Welvavel.WelvavelControl welvavelControl;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.Panel panel1;
        private Rallato.Controls.Core.Buttons.ClearButton clearButton;
        private Rallato.Controls.Core.Buttons.AddButton addButton;
        private Rallato.Controls.Core.Buttons.DeleteButton deleteButton;
        private Rallato.Controls.Core.Buttons.EditButton editButton;
        private Rallato.Controls.Core.Buttons.CheveronButton buttonCopyFeesFromCarrier;
        private System.Windows.Forms.Label labelCopyFeesFromInsPlan;
        private System.Windows.Forms.Label labelCopyFeesFromFeeSched;
        private Rallato.Controls.Core.Buttons.CopyButton buttonCopyFromFee;
        private System.Windows.Forms.Panel panel3;
        private Rallato.Controls.Selection.SelectFeeScheduleDropMenu selectFeeScheduleDropMenu;
        private Rallato.Controls.Welvavel.OLVColumn olvColumnAdaCode;
        private Rallato.Controls.Welvavel.OLVColumn olvColumnDescription;
        private Rallato.Controls.Welvavel.OLVColumn olvColumnFee;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label labelPaymentTableLbl;
        private System.Windows.Forms.Button buttonCalc;
        private Rallato.Controls.Welvavel.OLVColumn olvColumnAllowedAmount;
        private Rallato.Controls.Core.Buttons.ClearButton clearButtonClearAllowedAmounts;
        private System.Windows.Forms.Label labelAllowedAmounts;
        private Rallato.Controls.Core.Buttons.CopyButton buttonCopyFromAllowedAmount;
        private Rallato.Controls.Selection.SelectFeeScheduleDropMenu selectAllowedAmountFeeScheduleDropMenu;
        private System.Windows.Forms.Label labelCopyAllowedAmountsFromFeeSched;
        private System.Windows.Forms.Label labelCopyAllowedAmountsFromInsPlan;
        private Rallato.Controls.Core.Buttons.CheveronButton buttonCopyAllowedAmountsFromCarrier;
        private Rallato.Controls.Core.Buttons.ClearButton clearButtonClearPaidColumn;
        private System.Windows.Forms.Label labelPaymentTable;
        private Rallato.Controls.Core.Buttons.CopyButton buttonCopyAllowedAmountsFromInNetworkTable;
        private Rallato.Controls.Core.Buttons.CopyButton buttonCopyFeesFromInNetworkTable;
        private System.Windows.Forms.Panel panel2;
        private Rallato.Controls.Welvavel.SearchBar searchBar1;
    }
}
