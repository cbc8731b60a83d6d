namespace Rallato.AccountAPI.Payments.Views
{
  partial class SplitPaymentView
  {
    private System.ComponentModel.IContainer components;

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      Rallato.Controls.Welvavel.CellEditKeyEngine cellEditKeyEngine1 = new Rallato.Controls.Welvavel.CellEditKeyEngine();
      Rallato.Controls.Welvavel.CellEditKeyEngine cellEditKeyEngine2 = new Rallato.Controls.Welvavel.CellEditKeyEngine();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SplitPaymentView));
      this.label2 = new System.Windows.Forms.Label();
      this._remainingAmountTextBox = new System.Windows.Forms.TextBox();
      this._changePriorityButton = new System.Windows.Forms.Button();
      this.labelProviderBalance = new System.Windows.Forms.Label();
      this.label3 = new System.Windows.Forms.Label();
      this._providersList = new Rallato.Controls.Welvavel.WelvavelControl();
      this._providersListProviderIdColumn = new Rallato.Controls.Welvavel.OLVColumn();
      this._providersListAccountBalanceColumn = new Rallato.Controls.Welvavel.OLVColumn();
      this._providersListNewBalanceColumn = new Rallato.Controls.Welvavel.OLVColumn();
      this._paymentsList = new Rallato.Controls.Welvavel.WelvavelControl();
      this.olvColumnPatName = new Rallato.Controls.Welvavel.OLVColumn();
      this.olvColumnProvId = new Rallato.Controls.Welvavel.OLVColumn();
      this.olvColumnBalance = new Rallato.Controls.Welvavel.OLVColumn();
      this.olvColumnEst = new Rallato.Controls.Welvavel.OLVColumn();
      this.olvColumnPayAmt = new Rallato.Controls.Welvavel.OLVColumn();
      this.rallatoErrorProvider1 = new Rallato.Controls.Core.Misc.RallatoErrorProvider(this.components);
      this.rallatoErrorProvider2 = new Rallato.Controls.Core.Misc.RallatoErrorProvider(this.components);
      this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
      this.panel1 = new System.Windows.Forms.Panel();
      ((System.ComponentModel.ISupportInitialize)(this._providersList)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._paymentsList)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.rallatoErrorProvider1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.rallatoErrorProvider2)).BeginInit();
      this.tableLayoutPanel1.SuspendLayout();
      this.panel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // label2
      // 
      this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(238, 7);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(99, 13);
      this.label2.TabIndex = 46;
      this.label2.Text = "Remaining Amount:";
      // 
      // _remainingAmountTextBox
      // 
      this._remainingAmountTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this._remainingAmountTextBox.Location = new System.Drawing.Point(340, 4);
      this._remainingAmountTextBox.Name = "_remainingAmountTextBox";
      this._remainingAmountTextBox.ReadOnly = true;
      this._remainingAmountTextBox.Size = new System.Drawing.Size(69, 20);
      this._remainingAmountTextBox.TabIndex = 45;
      this._remainingAmountTextBox.Text = "0.00";
      this._remainingAmountTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // _changePriorityButton
      // 
      this._changePriorityButton.AutoSize = true;
      this._changePriorityButton.Location = new System.Drawing.Point(-1, 2);
      this._changePriorityButton.Name = "_changePriorityButton";
      this._changePriorityButton.Size = new System.Drawing.Size(207, 23);
      this._changePriorityButton.TabIndex = 43;
      this._changePriorityButton.Text = "Gi&ve payment priority to selected item";
      this._changePriorityButton.UseVisualStyleBackColor = true;
      this._changePriorityButton.Click += new System.EventHandler(this.OnChangePriorityButtonClick);
      // 
      // labelProviderBalance
      // 
      this.labelProviderBalance.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.labelProviderBalance.AutoSize = true;
      this.labelProviderBalance.Location = new System.Drawing.Point(-1, 36);
      this.labelProviderBalance.Name = "labelProviderBalance";
      this.labelProviderBalance.Size = new System.Drawing.Size(128, 13);
      this.labelProviderBalance.TabIndex = 48;
      this.labelProviderBalance.Text = "Family Provider Balance&s:";
      // 
      // label3
      // 
      this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.label3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.label3.Location = new System.Drawing.Point(0, 31);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(412, 1);
      this.label3.TabIndex = 51;
      // 
      // _providersList
      // 
      this._providersList.AllColumns.Add(this._providersListProviderIdColumn);
      this._providersList.AllColumns.Add(this._providersListAccountBalanceColumn);
      this._providersList.AllColumns.Add(this._providersListNewBalanceColumn);
      this._providersList.AllowColumnReorder = true;
      this._providersList.AlternateRowBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(241)))), ((int)(((byte)(243)))));
      this._providersList.CellEditEnterChangesRows = true;
      this._providersList.CellEditKeyEngine = cellEditKeyEngine1;
      this._providersList.CheckBoxes = false;
      this._providersList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._providersListProviderIdColumn,
            this._providersListAccountBalanceColumn,
            this._providersListNewBalanceColumn});
      this._providersList.Dock = System.Windows.Forms.DockStyle.Fill;
      this._providersList.FocusedItem = null;
      this._providersList.FullRowSelect = true;
      this._providersList.GrandTotalTextDefault = null;
      this._providersList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
      this._providersList.HighlightBackgroundColor = System.Drawing.SystemColors.Highlight;
      this._providersList.HighlightForegroundColor = System.Drawing.SystemColors.HighlightText;
      this._providersList.Location = new System.Drawing.Point(1, 242);
      this._providersList.Margin = new System.Windows.Forms.Padding(1);
      this._providersList.MultiRowSelect = false;
      this._providersList.Name = "_providersList";
      this._providersList.RowHeight = -1;
      this._providersList.ShowCommandMenuOnRightClick = true;
      this._providersList.ShowGroups = false;
      this._providersList.Size = new System.Drawing.Size(409, 112);
      this._providersList.SubTotalTextDefault = null;
      this._providersList.TabIndex = 49;
      this._providersList.TileSize = new System.Drawing.Size(0, 0);
      this._providersList.UnfocusedHighlightBackgroundColor = System.Drawing.SystemColors.Highlight;
      this._providersList.UnfocusedHighlightForegroundColor = System.Drawing.SystemColors.HighlightText;
      this._providersList.UseAlternatingBackColors = true;
      this._providersList.UseCellFormatEvents = true;
      this._providersList.View = System.Windows.Forms.View.Details;
      this._providersList.FormatCell += new System.EventHandler<Rallato.Controls.Welvavel.FormatCellEventArgs>(this.OnPaymentListCellFormat);
      this._providersList.CellToolTipShowing += new System.EventHandler<Rallato.Controls.Welvavel.ToolTipShowingEventArgs>(this.OnProvidersListCellToolTipShowing);
      // 
      // _providersListProviderIdColumn
      // 
      this._providersListProviderIdColumn.AspectName = "ProviderId";
      this._providersListProviderIdColumn.IsEditable = false;
      this._providersListProviderIdColumn.MinimumWidth = 3;
      this._providersListProviderIdColumn.Text = "Provider";
      this._providersListProviderIdColumn.Width = 90;
      // 
      // _providersListAccountBalanceColumn
      // 
      this._providersListAccountBalanceColumn.AspectName = "AccountBalance";
      this._providersListAccountBalanceColumn.AspectToStringFormat = "{0:0.00}";
      this._providersListAccountBalanceColumn.MinimumWidth = 3;
      this._providersListAccountBalanceColumn.Text = "Current Account Balance";
      this._providersListAccountBalanceColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this._providersListAccountBalanceColumn.Width = 140;
      // 
      // _providersListNewBalanceColumn
      // 
      this._providersListNewBalanceColumn.AspectName = "NewBalance";
      this._providersListNewBalanceColumn.AspectToStringFormat = "{0:0.00}";
      this._providersListNewBalanceColumn.FillsFreeSpace = true;
      this._providersListNewBalanceColumn.MinimumWidth = 3;
      this._providersListNewBalanceColumn.Text = "New Account Balance";
      this._providersListNewBalanceColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this._providersListNewBalanceColumn.Width = 175;
      // 
      // _paymentsList
      // 
      this._paymentsList.AllColumns.Add(this.olvColumnPatName);
      this._paymentsList.AllColumns.Add(this.olvColumnProvId);
      this._paymentsList.AllColumns.Add(this.olvColumnBalance);
      this._paymentsList.AllColumns.Add(this.olvColumnEst);
      this._paymentsList.AllColumns.Add(this.olvColumnPayAmt);
      this._paymentsList.AllowColumnReorder = true;
      this._paymentsList.AlternateRowBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(241)))), ((int)(((byte)(243)))));
      this._paymentsList.CellEditActivation = Rallato.Controls.Welvavel.ObjectListView.CellEditActivateMode.DoubleClick;
      this._paymentsList.CellEditEnterChangesRows = true;
      this._paymentsList.CellEditKeyEngine = cellEditKeyEngine2;
      this._paymentsList.CellEditMaxLength = 10;
      this._paymentsList.CellEditTabChangesRows = true;
      this._paymentsList.CheckBoxes = false;
      this._paymentsList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvColumnPatName,
            this.olvColumnProvId,
            this.olvColumnBalance,
            this.olvColumnEst,
            this.olvColumnPayAmt});
      this._paymentsList.Dock = System.Windows.Forms.DockStyle.Fill;
      this._paymentsList.FocusedItem = null;
      this._paymentsList.FullRowSelect = true;
      this._paymentsList.GrandTotalTextDefault = null;
      this._paymentsList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
      this._paymentsList.HighlightBackgroundColor = System.Drawing.SystemColors.Highlight;
      this._paymentsList.HighlightForegroundColor = System.Drawing.SystemColors.HighlightText;
      this._paymentsList.Location = new System.Drawing.Point(1, 1);
      this._paymentsList.Margin = new System.Windows.Forms.Padding(1);
      this._paymentsList.MultiRowSelect = true;
      this._paymentsList.Name = "_paymentsList";
      this._paymentsList.RowHeight = -1;
      this._paymentsList.ShowCommandMenuOnRightClick = true;
      this._paymentsList.ShowGroups = true;
      this._paymentsList.Size = new System.Drawing.Size(409, 188);
      this._paymentsList.SubTotalTextDefault = null;
      this._paymentsList.TabIndex = 40;
      this._paymentsList.TileSize = new System.Drawing.Size(0, 0);
      this._paymentsList.UnfocusedHighlightBackgroundColor = System.Drawing.SystemColors.Highlight;
      this._paymentsList.UnfocusedHighlightForegroundColor = System.Drawing.SystemColors.HighlightText;
      this._paymentsList.UseAlternatingBackColors = true;
      this._paymentsList.UseCellFormatEvents = true;
      this._paymentsList.View = System.Windows.Forms.View.Details;
      this._paymentsList.FormatCell += new System.EventHandler<Rallato.Controls.Welvavel.FormatCellEventArgs>(this.OnPaymentsListFormatCell);
      this._paymentsList.GroupTaskClicked += new System.EventHandler<Rallato.Controls.Welvavel.GroupTaskClickedEventArgs>(this.OnPaymentsGroupTaskClicked);
      this._paymentsList.AboutToCreateGroups += new System.EventHandler<Rallato.Controls.Welvavel.CreateGroupsEventArgs>(this.OnPaymentsListAboutToCreateGroups);
      this._paymentsList.CellToolTipShowing += new System.EventHandler<Rallato.Controls.Welvavel.ToolTipShowingEventArgs>(this.OnPaymentsListCellToolTipShowing);
      // 
      // olvColumnPatName
      // 
      this.olvColumnPatName.AspectName = "PatientName";
      this.olvColumnPatName.IsEditable = false;
      this.olvColumnPatName.MinimumWidth = 3;
      this.olvColumnPatName.Text = "Patient";
      this.olvColumnPatName.ToolTipText = "";
      this.olvColumnPatName.Width = 150;
      // 
      // olvColumnProvId
      // 
      this.olvColumnProvId.AspectName = "ProviderId";
      this.olvColumnProvId.IsEditable = false;
      this.olvColumnProvId.MinimumWidth = 3;
      this.olvColumnProvId.Text = "Provider";
      // 
      // olvColumnBalance
      // 
      this.olvColumnBalance.AspectName = "Balance";
      this.olvColumnBalance.AspectToStringFormat = "{0:0.00}";
      this.olvColumnBalance.Groupable = false;
      this.olvColumnBalance.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.olvColumnBalance.IsEditable = false;
      this.olvColumnBalance.MinimumWidth = 3;
      this.olvColumnBalance.Sortable = false;
      this.olvColumnBalance.Text = "Balance";
      this.olvColumnBalance.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.olvColumnBalance.Width = 100;
      // 
      // olvColumnEst
      // 
      this.olvColumnEst.AspectName = "Estimate";
      this.olvColumnEst.AspectToStringFormat = "{0:0.00}";
      this.olvColumnEst.Groupable = false;
      this.olvColumnEst.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.olvColumnEst.IsEditable = false;
      this.olvColumnEst.MinimumWidth = 3;
      this.olvColumnEst.Sortable = false;
      this.olvColumnEst.Text = "Guar Est";
      this.olvColumnEst.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // olvColumnPayAmt
      // 
      this.olvColumnPayAmt.AspectName = "Amount";
      this.olvColumnPayAmt.AspectToStringFormat = "{0:0.00}";
      this.olvColumnPayAmt.FillsFreeSpace = true;
      this.olvColumnPayAmt.Groupable = false;
      this.olvColumnPayAmt.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.olvColumnPayAmt.MinimumWidth = 3;
      this.olvColumnPayAmt.Sortable = false;
      this.olvColumnPayAmt.Text = "Pay";
      this.olvColumnPayAmt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.olvColumnPayAmt.Width = 35;
      this.olvColumnPayAmt.ValueChanged += new System.EventHandler<Rallato.Controls.Welvavel.ValueChangedEventArgs>(this.OnPaymentValueEdited);
      // 
      // rallatoErrorProvider1
      // 
      this.rallatoErrorProvider1.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
      this.rallatoErrorProvider1.ContainerControl = this;
      this.rallatoErrorProvider1.Icon = ((System.Drawing.Icon)(resources.GetObject("rallatoErrorProvider1.Icon")));
      // 
      // rallatoErrorProvider2
      // 
      this.rallatoErrorProvider2.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
      this.rallatoErrorProvider2.ContainerControl = this;
      this.rallatoErrorProvider2.Icon = ((System.Drawing.Icon)(resources.GetObject("rallatoErrorProvider2.Icon")));
      // 
      // tableLayoutPanel1
      // 
      this.tableLayoutPanel1.ColumnCount = 1;
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel1.Controls.Add(this._paymentsList, 0, 0);
      this.tableLayoutPanel1.Controls.Add(this._providersList, 0, 2);
      this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 1);
      this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      this.tableLayoutPanel1.RowCount = 3;
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 62.5F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 51F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 37.5F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
      this.tableLayoutPanel1.Size = new System.Drawing.Size(411, 355);
      this.tableLayoutPanel1.TabIndex = 52;
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this._remainingAmountTextBox);
      this.panel1.Controls.Add(this.label2);
      this.panel1.Controls.Add(this.labelProviderBalance);
      this.panel1.Controls.Add(this.label3);
      this.panel1.Controls.Add(this._changePriorityButton);
      this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panel1.Location = new System.Drawing.Point(1, 191);
      this.panel1.Margin = new System.Windows.Forms.Padding(1);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(409, 49);
      this.panel1.TabIndex = 50;
      // 
      // SplitPaymentView
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.tableLayoutPanel1);
      this.Name = "SplitPaymentView";
      this.Size = new System.Drawing.Size(411, 355);
      ((System.ComponentModel.ISupportInitialize)(this._providersList)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._paymentsList)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.rallatoErrorProvider1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.rallatoErrorProvider2)).EndInit();
      this.tableLayoutPanel1.ResumeLayout(false);
      this.panel1.ResumeLayout(false);
      this.panel1.PerformLayout();
      this.ResumeLayout(false);
    }

    private Rallato.Controls.Welvavel.WelvavelControl _paymentsList;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.TextBox _remainingAmountTextBox;
    private System.Windows.Forms.Button _changePriorityButton;
    private Rallato.Controls.Welvavel.OLVColumn olvColumnPatName;
    private Rallato.Controls.Welvavel.OLVColumn olvColumnProvId;
    private Rallato.Controls.Welvavel.OLVColumn olvColumnBalance;
    private Rallato.Controls.Welvavel.OLVColumn olvColumnEst;
    private Rallato.Controls.Welvavel.OLVColumn olvColumnPayAmt;
    private Rallato.Controls.Core.Misc.RallatoErrorProvider rallatoErrorProvider1;
    private Rallato.Controls.Core.Misc.RallatoErrorProvider rallatoErrorProvider2;
    private Rallato.Controls.Welvavel.WelvavelControl _providersList;
    private Rallato.Controls.Welvavel.OLVColumn _providersListProviderIdColumn;
    private Rallato.Controls.Welvavel.OLVColumn _providersListAccountBalanceColumn;
    private Rallato.Controls.Welvavel.OLVColumn _providersListNewBalanceColumn;
    private System.Windows.Forms.Label labelProviderBalance;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    private System.Windows.Forms.Panel panel1;
  }
}
