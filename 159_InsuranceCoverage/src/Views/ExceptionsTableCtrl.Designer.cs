namespace InsuranceCoverage.Views
{
	partial class ExceptionsTableCtrl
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

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.label1 = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.CopyFromTemplateButton = new Rallato.Controls.Core.Buttons.ExceptionsTemplateButton();
			this.AddButton = new Rallato.Controls.Core.Buttons.AddButton();
			this.EditButton = new Rallato.Controls.Core.Buttons.EditButton();
			this.Split3WayButton = new Rallato.Controls.Core.Buttons.SplitButton();
			this.CopySelectedExceptionButton = new Rallato.Controls.Core.Buttons.CopyButton();
			this.DeleteButton = new Rallato.Controls.Core.Buttons.DeleteButton();
			this.InvalidCellErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.copyFromInsuranceBtn = new Rallato.Controls.Core.Buttons.CopyButton();
			this.buttonCopySelectCarrier = new Rallato.Controls.Core.Buttons.CheveronButton();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.welvavelControl = new Rallato.Controls.Welvavel.WelvavelControl();
			this.BeginProcCol = new Rallato.Controls.Welvavel.OLVColumn();
			this.EndProcCol = new Rallato.Controls.Welvavel.OLVColumn();
			this.ServiceCol = new Rallato.Controls.Welvavel.OLVColumn();
			this.WaitingPeriodCol = new Rallato.Controls.Welvavel.OLVColumn();
			this.DowngradeCol = new Rallato.Controls.Welvavel.OLVColumn();
			this.DowngradeTypesCol = new Rallato.Controls.Welvavel.OLVColumn();
			this.AgeMaxCol = new Rallato.Controls.Welvavel.OLVColumn();
			this.AgeMinCol = new Rallato.Controls.Welvavel.OLVColumn();
			this.CoversOnlyCol = new Rallato.Controls.Welvavel.OLVColumn();
			this.FrequencyCol = new Rallato.Controls.Welvavel.OLVColumn();
			this.SharesFreqCol = new Rallato.Controls.Welvavel.OLVColumn();
			this.SameDayCol = new Rallato.Controls.Welvavel.OLVColumn();
			this.NoteCol = new Rallato.Controls.Welvavel.OLVColumn();
			this.InvisibleSortCol = new Rallato.Controls.Welvavel.OLVColumn();
			this.labelCopyFromCarrier = new System.Windows.Forms.Label();
			this.labelCopyFromInNetwork = new System.Windows.Forms.Label();
			this.searchBar1 = new Rallato.Controls.Welvavel.SearchBar();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.InvalidCellErrorProvider)).BeginInit();
			this.tableLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.welvavelControl)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(3, 6);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(93, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Exceptions &Table*";
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.Color.White;
			this.panel2.Controls.Add(this.CopyFromTemplateButton);
			this.panel2.Controls.Add(this.AddButton);
			this.panel2.Controls.Add(this.EditButton);
			this.panel2.Controls.Add(this.Split3WayButton);
			this.panel2.Controls.Add(this.CopySelectedExceptionButton);
			this.panel2.Controls.Add(this.DeleteButton);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(856, 3);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(26, 334);
			this.panel2.TabIndex = 1;
			// 
			// CopyFromTemplateButton
			// 
			this.CopyFromTemplateButton.BackColor = System.Drawing.SystemColors.Control;
			this.CopyFromTemplateButton.Location = new System.Drawing.Point(1, 155);
			this.CopyFromTemplateButton.Margin = new System.Windows.Forms.Padding(0);
			this.CopyFromTemplateButton.Name = "CopyFromTemplateButton";
			this.CopyFromTemplateButton.Size = new System.Drawing.Size(24, 24);
			this.CopyFromTemplateButton.TabIndex = 5;
			this.CopyFromTemplateButton.Text = "&P";
			this.toolTip1.SetToolTip(this.CopyFromTemplateButton, "Insert Exceptions Template (Alt+P)");
			this.CopyFromTemplateButton.UseVisualStyleBackColor = false;
			this.CopyFromTemplateButton.Click += new System.EventHandler(this.CopyFromTemplateButton_Click);
			// 
			// AddButton
			// 
			this.AddButton.Location = new System.Drawing.Point(0, 0);
			this.AddButton.Margin = new System.Windows.Forms.Padding(0);
			this.AddButton.Name = "AddButton";
			this.AddButton.Size = new System.Drawing.Size(24, 24);
			this.AddButton.TabIndex = 0;
			this.AddButton.Text = "&A";
			this.toolTip1.SetToolTip(this.AddButton, "Add Exception (Alt+A)");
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
			this.EditButton.TabIndex = 1;
			this.EditButton.Text = "&E";
			this.toolTip1.SetToolTip(this.EditButton, "Edit Selected Exception (Alt+E)");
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
			this.Split3WayButton.TabIndex = 2;
			this.Split3WayButton.Text = "&S";
			this.toolTip1.SetToolTip(this.Split3WayButton, "Split Selected Exception (Alt+S)");
			this.Split3WayButton.UseVisualStyleBackColor = true;
			this.Split3WayButton.Click += new System.EventHandler(this.Split3WayButton_Click);
			// 
			// CopySelectedExceptionButton
			// 
			this.CopySelectedExceptionButton.Enabled = false;
			this.CopySelectedExceptionButton.Location = new System.Drawing.Point(0, 72);
			this.CopySelectedExceptionButton.Margin = new System.Windows.Forms.Padding(0);
			this.CopySelectedExceptionButton.Name = "CopySelectedExceptionButton";
			this.CopySelectedExceptionButton.Size = new System.Drawing.Size(24, 24);
			this.CopySelectedExceptionButton.TabIndex = 3;
			this.CopySelectedExceptionButton.Text = "&y";
			this.toolTip1.SetToolTip(this.CopySelectedExceptionButton, "Copy Selected Exception (Alt+Y)");
			this.CopySelectedExceptionButton.UseVisualStyleBackColor = true;
			this.CopySelectedExceptionButton.Click += new System.EventHandler(this.split2WayButton_Click);
			// 
			// DeleteButton
			// 
			this.DeleteButton.Enabled = false;
			this.DeleteButton.Location = new System.Drawing.Point(0, 96);
			this.DeleteButton.Margin = new System.Windows.Forms.Padding(0);
			this.DeleteButton.Name = "DeleteButton";
			this.DeleteButton.Size = new System.Drawing.Size(24, 24);
			this.DeleteButton.TabIndex = 4;
			this.DeleteButton.Text = "&D";
			this.toolTip1.SetToolTip(this.DeleteButton, "Delete Selected Exception(s) (Alt+D)");
			this.DeleteButton.UseVisualStyleBackColor = true;
			this.DeleteButton.Click += new System.EventHandler(this.DeleteButton_Click);
			// 
			// InvalidCellErrorProvider
			// 
			this.InvalidCellErrorProvider.ContainerControl = this;
			// 
			// copyFromInsuranceBtn
			// 
			this.copyFromInsuranceBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.copyFromInsuranceBtn.Enabled = false;
			this.copyFromInsuranceBtn.Location = new System.Drawing.Point(858, 1);
			this.copyFromInsuranceBtn.Margin = new System.Windows.Forms.Padding(0);
			this.copyFromInsuranceBtn.Name = "copyFromInsuranceBtn";
			this.copyFromInsuranceBtn.Size = new System.Drawing.Size(24, 24);
			this.copyFromInsuranceBtn.TabIndex = 3;
			this.copyFromInsuranceBtn.Text = "&f";
			this.toolTip1.SetToolTip(this.copyFromInsuranceBtn, "Alt+F");
			this.copyFromInsuranceBtn.UseVisualStyleBackColor = true;
			this.copyFromInsuranceBtn.Click += new System.EventHandler(this.CopyFromInsuranceBtn_Click);
			// 
			// buttonCopySelectCarrier
			// 
			this.buttonCopySelectCarrier.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonCopySelectCarrier.Location = new System.Drawing.Point(858, 1);
			this.buttonCopySelectCarrier.Margin = new System.Windows.Forms.Padding(0);
			this.buttonCopySelectCarrier.Name = "buttonCopySelectCarrier";
			this.buttonCopySelectCarrier.Size = new System.Drawing.Size(24, 24);
			this.buttonCopySelectCarrier.TabIndex = 5;
			this.buttonCopySelectCarrier.Text = "&f";
			this.toolTip1.SetToolTip(this.buttonCopySelectCarrier, "Alt+F");
			this.buttonCopySelectCarrier.UseVisualStyleBackColor = true;
			this.buttonCopySelectCarrier.Click += new System.EventHandler(this.CopyFromInsuranceBtn_Click);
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
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 25);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 1;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 340F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(885, 340);
			this.tableLayoutPanel1.TabIndex = 0;
			// 
			// welvavelControl
			// 
			this.welvavelControl.AllColumns.Add(this.BeginProcCol);
			this.welvavelControl.AllColumns.Add(this.EndProcCol);
			this.welvavelControl.AllColumns.Add(this.ServiceCol);
			this.welvavelControl.AllColumns.Add(this.WaitingPeriodCol);
			this.welvavelControl.AllColumns.Add(this.DowngradeCol);
			this.welvavelControl.AllColumns.Add(this.DowngradeTypesCol);
			this.welvavelControl.AllColumns.Add(this.AgeMaxCol);
			this.welvavelControl.AllColumns.Add(this.AgeMinCol);
			this.welvavelControl.AllColumns.Add(this.CoversOnlyCol);
			this.welvavelControl.AllColumns.Add(this.FrequencyCol);
			this.welvavelControl.AllColumns.Add(this.SharesFreqCol);
			this.welvavelControl.AllColumns.Add(this.SameDayCol);
			this.welvavelControl.AllColumns.Add(this.NoteCol);
			this.welvavelControl.AllColumns.Add(this.InvisibleSortCol);
			this.welvavelControl.CellEditActivation = Rallato.Controls.Welvavel.ObjectListView.CellEditActivateMode.DoubleClick;
			this.welvavelControl.CellEditEnterChangesRows = true;
			this.welvavelControl.CellEditMaxLength = 100;
			this.welvavelControl.CellEditTabChangesRows = true;
			this.welvavelControl.CheckBoxes = false;
			this.welvavelControl.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.BeginProcCol,
			this.EndProcCol,
			this.ServiceCol,
			this.WaitingPeriodCol,
			this.DowngradeCol,
			this.DowngradeTypesCol,
			this.AgeMaxCol,
			this.AgeMinCol,
			this.CoversOnlyCol,
			this.FrequencyCol,
			this.SharesFreqCol,
			this.SameDayCol,
			this.NoteCol});
			this.welvavelControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.welvavelControl.FullRowSelect = true;
			this.welvavelControl.GrandTotalTextDefault = null;
			this.welvavelControl.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
			this.welvavelControl.HeaderWordWrap = true;
			this.welvavelControl.LastColumnFillsFreeSpace = true;
			this.welvavelControl.Location = new System.Drawing.Point(0, 0);
			this.welvavelControl.LowLevelScroll = new System.Drawing.Point(0, 0);
			this.welvavelControl.Margin = new System.Windows.Forms.Padding(0);
			this.welvavelControl.MultiRowSelect = true;
			this.welvavelControl.Name = "welvavelControl";
			this.welvavelControl.RowHeight = 21;
			this.welvavelControl.SelectColumnsOnRightClick = false;
			this.welvavelControl.SelectColumnsOnRightClickBehaviour = Rallato.Controls.Welvavel.ObjectListView.ColumnSelectBehaviour.None;
			this.welvavelControl.ShowCommandMenuOnRightClick = true;
			this.welvavelControl.ShowFilterMenuOnRightClick = false;
			this.welvavelControl.ShowGroups = false;
			this.welvavelControl.Size = new System.Drawing.Size(853, 340);
			this.welvavelControl.SubTotalTextDefault = null;
			this.welvavelControl.TabIndex = 0;
			this.welvavelControl.TileSize = new System.Drawing.Size(0, 0);
			this.welvavelControl.UseCellFormatEvents = true;
			this.welvavelControl.View = System.Windows.Forms.View.Details;
			this.welvavelControl.CellEditFinishing += new Rallato.Controls.Welvavel.CellEditEventHandler(this.welvavelControl_CellEditFinishing);
			this.welvavelControl.CellEditStarting += new Rallato.Controls.Welvavel.CellEditEventHandler(this.welvavelControl_CellEditStarting);
			this.welvavelControl.SelectionChanged += new System.EventHandler(this.welvavelControl_SelectionChanged);
			this.welvavelControl.FormatCell += new System.EventHandler<Rallato.Controls.Welvavel.FormatCellEventArgs>(this.welvavelControl_FormatCell);
			this.welvavelControl.CellToolTipShowing += new System.EventHandler<Rallato.Controls.Welvavel.ToolTipShowingEventArgs>(this.welvavelControl_CellToolTipShowing);
			// 
			// BeginProcCol
			// 
			this.BeginProcCol.AspectName = "BeginningProc";
			this.BeginProcCol.MinimumWidth = 55;
			this.BeginProcCol.Text = "Beg Proc";
			this.BeginProcCol.Width = 77;
			// 
			// EndProcCol
			// 
			this.EndProcCol.AspectName = "EndingProc";
			this.EndProcCol.MinimumWidth = 55;
			this.EndProcCol.Text = "End Proc";
			this.EndProcCol.Width = 77;
			// 
			// ServiceCol
			// 
			this.ServiceCol.AspectName = "ServiceDescription";
			this.ServiceCol.MinimumWidth = 55;
			this.ServiceCol.Text = "Service";
			this.ServiceCol.Width = 87;
			// 
			// WaitingPeriodCol
			// 
			this.WaitingPeriodCol.AspectName = "WaitingPeriodStr";
			this.WaitingPeriodCol.MinimumWidth = 3;
			this.WaitingPeriodCol.Text = "Waiting Period";
			// 
			// DowngradeCol
			// 
			this.DowngradeCol.AspectName = "DowngradeProc";
			this.DowngradeCol.MinimumWidth = 55;
			this.DowngradeCol.Text = "Downgrade Procedure";
			this.DowngradeCol.Width = 77;
			// 
			// DowngradeTypesCol
			// 
			this.DowngradeTypesCol.AspectName = "DowngradeTypes";
			this.DowngradeTypesCol.MinimumWidth = 55;
			this.DowngradeTypesCol.Text = "Downgrade Tooth Types";
			this.DowngradeTypesCol.Width = 77;
			// 
			// AgeMaxCol
			// 
			this.AgeMaxCol.AspectName = "AgeMax";
			this.AgeMaxCol.MinimumWidth = 3;
			this.AgeMaxCol.Text = "Age Max";
			this.AgeMaxCol.Width = 34;
			// 
			// AgeMinCol
			// 
			this.AgeMinCol.AspectName = "AgeMin";
			this.AgeMinCol.MinimumWidth = 3;
			this.AgeMinCol.Text = "Age Min";
			this.AgeMinCol.Width = 32;
			// 
			// CoversOnlyCol
			// 
			this.CoversOnlyCol.AspectName = "CoversOnlyStr";
			this.CoversOnlyCol.MinimumWidth = 3;
			this.CoversOnlyCol.Text = "Covers Only Tooth Type";
			this.CoversOnlyCol.Width = 71;
			// 
			// FrequencyCol
			// 
			this.FrequencyCol.AspectName = "FrequencyStr";
			this.FrequencyCol.MinimumWidth = 3;
			this.FrequencyCol.Text = "Frequency Limits";
			this.FrequencyCol.Width = 96;
			// 
			// SharesFreqCol
			// 
			this.SharesFreqCol.AspectName = "SharesFreqStr";
			this.SharesFreqCol.MinimumWidth = 3;
			this.SharesFreqCol.Text = "Shares Freq?";
			this.SharesFreqCol.Width = 47;
			// 
			// SameDayCol
			// 
			this.SameDayCol.AspectName = "SameDayStr";
			this.SameDayCol.MinimumWidth = 3;
			this.SameDayCol.Text = "Same Day?";
			this.SameDayCol.Width = 40;
			// 
			// NoteCol
			// 
			this.NoteCol.AspectName = "Note";
			this.NoteCol.FillsFreeSpace = true;
			this.NoteCol.MinimumWidth = 3;
			this.NoteCol.Text = "Exception Note";
			this.NoteCol.Width = 74;
			// 
			// InvisibleSortCol
			// 
			this.InvisibleSortCol.AspectName = "SortValue";
			this.InvisibleSortCol.DisplayIndex = 13;
			this.InvisibleSortCol.IsVisible = false;
			this.InvisibleSortCol.MaximumWidth = 0;
			this.InvisibleSortCol.MinimumWidth = 0;
			this.InvisibleSortCol.Text = "";
			this.InvisibleSortCol.Width = 0;
			// 
			// labelCopyFromCarrier
			// 
			this.labelCopyFromCarrier.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.labelCopyFromCarrier.AutoSize = true;
			this.labelCopyFromCarrier.Location = new System.Drawing.Point(671, 6);
			this.labelCopyFromCarrier.Name = "labelCopyFromCarrier";
			this.labelCopyFromCarrier.Size = new System.Drawing.Size(179, 13);
			this.labelCopyFromCarrier.TabIndex = 4;
			this.labelCopyFromCarrier.Text = "Select Insurance Plan to Copy From:";
			// 
			// labelCopyFromInNetwork
			// 
			this.labelCopyFromInNetwork.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.labelCopyFromInNetwork.AutoSize = true;
			this.labelCopyFromInNetwork.Location = new System.Drawing.Point(671, 6);
			this.labelCopyFromInNetwork.Name = "labelCopyFromInNetwork";
			this.labelCopyFromInNetwork.Size = new System.Drawing.Size(170, 13);
			this.labelCopyFromInNetwork.TabIndex = 2;
			this.labelCopyFromInNetwork.Text = "Copy From In-Network Exceptions:";
			// 
			// searchBar1
			// 
			this.searchBar1.BoundControl = this.welvavelControl;
			this.searchBar1.ClearSelectionOnSearch = true;
			this.searchBar1.CueText = "Search";
			this.searchBar1.Location = new System.Drawing.Point(117, 2);
			this.searchBar1.Name = "searchBar1";
			this.searchBar1.Size = new System.Drawing.Size(175, 21);
			this.searchBar1.TabIndex = 1;
			// 
			// ExceptionsTableCtrl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.searchBar1);
			this.Controls.Add(this.labelCopyFromInNetwork);
			this.Controls.Add(this.copyFromInsuranceBtn);
			this.Controls.Add(this.labelCopyFromCarrier);
			this.Controls.Add(this.buttonCopySelectCarrier);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.tableLayoutPanel1);
			this.Name = "ExceptionsTableCtrl";
			this.Size = new System.Drawing.Size(888, 368);
			this.panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.InvalidCellErrorProvider)).EndInit();
			this.tableLayoutPanel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.welvavelControl)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Label label1;
		private Rallato.Controls.Welvavel.OLVColumn InvisibleSortCol;
		private Rallato.Controls.Welvavel.OLVColumn BeginProcCol;
		private Rallato.Controls.Welvavel.OLVColumn EndProcCol;
		private Rallato.Controls.Welvavel.OLVColumn ServiceCol;
		private Rallato.Controls.Welvavel.OLVColumn WaitingPeriodCol;
		private Rallato.Controls.Welvavel.OLVColumn DowngradeCol;
		private Rallato.Controls.Welvavel.OLVColumn AgeMaxCol;
		private Rallato.Controls.Welvavel.OLVColumn AgeMinCol;
		private Rallato.Controls.Welvavel.OLVColumn CoversOnlyCol;
		private Rallato.Controls.Welvavel.OLVColumn FrequencyCol;
		private Rallato.Controls.Welvavel.OLVColumn SharesFreqCol;
		private Rallato.Controls.Welvavel.OLVColumn SameDayCol;
		private Rallato.Controls.Welvavel.OLVColumn NoteCol;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.ErrorProvider InvalidCellErrorProvider;
		private System.Windows.Forms.ToolTip toolTip1;
		private Rallato.Controls.Welvavel.OLVColumn DowngradeTypesCol;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private Rallato.Controls.Welvavel.WelvavelControl welvavelControl;
		private Rallato.Controls.Core.Buttons.AddButton AddButton;
		private Rallato.Controls.Core.Buttons.EditButton EditButton;
		private Rallato.Controls.Core.Buttons.SplitButton Split3WayButton;
		private Rallato.Controls.Core.Buttons.DeleteButton DeleteButton;
		private Rallato.Controls.Core.Buttons.CopyButton CopySelectedExceptionButton;
		private Rallato.Controls.Core.Buttons.CheveronButton buttonCopySelectCarrier;
		private System.Windows.Forms.Label labelCopyFromCarrier;
		private Rallato.Controls.Core.Buttons.CopyButton copyFromInsuranceBtn;
		private System.Windows.Forms.Label labelCopyFromInNetwork;
		private Rallato.Controls.Core.Buttons.ExceptionsTemplateButton CopyFromTemplateButton;
		private Rallato.Controls.Welvavel.SearchBar searchBar1;
	}
}
