namespace Rallato.AccountAPI.AllocateCreditBalances.View
{
    partial class AllocateCreditBalanceForm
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
            this.components = new System.ComponentModel.Container();
            Rallato.Controls.Welvavel.CellEditKeyEngine cellEditKeyEngine1 = new Rallato.Controls.Welvavel.CellEditKeyEngine();
            Rallato.Controls.Welvavel.CellEditKeyEngine cellEditKeyEngine2 = new Rallato.Controls.Welvavel.CellEditKeyEngine();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AllocateCreditBalanceForm));
            this.label1 = new System.Windows.Forms.Label();
            this.FamilyComboBox = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.TextBoxBalance = new System.Windows.Forms.TextBox();
            this.TextBoxGuarEst = new System.Windows.Forms.TextBox();
            this.welvavelControl1 = new Rallato.Controls.Welvavel.WelvavelControl();
            this.olvColPatName = new Rallato.Controls.Welvavel.OLVColumn();
            this.olvColProvider = new Rallato.Controls.Welvavel.OLVColumn();
            this.olvColBalance = new Rallato.Controls.Welvavel.OLVColumn();
            this.olvColGuarEst = new Rallato.Controls.Welvavel.OLVColumn();
            this.olvColAdjustments = new Rallato.Controls.Welvavel.OLVColumn();
            this.olvColNewBalance = new Rallato.Controls.Welvavel.OLVColumn();
            this.olvColNewGuarEst = new Rallato.Controls.Welvavel.OLVColumn();
            this.label6 = new System.Windows.Forms.Label();
            this.GuarantorEstimateBtn = new System.Windows.Forms.Button();
            this.FifoBtn = new System.Windows.Forms.Button();
            this.PriorityToSelectedItemBtn = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.ClearAllAdjustmentsBtn = new System.Windows.Forms.Button();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.TextBoxOffsettingAdjTotal = new System.Windows.Forms.TextBox();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.label16 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.TextBoxFamBalance = new System.Windows.Forms.TextBox();
            this.welvavelControl2 = new Rallato.Controls.Welvavel.WelvavelControl();
            this.olvColProviderid = new Rallato.Controls.Welvavel.OLVColumn();
            this.olvColCurrentAccountBalance = new Rallato.Controls.Welvavel.OLVColumn();
            this.olvColNewAccountBalance = new Rallato.Controls.Welvavel.OLVColumn();
            this.OKPostBtn = new System.Windows.Forms.Button();
            this.CancelBtn = new System.Windows.Forms.Button();
            this.selectInactiveBtn = new System.Windows.Forms.Button();
            this.selectArchivedBtn = new System.Windows.Forms.Button();
            this.setupBtn = new System.Windows.Forms.Button();
            this.HelpBtn = new System.Windows.Forms.Button();
            this.InactiveProviderToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.ArchivedPatientsToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.toolTip3 = new System.Windows.Forms.ToolTip(this.components);
            this.toolTip4 = new System.Windows.Forms.ToolTip(this.components);
            this.OkPostErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.SystemHelpBtn = new System.Windows.Forms.Button();
            this.GuarantorEstimateToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.ExpanderBtn = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.welvavelControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.welvavelControl2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.OkPostErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(15, 30);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(159, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Provider &Balances According to:";
            // 
            // FamilyComboBox
            // 
            this.FamilyComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.FamilyComboBox.DropDownWidth = 211;
            this.FamilyComboBox.FormattingEnabled = true;
            this.FamilyComboBox.Location = new System.Drawing.Point(12, 50);
            this.FamilyComboBox.Name = "FamilyComboBox";
            this.FamilyComboBox.Size = new System.Drawing.Size(211, 21);
            this.FamilyComboBox.TabIndex = 1;
            this.FamilyComboBox.SelectedIndexChanged += new System.EventHandler(this.FamilyComboBox_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(307, 14);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(101, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Amounts to Allocate";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(288, 32);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(46, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Balance";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(382, 32);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(48, 13);
            this.label4.TabIndex = 5;
            this.label4.Text = "Guar Est";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(513, 20);
            this.label5.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(33, 13);
            this.label5.TabIndex = 7;
            this.label5.Text = "&Date:";
            // 
            // dateTimePicker1
            // 
            this.dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePicker1.Location = new System.Drawing.Point(550, 17);
            this.dateTimePicker1.Margin = new System.Windows.Forms.Padding(2, 3, 3, 3);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.Size = new System.Drawing.Size(114, 20);
            this.dateTimePicker1.TabIndex = 8;
            // 
            // TextBoxBalance
            // 
            this.TextBoxBalance.Enabled = false;
            this.TextBoxBalance.Location = new System.Drawing.Point(270, 51);
            this.TextBoxBalance.Name = "TextBoxBalance";
            this.TextBoxBalance.Size = new System.Drawing.Size(77, 20);
            this.TextBoxBalance.TabIndex = 3;
            this.TextBoxBalance.TabStop = false;
            this.TextBoxBalance.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // TextBoxGuarEst
            // 
            this.TextBoxGuarEst.Enabled = false;
            this.TextBoxGuarEst.Location = new System.Drawing.Point(369, 51);
            this.TextBoxGuarEst.Name = "TextBoxGuarEst";
            this.TextBoxGuarEst.Size = new System.Drawing.Size(77, 20);
            this.TextBoxGuarEst.TabIndex = 6;
            this.TextBoxGuarEst.TabStop = false;
            this.TextBoxGuarEst.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // welvavelControl1
            // 
            this.welvavelControl1.AllColumns.Add(this.olvColPatName);
            this.welvavelControl1.AllColumns.Add(this.olvColProvider);
            this.welvavelControl1.AllColumns.Add(this.olvColBalance);
            this.welvavelControl1.AllColumns.Add(this.olvColGuarEst);
            this.welvavelControl1.AllColumns.Add(this.olvColAdjustments);
            this.welvavelControl1.AllColumns.Add(this.olvColNewBalance);
            this.welvavelControl1.AllColumns.Add(this.olvColNewGuarEst);
            this.welvavelControl1.AlternateRowBackColor = System.Drawing.Color.FromArgb(238, 248, 249);
            this.welvavelControl1.CellEditEnterChangesRows = true;
            this.welvavelControl1.CellEditKeyEngine = cellEditKeyEngine1;
            this.welvavelControl1.CellEditMaxLength = 10;
            this.welvavelControl1.CheckBoxes = false;
            this.welvavelControl1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvColPatName,
            this.olvColProvider,
            this.olvColBalance,
            this.olvColGuarEst,
            this.olvColAdjustments,
            this.olvColNewBalance,
            this.olvColNewGuarEst});
            this.welvavelControl1.FocusedItem = null;
            this.welvavelControl1.FullRowSelect = true;
            this.welvavelControl1.GrandTotalTextDefault = null;
            this.welvavelControl1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
            this.welvavelControl1.HighlightBackgroundColor = System.Drawing.SystemColors.Highlight;
            this.welvavelControl1.HighlightForegroundColor = System.Drawing.SystemColors.HighlightText;
            this.welvavelControl1.Location = new System.Drawing.Point(12, 77);
            this.welvavelControl1.MultiRowSelect = true;
            this.welvavelControl1.Name = "welvavelControl1";
            this.welvavelControl1.ShowGroups = true;
            this.welvavelControl1.Size = new System.Drawing.Size(744, 332);
            this.welvavelControl1.SubTotalTextDefault = null;
            this.welvavelControl1.TabIndex = 22;
            this.welvavelControl1.TabStop = false;
            this.welvavelControl1.TileSize = new System.Drawing.Size(0, 0);
            this.welvavelControl1.UnfocusedHighlightBackgroundColor = System.Drawing.SystemColors.Highlight;
            this.welvavelControl1.UnfocusedHighlightForegroundColor = System.Drawing.SystemColors.HighlightText;
            this.welvavelControl1.UseAlternatingBackColors = true;
            this.welvavelControl1.View = System.Windows.Forms.View.Details;
            this.welvavelControl1.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.welvavelControl1_ItemSelectionChanged);
            this.welvavelControl1.GroupTaskClicked += new System.EventHandler<Rallato.Controls.Welvavel.GroupTaskClickedEventArgs>(this.welvavelControl1_GroupTaskClicked);
            this.welvavelControl1.AboutToCreateGroups += new System.EventHandler<Rallato.Controls.Welvavel.CreateGroupsEventArgs>(this.welvavelControl1_AboutToCreateGroups);
            this.welvavelControl1.AfterCreatingGroups += new System.EventHandler<Rallato.Controls.Welvavel.CreateGroupsEventArgs>(this.welvavelControl1_AfterCreatingGroups);
            this.welvavelControl1.BeforeCreatingGroups += new System.EventHandler<Rallato.Controls.Welvavel.CreateGroupsEventArgs>(this.welvavelControl1_BeforeCreatingGroups);
            // 
            // olvColPatName
            // 
            this.olvColPatName.AspectName = "PatientName";
            this.olvColPatName.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.olvColPatName.IsEditable = false;
            this.olvColPatName.MinimumWidth = 3;
            this.olvColPatName.Text = "Patient";
            this.olvColPatName.ToolTipText = "Patient";
            this.olvColPatName.Width = 180;
            // 
            // olvColProvider
            // 
            this.olvColProvider.AspectName = "ProvIdString";
            this.olvColProvider.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.olvColProvider.IsEditable = false;
            this.olvColProvider.MinimumWidth = 3;
            this.olvColProvider.Text = "Provider";
            // 
            // olvColBalance
            // 
            this.olvColBalance.AspectName = "Balance";
            this.olvColBalance.AspectToStringFormat = "{0:0.00}";
            this.olvColBalance.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.olvColBalance.IsEditable = false;
            this.olvColBalance.MinimumWidth = 3;
            this.olvColBalance.Text = "Balance";
            this.olvColBalance.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.olvColBalance.Width = 100;
            // 
            // olvColGuarEst
            // 
            this.olvColGuarEst.AspectName = "GuarEst";
            this.olvColGuarEst.AspectToStringFormat = "{0:0.00}";
            this.olvColGuarEst.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.olvColGuarEst.IsEditable = false;
            this.olvColGuarEst.MinimumWidth = 3;
            this.olvColGuarEst.Text = "Guar Est";
            this.olvColGuarEst.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.olvColGuarEst.Width = 100;
            // 
            // olvColAdjustments
            // 
            this.olvColAdjustments.AspectName = "Adjustment";
            this.olvColAdjustments.AspectToStringFormat = "{0:0.00}";
            this.olvColAdjustments.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.olvColAdjustments.MinimumWidth = 3;
            this.olvColAdjustments.Text = "Adjustment";
            this.olvColAdjustments.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.olvColAdjustments.Width = 100;
            // 
            // olvColNewBalance
            // 
            this.olvColNewBalance.AspectName = "NewBalance";
            this.olvColNewBalance.AspectToStringFormat = "{0:0.00}";
            this.olvColNewBalance.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.olvColNewBalance.IsEditable = false;
            this.olvColNewBalance.MinimumWidth = 3;
            this.olvColNewBalance.Text = "New Balance";
            this.olvColNewBalance.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.olvColNewBalance.Width = 95;
            // 
            // olvColNewGuarEst
            // 
            this.olvColNewGuarEst.AspectName = "NewGuarEst";
            this.olvColNewGuarEst.AspectToStringFormat = "{0:0.00}";
            this.olvColNewGuarEst.FillsFreeSpace = true;
            this.olvColNewGuarEst.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.olvColNewGuarEst.IsEditable = false;
            this.olvColNewGuarEst.MinimumWidth = 3;
            this.olvColNewGuarEst.Text = "New Guar Est";
            this.olvColNewGuarEst.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.olvColNewGuarEst.Width = 105;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(776, 77);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(97, 13);
            this.label6.TabIndex = 13;
            this.label6.Text = "Allocation Methods";
            // 
            // GuarantorEstimateBtn
            // 
            this.GuarantorEstimateBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.GuarantorEstimateBtn.Location = new System.Drawing.Point(779, 102);
            this.GuarantorEstimateBtn.Name = "GuarantorEstimateBtn";
            this.GuarantorEstimateBtn.Size = new System.Drawing.Size(147, 23);
            this.GuarantorEstimateBtn.TabIndex = 14;
            this.GuarantorEstimateBtn.Text = "&Guarantor Estimate";
            this.GuarantorEstimateBtn.UseVisualStyleBackColor = true;
            this.GuarantorEstimateBtn.Click += new System.EventHandler(this.GuarantorEstimateBtn_Click);
            // 
            // FifoBtn
            // 
            this.FifoBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.FifoBtn.Location = new System.Drawing.Point(779, 131);
            this.FifoBtn.Name = "FifoBtn";
            this.FifoBtn.Size = new System.Drawing.Size(147, 23);
            this.FifoBtn.TabIndex = 15;
            this.FifoBtn.Text = "&FIFO";
            this.FifoBtn.UseVisualStyleBackColor = true;
            this.FifoBtn.Click += new System.EventHandler(this.FifoBtn_Click);
            // 
            // PriorityToSelectedItemBtn
            // 
            this.PriorityToSelectedItemBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.PriorityToSelectedItemBtn.Location = new System.Drawing.Point(779, 160);
            this.PriorityToSelectedItemBtn.Name = "PriorityToSelectedItemBtn";
            this.PriorityToSelectedItemBtn.Size = new System.Drawing.Size(147, 24);
            this.PriorityToSelectedItemBtn.TabIndex = 16;
            this.PriorityToSelectedItemBtn.Text = "&Priority to selected item(s)";
            this.PriorityToSelectedItemBtn.UseVisualStyleBackColor = true;
            this.PriorityToSelectedItemBtn.Click += new System.EventHandler(this.PriorityToSelectedItemBtn_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(776, 251);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(135, 13);
            this.label7.TabIndex = 17;
            this.label7.Text = "Double-click on adjustment";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(776, 264);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(85, 13);
            this.label8.TabIndex = 18;
            this.label8.Text = "amount to edit it.";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(776, 296);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(93, 13);
            this.label9.TabIndex = 19;
            this.label9.Text = "Ctrl+click to select";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(776, 309);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(124, 13);
            this.label10.TabIndex = 20;
            this.label10.Text = "additional rows in the list.";
            // 
            // ClearAllAdjustmentsBtn
            // 
            this.ClearAllAdjustmentsBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ClearAllAdjustmentsBtn.Location = new System.Drawing.Point(779, 417);
            this.ClearAllAdjustmentsBtn.Name = "ClearAllAdjustmentsBtn";
            this.ClearAllAdjustmentsBtn.Size = new System.Drawing.Size(147, 24);
            this.ClearAllAdjustmentsBtn.TabIndex = 21;
            this.ClearAllAdjustmentsBtn.Text = "&Clear All Adjustments";
            this.ClearAllAdjustmentsBtn.UseVisualStyleBackColor = true;
            this.ClearAllAdjustmentsBtn.Click += new System.EventHandler(this.ClearAllAdjustmentsBtn_Click);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(46, 421);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(144, 13);
            this.label11.TabIndex = 19;
            this.label11.Text = "*   Guarantor/Head-of-House";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(38, 434);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(107, 13);
            this.label12.TabIndex = 20;
            this.label12.Text = "<A> Archived Patient";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(39, 447);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(108, 13);
            this.label13.TabIndex = 21;
            this.label13.Text = "<I>  Inactive Provider";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(322, 423);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(142, 13);
            this.label14.TabIndex = 22;
            this.label14.Text = "Offsetting Adjustments Total:";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(555, 423);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(116, 13);
            this.label15.TabIndex = 23;
            this.label15.Text = "( must be 0.00 to Post )";
            // 
            // TextBoxOffsettingAdjTotal
            // 
            this.TextBoxOffsettingAdjTotal.Enabled = false;
            this.TextBoxOffsettingAdjTotal.Location = new System.Drawing.Point(472, 419);
            this.TextBoxOffsettingAdjTotal.Name = "TextBoxOffsettingAdjTotal";
            this.TextBoxOffsettingAdjTotal.Size = new System.Drawing.Size(80, 20);
            this.TextBoxOffsettingAdjTotal.TabIndex = 24;
            this.TextBoxOffsettingAdjTotal.TabStop = false;
            this.TextBoxOffsettingAdjTotal.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TextBoxOffsettingAdjTotal.TextChanged += new System.EventHandler(this.TextBoxOffsettingAdjTotal_TextChanged);
            // 
            // listBox1
            // 
            this.listBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listBox1.FormattingEnabled = true;
            this.listBox1.Location = new System.Drawing.Point(12, 468);
            this.listBox1.Margin = new System.Windows.Forms.Padding(0);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(745, 2);
            this.listBox1.TabIndex = 25;
            this.listBox1.TabStop = false;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(65, 484);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(125, 13);
            this.label16.TabIndex = 26;
            this.label16.Text = "Family Provider Balances";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(340, 484);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(81, 13);
            this.label17.TabIndex = 27;
            this.label17.Text = "Family Balance:";
            // 
            // TextBoxFamBalance
            // 
            this.TextBoxFamBalance.Enabled = false;
            this.TextBoxFamBalance.Location = new System.Drawing.Point(427, 481);
            this.TextBoxFamBalance.Name = "TextBoxFamBalance";
            this.TextBoxFamBalance.Size = new System.Drawing.Size(80, 20);
            this.TextBoxFamBalance.TabIndex = 28;
            this.TextBoxFamBalance.TabStop = false;
            this.TextBoxFamBalance.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // welvavelControl2
            // 
            this.welvavelControl2.AllColumns.Add(this.olvColProviderid);
            this.welvavelControl2.AllColumns.Add(this.olvColCurrentAccountBalance);
            this.welvavelControl2.AllColumns.Add(this.olvColNewAccountBalance);
            this.welvavelControl2.AlternateRowBackColor = System.Drawing.Color.FromArgb(238, 248, 249);
            this.welvavelControl2.CellEditEnterChangesRows = true;
            this.welvavelControl2.CellEditKeyEngine = cellEditKeyEngine2;
            this.welvavelControl2.CheckBoxes = false;
            this.welvavelControl2.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvColProviderid,
            this.olvColCurrentAccountBalance,
            this.olvColNewAccountBalance});
            this.welvavelControl2.FocusedItem = null;
            this.welvavelControl2.FullRowSelect = true;
            this.welvavelControl2.GrandTotalTextDefault = null;
            this.welvavelControl2.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
            this.welvavelControl2.HighlightBackgroundColor = System.Drawing.SystemColors.Highlight;
            this.welvavelControl2.HighlightForegroundColor = System.Drawing.SystemColors.HighlightText;
            this.welvavelControl2.Location = new System.Drawing.Point(12, 509);
            this.welvavelControl2.MultiRowSelect = true;
            this.welvavelControl2.Name = "welvavelControl2";
            this.welvavelControl2.ShowGroups = false;
            this.welvavelControl2.Size = new System.Drawing.Size(744, 220);
            this.welvavelControl2.SubTotalTextDefault = null;
            this.welvavelControl2.TabIndex = 23;
            this.welvavelControl2.TabStop = false;
            this.welvavelControl2.TileSize = new System.Drawing.Size(0, 0);
            this.welvavelControl2.UnfocusedHighlightBackgroundColor = System.Drawing.SystemColors.Highlight;
            this.welvavelControl2.UnfocusedHighlightForegroundColor = System.Drawing.SystemColors.HighlightText;
            this.welvavelControl2.UseAlternatingBackColors = true;
            this.welvavelControl2.View = System.Windows.Forms.View.Details;
            this.welvavelControl2.BeforeCreatingGroups += new System.EventHandler<Rallato.Controls.Welvavel.CreateGroupsEventArgs>(this.welvavelControl2_BeforeCreatingGroups);
            // 
            // olvColProviderid
            // 
            this.olvColProviderid.AspectName = "ProvIdString";
            this.olvColProviderid.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.olvColProviderid.MinimumWidth = 3;
            this.olvColProviderid.Text = "Provider";
            this.olvColProviderid.ToolTipText = "Provider";
            this.olvColProviderid.Width = 250;
            // 
            // olvColCurrentAccountBalance
            // 
            this.olvColCurrentAccountBalance.AspectName = "Balance";
            this.olvColCurrentAccountBalance.AspectToStringFormat = "{0:0.00}";
            this.olvColCurrentAccountBalance.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.olvColCurrentAccountBalance.MinimumWidth = 3;
            this.olvColCurrentAccountBalance.Text = "Current Account Balance";
            this.olvColCurrentAccountBalance.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.olvColCurrentAccountBalance.Width = 245;
            // 
            // olvColNewAccountBalance
            // 
            this.olvColNewAccountBalance.AspectName = "NewBalance";
            this.olvColNewAccountBalance.AspectToStringFormat = "{0:0.00}";
            this.olvColNewAccountBalance.FillsFreeSpace = true;
            this.olvColNewAccountBalance.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.olvColNewAccountBalance.IsEditable = false;
            this.olvColNewAccountBalance.MinimumWidth = 3;
            this.olvColNewAccountBalance.Text = "New Account Balance";
            this.olvColNewAccountBalance.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.olvColNewAccountBalance.ToolTipText = "New Account Balance";
            this.olvColNewAccountBalance.Width = 245;
            // 
            // OKPostBtn
            // 
            this.OKPostBtn.Enabled = false;
            this.OKPostBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.OKPostBtn.Location = new System.Drawing.Point(779, 706);
            this.OKPostBtn.Name = "OKPostBtn";
            this.OKPostBtn.Size = new System.Drawing.Size(61, 23);
            this.OKPostBtn.TabIndex = 24;
            this.OKPostBtn.Text = "OK/Post";
            this.OKPostBtn.UseVisualStyleBackColor = true;
            this.OKPostBtn.Click += new System.EventHandler(this.OKPostBtn_Click);
            // 
            // CancelBtn
            // 
            this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CancelBtn.Location = new System.Drawing.Point(865, 706);
            this.CancelBtn.Margin = new System.Windows.Forms.Padding(3, 3, 20, 20);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new System.Drawing.Size(61, 23);
            this.CancelBtn.TabIndex = 25;
            this.CancelBtn.Text = "Cancel";
            this.CancelBtn.UseVisualStyleBackColor = true;
            this.CancelBtn.Click += new System.EventHandler(this.CancelBtn_Click);
            // 
            // selectInactiveBtn
            // 
            this.selectInactiveBtn.FlatAppearance.BorderSize = 0;
            this.selectInactiveBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.selectInactiveBtn.Image = ((System.Drawing.Image)(resources.GetObject("selectInactiveBtn.Image")));
            this.selectInactiveBtn.Location = new System.Drawing.Point(698, 42);
            this.selectInactiveBtn.Name = "selectInactiveBtn";
            this.selectInactiveBtn.Size = new System.Drawing.Size(25, 28);
            this.selectInactiveBtn.TabIndex = 9;
            this.selectInactiveBtn.UseVisualStyleBackColor = true;
            this.selectInactiveBtn.Click += new System.EventHandler(this.SelectInactiveBtn_Click);
            // 
            // selectArchivedBtn
            // 
            this.selectArchivedBtn.FlatAppearance.BorderSize = 0;
            this.selectArchivedBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.selectArchivedBtn.Image = ((System.Drawing.Image)(resources.GetObject("selectArchivedBtn.Image")));
            this.selectArchivedBtn.Location = new System.Drawing.Point(729, 42);
            this.selectArchivedBtn.Name = "selectArchivedBtn";
            this.selectArchivedBtn.Size = new System.Drawing.Size(25, 28);
            this.selectArchivedBtn.TabIndex = 10;
            this.selectArchivedBtn.UseVisualStyleBackColor = true;
            this.selectArchivedBtn.Click += new System.EventHandler(this.SelectArchivedBtn_Click);
            // 
            // setupBtn
            // 
            this.setupBtn.FlatAppearance.BorderSize = 0;
            this.setupBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.setupBtn.Image = ((System.Drawing.Image)(resources.GetObject("setupBtn.Image")));
            this.setupBtn.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.setupBtn.Location = new System.Drawing.Point(830, 6);
            this.setupBtn.Name = "setupBtn";
            this.setupBtn.Size = new System.Drawing.Size(65, 28);
            this.setupBtn.TabIndex = 11;
            this.setupBtn.Text = "&Setup";
            this.setupBtn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.setupBtn.UseVisualStyleBackColor = true;
            this.setupBtn.Click += new System.EventHandler(this.SetupBtn_Click);
            // 
            // HelpBtn
            // 
            this.HelpBtn.BackgroundImage = global::Rallato.AccountAPI.Properties.Resources.icon_help_with_circle;
            this.HelpBtn.FlatAppearance.BorderSize = 0;
            this.HelpBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.HelpBtn.Location = new System.Drawing.Point(901, 6);
            this.HelpBtn.Name = "HelpBtn";
            this.HelpBtn.Size = new System.Drawing.Size(28, 28);
            this.HelpBtn.TabIndex = 12;
            this.HelpBtn.UseVisualStyleBackColor = true;
            this.HelpBtn.Click += new System.EventHandler(this.HelpBtn_Click);
            // 
            // OkPostErrorProvider
            // 
            this.OkPostErrorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.OkPostErrorProvider.ContainerControl = this;
            this.OkPostErrorProvider.Icon = ((System.Drawing.Icon)(resources.GetObject("OkPostErrorProvider.Icon")));
            // 
            // SystemHelpBtn
            // 
            this.SystemHelpBtn.AutoEllipsis = true;
            this.SystemHelpBtn.FlatAppearance.BorderSize = 0;
            this.SystemHelpBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.OkPostErrorProvider.SetIconAlignment(this.SystemHelpBtn, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
            this.SystemHelpBtn.Image = ((System.Drawing.Image)(resources.GetObject("SystemHelpBtn.Image")));
            this.SystemHelpBtn.Location = new System.Drawing.Point(446, 52);
            this.SystemHelpBtn.Margin = new System.Windows.Forms.Padding(0);
            this.SystemHelpBtn.Name = "SystemHelpBtn";
            this.SystemHelpBtn.Padding = new System.Windows.Forms.Padding(1, 1, 2, 2);
            this.SystemHelpBtn.Size = new System.Drawing.Size(18, 18);
            this.SystemHelpBtn.TabIndex = 40;
            this.SystemHelpBtn.UseVisualStyleBackColor = true;
            // 
            // ExpanderBtn
            // 
            this.ExpanderBtn.FlatAppearance.BorderSize = 0;
            this.ExpanderBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ExpanderBtn.Image = global::Rallato.AccountAPI.Properties.Resources.DetailsExpanded;
            this.ExpanderBtn.Location = new System.Drawing.Point(17, 474);
            this.ExpanderBtn.Name = "ExpanderBtn";
            this.ExpanderBtn.Size = new System.Drawing.Size(30, 30);
            this.ExpanderBtn.TabIndex = 41;
            this.ExpanderBtn.UseVisualStyleBackColor = true;
            this.ExpanderBtn.Click += new System.EventHandler(this.ExpanderBtn_Click);
            // 
            // AllocateCreditBalanceForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CancelBtn;
            this.ClientSize = new System.Drawing.Size(938, 734);
            this.Controls.Add(this.ExpanderBtn);
            this.Controls.Add(this.SystemHelpBtn);
            this.Controls.Add(this.HelpBtn);
            this.Controls.Add(this.setupBtn);
            this.Controls.Add(this.selectArchivedBtn);
            this.Controls.Add(this.selectInactiveBtn);
            this.Controls.Add(this.CancelBtn);
            this.Controls.Add(this.OKPostBtn);
            this.Controls.Add(this.welvavelControl2);
            this.Controls.Add(this.TextBoxFamBalance);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.listBox1);
            this.Controls.Add(this.TextBoxOffsettingAdjTotal);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.ClearAllAdjustmentsBtn);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.PriorityToSelectedItemBtn);
            this.Controls.Add(this.FifoBtn);
            this.Controls.Add(this.GuarantorEstimateBtn);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.welvavelControl1);
            this.Controls.Add(this.TextBoxGuarEst);
            this.Controls.Add(this.TextBoxBalance);
            this.Controls.Add(this.dateTimePicker1);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.FamilyComboBox);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(954, 790);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(954, 400);
            this.Name = "AllocateCreditBalanceForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Allocate Credit Balances";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AllocateCreditBalanceForm_FormClosing);
            this.Load += new System.EventHandler(this.AllocateCreditBalanceForm_Load);
            this.Shown += new System.EventHandler(this.AllocateCreditBalanceForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.welvavelControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.welvavelControl2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.OkPostErrorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox FamilyComboBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.DateTimePicker dateTimePicker1;
        private System.Windows.Forms.TextBox TextBoxBalance;
        private System.Windows.Forms.TextBox TextBoxGuarEst;
        private Rallato.Controls.Welvavel.WelvavelControl welvavelControl1;
        private Rallato.Controls.Welvavel.OLVColumn olvColPatName;
        private Rallato.Controls.Welvavel.OLVColumn olvColProvider;
        private Rallato.Controls.Welvavel.OLVColumn olvColBalance;
        private Rallato.Controls.Welvavel.OLVColumn olvColGuarEst;
        private Rallato.Controls.Welvavel.OLVColumn olvColAdjustments;
        private Rallato.Controls.Welvavel.OLVColumn olvColNewBalance;
        private Rallato.Controls.Welvavel.OLVColumn olvColNewGuarEst;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button GuarantorEstimateBtn;
        private System.Windows.Forms.Button FifoBtn;
        private System.Windows.Forms.Button PriorityToSelectedItemBtn;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Button ClearAllAdjustmentsBtn;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox TextBoxOffsettingAdjTotal;
        private System.Windows.Forms.ListBox listBox1;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox TextBoxFamBalance;
        private Rallato.Controls.Welvavel.WelvavelControl welvavelControl2;
        private System.Windows.Forms.Button OKPostBtn;
        private System.Windows.Forms.Button CancelBtn;
        private System.Windows.Forms.Button selectInactiveBtn;
        private System.Windows.Forms.Button selectArchivedBtn;
        private System.Windows.Forms.Button setupBtn;
        private System.Windows.Forms.Button HelpBtn;
        private System.Windows.Forms.ToolTip InactiveProviderToolTip;
        private System.Windows.Forms.ToolTip ArchivedPatientsToolTip;
        private System.Windows.Forms.ToolTip toolTip3;
        private System.Windows.Forms.ToolTip toolTip4;
        private System.Windows.Forms.ErrorProvider OkPostErrorProvider;
        private Rallato.Controls.Welvavel.OLVColumn olvColProviderid;
        private Rallato.Controls.Welvavel.OLVColumn olvColCurrentAccountBalance;
        private Rallato.Controls.Welvavel.OLVColumn olvColNewAccountBalance;
        private System.Windows.Forms.ToolTip GuarantorEstimateToolTip;
        private System.Windows.Forms.Button SystemHelpBtn;
        private System.Windows.Forms.Button ExpanderBtn;
    }
}
