namespace FeeSchedule.Forms
{
	partial class FeeScheduleImportManual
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

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FeeScheduleImportManual));
			this.importFileDataGrid = new System.Windows.Forms.DataGridView();
			this.label1 = new System.Windows.Forms.Label();
			this.selectDataRowBtn = new System.Windows.Forms.Button();
			this.selectProcColBtn = new System.Windows.Forms.Button();
			this.selectFeeColBtn = new System.Windows.Forms.Button();
			this.okBtn = new System.Windows.Forms.Button();
			this.cancelBtn = new System.Windows.Forms.Button();
			this.firstDataRowLbl = new System.Windows.Forms.Label();
			this.procLbl = new System.Windows.Forms.Label();
			this.feeLbl = new System.Windows.Forms.Label();
			this.ep = new Rallato.Controls.Core.Misc.RallatoErrorProvider(this.components);
			((System.ComponentModel.ISupportInitialize)(this.importFileDataGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ep)).BeginInit();
			this.SuspendLayout();
			// 
			// importFileDataGrid
			// 
			this.importFileDataGrid.AllowUserToAddRows = false;
			this.importFileDataGrid.AllowUserToDeleteRows = false;
			this.importFileDataGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.importFileDataGrid.BackgroundColor = System.Drawing.SystemColors.ButtonHighlight;
			this.importFileDataGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.importFileDataGrid.Enabled = false;
			this.importFileDataGrid.Location = new System.Drawing.Point(12, 74);
			this.importFileDataGrid.MultiSelect = false;
			this.importFileDataGrid.Name = "importFileDataGrid";
			this.importFileDataGrid.ReadOnly = true;
			this.importFileDataGrid.RowHeadersVisible = false;
			this.importFileDataGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.importFileDataGrid.ShowCellErrors = false;
			this.importFileDataGrid.ShowCellToolTips = false;
			this.importFileDataGrid.ShowEditingIcon = false;
			this.importFileDataGrid.ShowRowErrors = false;
			this.importFileDataGrid.Size = new System.Drawing.Size(687, 357);
			this.importFileDataGrid.TabIndex = 0;
			this.importFileDataGrid.SelectionChanged += new System.EventHandler(this.importFileDataGrid_SelectionChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(377, 13);
			this.label1.TabIndex = 1;
			this.label1.Text = "Using the buttons below define which row, and columns will be used for import:";
			// 
			// selectDataRowBtn
			// 
			this.selectDataRowBtn.Location = new System.Drawing.Point(3, 74);
			this.selectDataRowBtn.Name = "selectDataRowBtn";
			this.selectDataRowBtn.Size = new System.Drawing.Size(115, 23);
			this.selectDataRowBtn.TabIndex = 2;
			this.selectDataRowBtn.Text = "Select 1st Data Row";
			this.selectDataRowBtn.UseVisualStyleBackColor = true;
			this.selectDataRowBtn.Visible = false;
			this.selectDataRowBtn.Click += new System.EventHandler(this.SelectHeaderBtn_Click);
			// 
			// selectProcColBtn
			// 
			this.selectProcColBtn.Location = new System.Drawing.Point(15, 25);
			this.selectProcColBtn.Name = "selectProcColBtn";
			this.selectProcColBtn.Size = new System.Drawing.Size(115, 23);
			this.selectProcColBtn.TabIndex = 3;
			this.selectProcColBtn.Text = "Select Proc Column";
			this.selectProcColBtn.UseVisualStyleBackColor = true;
			this.selectProcColBtn.Click += new System.EventHandler(this.SelectProcColBtn_Click);
			// 
			// selectFeeColBtn
			// 
			this.selectFeeColBtn.Location = new System.Drawing.Point(146, 25);
			this.selectFeeColBtn.Name = "selectFeeColBtn";
			this.selectFeeColBtn.Size = new System.Drawing.Size(115, 23);
			this.selectFeeColBtn.TabIndex = 4;
			this.selectFeeColBtn.Text = "Select Fee Column";
			this.selectFeeColBtn.UseVisualStyleBackColor = true;
			this.selectFeeColBtn.Click += new System.EventHandler(this.SelectFeeColBtn_Click);
			// 
			// okBtn
			// 
			this.okBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.okBtn.Location = new System.Drawing.Point(477, 437);
			this.okBtn.Name = "okBtn";
			this.okBtn.Size = new System.Drawing.Size(108, 23);
			this.okBtn.TabIndex = 5;
			this.okBtn.Text = "OK";
			this.okBtn.UseVisualStyleBackColor = true;
			this.okBtn.Click += new System.EventHandler(this.OkBtn_Click);
			// 
			// cancelBtn
			// 
			this.cancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelBtn.Location = new System.Drawing.Point(591, 437);
			this.cancelBtn.Name = "cancelBtn";
			this.cancelBtn.Size = new System.Drawing.Size(108, 23);
			this.cancelBtn.TabIndex = 6;
			this.cancelBtn.Text = "Cancel";
			this.cancelBtn.UseVisualStyleBackColor = true;
			// 
			// firstDataRowLbl
			// 
			this.firstDataRowLbl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.firstDataRowLbl.Location = new System.Drawing.Point(3, 100);
			this.firstDataRowLbl.Name = "firstDataRowLbl";
			this.firstDataRowLbl.Size = new System.Drawing.Size(115, 18);
			this.firstDataRowLbl.TabIndex = 7;
			this.firstDataRowLbl.Text = "0";
			this.firstDataRowLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.firstDataRowLbl.Visible = false;
			// 
			// procLbl
			// 
			this.procLbl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.procLbl.Location = new System.Drawing.Point(15, 51);
			this.procLbl.Name = "procLbl";
			this.procLbl.Size = new System.Drawing.Size(115, 18);
			this.procLbl.TabIndex = 8;
			this.procLbl.Text = "NA";
			this.procLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// feeLbl
			// 
			this.feeLbl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.feeLbl.Location = new System.Drawing.Point(146, 51);
			this.feeLbl.Name = "feeLbl";
			this.feeLbl.Size = new System.Drawing.Size(115, 18);
			this.feeLbl.TabIndex = 9;
			this.feeLbl.Text = "NA";
			this.feeLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// ep
			// 
			this.ep.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			this.ep.ContainerControl = this;
			this.ep.Icon = ((System.Drawing.Icon)(resources.GetObject("ep.Icon")));
			// 
			// FeeScheduleImportManual
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(711, 465);
			this.Controls.Add(this.feeLbl);
			this.Controls.Add(this.procLbl);
			this.Controls.Add(this.firstDataRowLbl);
			this.Controls.Add(this.cancelBtn);
			this.Controls.Add(this.okBtn);
			this.Controls.Add(this.selectFeeColBtn);
			this.Controls.Add(this.selectProcColBtn);
			this.Controls.Add(this.selectDataRowBtn);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.importFileDataGrid);
			this.MinimizeBox = false;
			this.Name = "FeeScheduleImportManual";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "Fee Schedule Import";
			this.Load += new System.EventHandler(this.FeeScheduleImportManual_Load);
			((System.ComponentModel.ISupportInitialize)(this.importFileDataGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ep)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		private System.Windows.Forms.DataGridView importFileDataGrid;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button selectDataRowBtn;
		private System.Windows.Forms.Button selectProcColBtn;
		private System.Windows.Forms.Button selectFeeColBtn;
		private System.Windows.Forms.Button okBtn;
		private System.Windows.Forms.Button cancelBtn;
		private System.Windows.Forms.Label firstDataRowLbl;
		private System.Windows.Forms.Label procLbl;
		private System.Windows.Forms.Label feeLbl;
		private Rallato.Controls.Core.Misc.RallatoErrorProvider ep;
	}
}
