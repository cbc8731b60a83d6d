using System;
using System.Drawing;
using System.Windows.Forms;

namespace FamilyEdit.Controls
{
	partial class EditFamilyCtl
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditFamilyCtl));
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.MoveFamilyBtn = new System.Windows.Forms.Button();
			this.Family2Lbl = new System.Windows.Forms.Label();
			this.Family1Lbl = new System.Windows.Forms.Label();
			this.ClearAllFamily1SelectionBtn = new System.Windows.Forms.Button();
			this.ClearAllFamily2SelectionBtn = new System.Windows.Forms.Button();
			this.SelectFamily2Btn = new System.Windows.Forms.Button();
			this.Family1Panel = new System.Windows.Forms.FlowLayoutPanel();
			this.MoveBtnPanel = new System.Windows.Forms.Panel();
			this.MergeBtnPanel = new System.Windows.Forms.Panel();
			this.MergeBtn = new System.Windows.Forms.Button();
			this.MoveErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this.Family2Panel = new System.Windows.Forms.FlowLayoutPanel();
			this.UndoAllPanel = new System.Windows.Forms.Panel();
			this.ResetBtn = new System.Windows.Forms.Button();
			this.SetHofHPanel = new System.Windows.Forms.Panel();
			this.SetFamily2HofHBtn = new System.Windows.Forms.Button();
			this.HoHErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this.HoHErrorTimer = new System.Windows.Forms.Timer(this.components);
			this.HoHErrorProviderPanel = new System.Windows.Forms.Panel();
			this.MergeErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this.OpenClaimsErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this.tableLayoutPanel1.SuspendLayout();
			this.MoveBtnPanel.SuspendLayout();
			this.MergeBtnPanel.SuspendLayout();
			this.UndoAllPanel.SuspendLayout();
			this.SetHofHPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.MoveErrorProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.HoHErrorProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.MergeErrorProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.OpenClaimsErrorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// HoHErrorTimer
			// 
			this.HoHErrorTimer.Enabled = true;
			this.HoHErrorTimer.Interval = 4000;
			this.HoHErrorTimer.Tick += new System.EventHandler(this.HoHErrorTimer_Tick);
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 13;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 8F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 231F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 74F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 116F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 99F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 237F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 73F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 106F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 101F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 17F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel1.Controls.Add(this.MoveBtnPanel, 4, 3);
			this.tableLayoutPanel1.Controls.Add(this.Family1Lbl, 1, 1);
			this.tableLayoutPanel1.Controls.Add(this.Family1Panel, 1, 2);
			this.tableLayoutPanel1.Controls.Add(this.MergeBtnPanel, 4, 4);
			this.tableLayoutPanel1.Controls.Add(this.Family2Panel, 6, 2);
			this.tableLayoutPanel1.Controls.Add(this.UndoAllPanel, 4, 6);
			this.tableLayoutPanel1.Controls.Add(this.SetHofHPanel, 4, 5);
			this.tableLayoutPanel1.Controls.Add(this.HoHErrorProviderPanel, 4, 2);
			this.tableLayoutPanel1.Controls.Add(this.Family2Lbl, 6, 1);
			this.tableLayoutPanel1.Controls.Add(this.ClearAllFamily1SelectionBtn, 3, 1);
			this.tableLayoutPanel1.Controls.Add(this.ClearAllFamily2SelectionBtn, 8, 1);
			this.tableLayoutPanel1.Controls.Add(this.SelectFamily2Btn, 7, 1);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 8;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 4F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 120F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 33F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 33F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 67F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 155F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(1003, 449);
			this.tableLayoutPanel1.TabIndex = 0;
			// 
			// MoveFamilyBtn
			// 
			this.MoveFamilyBtn.BackColor = System.Drawing.SystemColors.ControlLight;
			this.MoveFamilyBtn.Dock = System.Windows.Forms.DockStyle.Fill;
			this.MoveFamilyBtn.Enabled = false;
			this.MoveFamilyBtn.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlLight;
			this.MoveFamilyBtn.FlatAppearance.BorderSize = 0;
			this.MoveFamilyBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.MoveFamilyBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.MoveFamilyBtn.ForeColor = System.Drawing.SystemColors.GrayText;
			this.MoveErrorProvider.SetIconAlignment(this.MoveFamilyBtn, System.Windows.Forms.ErrorIconAlignment.TopRight);
			this.MoveFamilyBtn.Location = new System.Drawing.Point(0, 0);
			this.MoveFamilyBtn.Margin = new System.Windows.Forms.Padding(0);
			this.MoveFamilyBtn.Name = "MoveFamilyBtn";
			this.MoveFamilyBtn.Size = new System.Drawing.Size(82, 25);
			this.MoveFamilyBtn.TabIndex = 14;
			this.MoveFamilyBtn.Text = "Move >>";
			this.MoveFamilyBtn.UseVisualStyleBackColor = false;
			this.MoveFamilyBtn.Click += new System.EventHandler(this.MoveFamilyBtn_Click);
			// 
			// Family2Lbl
			// 
			this.Family2Lbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.Family2Lbl.AutoSize = true;
			this.Family2Lbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Family2Lbl.Location = new System.Drawing.Point(541, 16);
			this.Family2Lbl.Name = "Family2Lbl";
			this.Family2Lbl.Size = new System.Drawing.Size(85, 15);
			this.Family2Lbl.TabIndex = 10;
			this.Family2Lbl.Text = "New Family:";
			// 
			// Family1Lbl
			// 
			this.Family1Lbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.Family1Lbl.AutoSize = true;
			this.Family1Lbl.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.Family1Lbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Family1Lbl.Location = new System.Drawing.Point(11, 16);
			this.Family1Lbl.Name = "Family1Lbl";
			this.Family1Lbl.Size = new System.Drawing.Size(65, 15);
			this.Family1Lbl.TabIndex = 2;
			this.Family1Lbl.Text = "Family 1:";
			// 
			// ClearAllFamily1SelectionBtn
			// 
			this.ClearAllFamily1SelectionBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.ClearAllFamily1SelectionBtn.BackColor = System.Drawing.SystemColors.ControlLight;
			this.ClearAllFamily1SelectionBtn.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlLight;
			this.ClearAllFamily1SelectionBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.ClearAllFamily1SelectionBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ClearAllFamily1SelectionBtn.ForeColor = System.Drawing.SystemColors.GrayText;
			this.ClearAllFamily1SelectionBtn.Location = new System.Drawing.Point(326, 4);
			this.ClearAllFamily1SelectionBtn.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.ClearAllFamily1SelectionBtn.Name = "ClearAllFamily1SelectionBtn";
			this.ClearAllFamily1SelectionBtn.Size = new System.Drawing.Size(100, 27);
			this.ClearAllFamily1SelectionBtn.TabIndex = 12;
			this.ClearAllFamily1SelectionBtn.Text = "Clear Selected";
			this.ClearAllFamily1SelectionBtn.UseVisualStyleBackColor = false;
			this.ClearAllFamily1SelectionBtn.Click += new System.EventHandler(this.ClearAllFamily1SelectionBtn_Click);
			// 
			// ClearAllFamily2SelectionBtn
			// 
			this.ClearAllFamily2SelectionBtn.BackColor = System.Drawing.SystemColors.ControlLight;
			this.ClearAllFamily2SelectionBtn.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlLight;
			this.ClearAllFamily2SelectionBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.ClearAllFamily2SelectionBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ClearAllFamily2SelectionBtn.ForeColor = System.Drawing.SystemColors.GrayText;
			this.ClearAllFamily2SelectionBtn.Location = new System.Drawing.Point(851, 4);
			this.ClearAllFamily2SelectionBtn.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.ClearAllFamily2SelectionBtn.Name = "ClearAllFamily2SelectionBtn";
			this.ClearAllFamily2SelectionBtn.Size = new System.Drawing.Size(100, 27);
			this.ClearAllFamily2SelectionBtn.TabIndex = 13;
			this.ClearAllFamily2SelectionBtn.Text = "Clear Selected";
			this.ClearAllFamily2SelectionBtn.UseVisualStyleBackColor = false;
			this.ClearAllFamily2SelectionBtn.Click += new System.EventHandler(this.ClearAllFamily2SelectionBtn_Click);
			// 
			// SelectFamily2Btn
			// 
			this.SelectFamily2Btn.BackColor = System.Drawing.SystemColors.ControlLight;
			this.SelectFamily2Btn.Dock = System.Windows.Forms.DockStyle.Right;
			this.SelectFamily2Btn.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlLight;
			this.SelectFamily2Btn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.SelectFamily2Btn.Image = ((System.Drawing.Image)(resources.GetObject("SelectFamily2Btn.Image")));
			this.SelectFamily2Btn.Location = new System.Drawing.Point(821, 4);
			this.SelectFamily2Btn.Margin = new System.Windows.Forms.Padding(0);
			this.SelectFamily2Btn.Name = "SelectFamily2Btn";
			this.SelectFamily2Btn.Size = new System.Drawing.Size(27, 27);
			this.SelectFamily2Btn.TabIndex = 11;
			this.SelectFamily2Btn.UseVisualStyleBackColor = false;
			this.SelectFamily2Btn.Click += new System.EventHandler(this.SelectFamily2Btn_Click);
			this.SelectFamily2Btn.MouseLeave += new System.EventHandler(this.SelectFamily2Btn_MouseLeave);
			this.SelectFamily2Btn.MouseHover += new System.EventHandler(this.SelectFamily2Btn_MouseEnter);
			// 
			// Family1Panel
			// 
			this.Family1Panel.AutoScroll = true;
			this.Family1Panel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tableLayoutPanel1.SetColumnSpan(this.Family1Panel, 3);
			this.Family1Panel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
			this.Family1Panel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Family1Panel.Location = new System.Drawing.Point(11, 34);
			this.Family1Panel.Name = "Family1Panel";
			this.tableLayoutPanel1.SetRowSpan(this.Family1Panel, 5);
			this.Family1Panel.Size = new System.Drawing.Size(414, 402);
			this.Family1Panel.TabIndex = 0;
			this.Family1Panel.WrapContents = false;
			// 
			// MoveBtnPanel
			// 
			this.MoveBtnPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.MoveBtnPanel.BackColor = System.Drawing.SystemColors.ControlLight;
			this.MoveBtnPanel.Controls.Add(this.MoveFamilyBtn);
			this.MoveBtnPanel.Location = new System.Drawing.Point(443, 156);
			this.MoveBtnPanel.Name = "MoveBtnPanel";
			this.MoveBtnPanel.Size = new System.Drawing.Size(82, 25);
			this.MoveBtnPanel.TabIndex = 7;
			// 
			// MergeBtnPanel
			// 
			this.MergeBtnPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.MergeBtnPanel.Controls.Add(this.MergeBtn);
			this.MergeBtnPanel.Location = new System.Drawing.Point(443, 189);
			this.MergeBtnPanel.Name = "MergeBtnPanel";
			this.MergeBtnPanel.Size = new System.Drawing.Size(82, 25);
			this.MergeBtnPanel.TabIndex = 8;
			// 
			// MergeBtn
			// 
			this.MergeBtn.BackColor = System.Drawing.SystemColors.ControlLight;
			this.MergeBtn.Dock = System.Windows.Forms.DockStyle.Fill;
			this.MergeBtn.Enabled = false;
			this.MergeBtn.FlatAppearance.BorderSize = 0;
			this.MergeBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.MergeBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.MergeBtn.ForeColor = System.Drawing.SystemColors.GrayText;
			this.MergeBtn.Location = new System.Drawing.Point(0, 0);
			this.MergeBtn.Name = "MergeBtn";
			this.MergeBtn.Size = new System.Drawing.Size(82, 25);
			this.MergeBtn.TabIndex = 0;
			this.MergeBtn.Text = "Merge   ";
			this.MergeBtn.UseVisualStyleBackColor = false;
			this.MergeBtn.Click += new System.EventHandler(this.MergeBtn_Click);
			// 
			// Family2Panel
			// 
			this.Family2Panel.AutoScroll = true;
			this.Family2Panel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tableLayoutPanel1.SetColumnSpan(this.Family2Panel, 4);
			this.Family2Panel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
			this.Family2Panel.Location = new System.Drawing.Point(541, 34);
			this.Family2Panel.Name = "Family2Panel";
			this.tableLayoutPanel1.SetRowSpan(this.Family2Panel, 5);
			this.Family2Panel.Size = new System.Drawing.Size(414, 402);
			this.Family2Panel.TabIndex = 9;
			this.Family2Panel.WrapContents = false;
			// 
			// UndoAllPanel
			// 
			this.UndoAllPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.UndoAllPanel.Controls.Add(this.ResetBtn);
			this.UndoAllPanel.Location = new System.Drawing.Point(443, 287);
			this.UndoAllPanel.Name = "UndoAllPanel";
			this.UndoAllPanel.Size = new System.Drawing.Size(82, 25);
			this.UndoAllPanel.TabIndex = 14;
			// 
			// ResetBtn
			// 
			this.ResetBtn.BackColor = System.Drawing.SystemColors.ControlLight;
			this.ResetBtn.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ResetBtn.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlLight;
			this.ResetBtn.FlatAppearance.BorderSize = 0;
			this.ResetBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.ResetBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ResetBtn.ForeColor = System.Drawing.SystemColors.GrayText;
			this.ResetBtn.Location = new System.Drawing.Point(0, 0);
			this.ResetBtn.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
			this.ResetBtn.Name = "ResetBtn";
			this.ResetBtn.Size = new System.Drawing.Size(82, 25);
			this.ResetBtn.TabIndex = 0;
			this.ResetBtn.Text = "Undo All";
			this.ResetBtn.UseVisualStyleBackColor = false;
			this.ResetBtn.Click += new System.EventHandler(this.UndoAllBtn_Click);
			// 
			// SetHofHPanel
			// 
			this.SetHofHPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.SetHofHPanel.Controls.Add(this.SetFamily2HofHBtn);
			this.SetHofHPanel.Location = new System.Drawing.Point(443, 220);
			this.SetHofHPanel.Name = "SetHofHPanel";
			this.SetHofHPanel.Size = new System.Drawing.Size(82, 25);
			this.SetHofHPanel.TabIndex = 15;
			// 
			// SetFamily2HofHBtn
			// 
			this.SetFamily2HofHBtn.BackColor = System.Drawing.SystemColors.ControlLight;
			this.SetFamily2HofHBtn.Dock = System.Windows.Forms.DockStyle.Fill;
			this.SetFamily2HofHBtn.FlatAppearance.BorderSize = 0;
			this.SetFamily2HofHBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.SetFamily2HofHBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.SetFamily2HofHBtn.ForeColor = System.Drawing.SystemColors.GrayText;
			this.SetFamily2HofHBtn.Location = new System.Drawing.Point(0, 0);
			this.SetFamily2HofHBtn.Name = "SetFamily2HofHBtn";
			this.SetFamily2HofHBtn.Size = new System.Drawing.Size(82, 25);
			this.SetFamily2HofHBtn.TabIndex = 0;
			this.SetFamily2HofHBtn.Text = "Set HofH";
			this.SetFamily2HofHBtn.UseVisualStyleBackColor = false;
			this.SetFamily2HofHBtn.Click += new System.EventHandler(this.SetFamily2HofHBtn_Click);
			// 
			// HoHErrorProviderPanel
			// 
			this.HoHErrorProviderPanel.Location = new System.Drawing.Point(432, 34);
			this.HoHErrorProviderPanel.Name = "HoHErrorProviderPanel";
			this.HoHErrorProviderPanel.Size = new System.Drawing.Size(52, 41);
			this.HoHErrorProviderPanel.TabIndex = 16;
			// 
			// MoveErrorProvider
			// 
			this.MoveErrorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			this.MoveErrorProvider.ContainerControl = this;
			this.MoveErrorProvider.Icon = ((System.Drawing.Icon)(resources.GetObject("MoveErrorProvider.Icon")));
			// 
			// HoHErrorProvider
			// 
			// No BlinkRate = 0 here: it never blinks anyway, and Mono's ErrorProvider turns the rate into a timer interval, which must be above 0.
			this.HoHErrorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			this.HoHErrorProvider.ContainerControl = this;
			this.HoHErrorProvider.Icon = ((System.Drawing.Icon)(resources.GetObject("HoHErrorProvider.Icon")));
			// 
			// MergeErrorProvider
			// 
			this.MergeErrorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			this.MergeErrorProvider.ContainerControl = this;
			this.MergeErrorProvider.Icon = ((System.Drawing.Icon)(resources.GetObject("MergeErrorProvider.Icon")));
			// 
			// OpenClaimsErrorProvider
			// 
			this.OpenClaimsErrorProvider.BlinkRate = 350;
			this.OpenClaimsErrorProvider.ContainerControl = this;
			this.OpenClaimsErrorProvider.Icon = ((System.Drawing.Icon)(resources.GetObject("OpenClaimsErrorProvider.Icon")));
			// 
			// EditFamilyCtl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.tableLayoutPanel1);
			this.DoubleBuffered = true;
			this.MergeErrorProvider.SetIconAlignment(this, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
			this.MoveErrorProvider.SetIconAlignment(this, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
			this.MinimumSize = new System.Drawing.Size(350, 200);
			this.Name = "EditFamilyCtl";
			this.Size = new System.Drawing.Size(1003, 449);
			this.Load += new System.EventHandler(this.EditFamilyCtl_Load);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.MoveBtnPanel.ResumeLayout(false);
			this.MergeBtnPanel.ResumeLayout(false);
			this.UndoAllPanel.ResumeLayout(false);
			this.SetHofHPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.MoveErrorProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.HoHErrorProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.MergeErrorProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.OpenClaimsErrorProvider)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private TableLayoutPanel tableLayoutPanel1;
		private Label Family1Lbl;
		private FlowLayoutPanel Family1Panel;
		private Panel MoveBtnPanel;
		private Panel MergeBtnPanel;
		private Button MergeBtn;
		private FlowLayoutPanel Family2Panel;
		private Label Family2Lbl;
		private Button SelectFamily2Btn;
		private Button ClearAllFamily1SelectionBtn;
		private Button ClearAllFamily2SelectionBtn;
		private Button MoveFamilyBtn;
		private ErrorProvider MoveErrorProvider;
		private ErrorProvider HoHErrorProvider;
		private Timer HoHErrorTimer;
		private Panel UndoAllPanel;
		private Button ResetBtn;
		private Panel SetHofHPanel;
		private Button SetFamily2HofHBtn;
		private ErrorProvider MergeErrorProvider;
		private ErrorProvider OpenClaimsErrorProvider;
		private Panel HoHErrorProviderPanel;
    }
}
