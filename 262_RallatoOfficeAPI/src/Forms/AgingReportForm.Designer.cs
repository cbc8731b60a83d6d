namespace Rallato.Office.API.Forms
{
	partial class AgingReportForm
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
			System.ComponentModel.ComponentResourceManager resources =
				new System.ComponentModel.ComponentResourceManager(typeof(AgingReportForm));
			this.groupBoxGuar = new System.Windows.Forms.GroupBox();
			this.selectPatientRange1 = new Rallato.Office.API.Controls.SelectPatientRange();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.comboMinDaysPastDue = new System.Windows.Forms.ComboBox();
			this.label4 = new System.Windows.Forms.Label();
			this.comboSortOptions = new System.Windows.Forms.ComboBox();
			this.checkBoxPrintGuarNote = new System.Windows.Forms.CheckBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.checkBoxProvCredits = new System.Windows.Forms.CheckBox();
			this.checkBoxCreditBal = new System.Windows.Forms.CheckBox();
			this.checkBoxStandardAging = new System.Windows.Forms.CheckBox();
			this.checkBoxCalcBalAsOf = new System.Windows.Forms.CheckBox();
			this.checkBoxPrintToFile = new System.Windows.Forms.CheckBox();
			this.textBoxPrintToFile = new System.Windows.Forms.TextBox();
			this.errorProviderMinBalanceToPrint = new Rallato.Controls.Core.Misc.RallatoErrorProvider(this.components);
			this.spinLastPmtTimeUnits = new Rallato.Controls.Core.DateRecurrance.RelativeDateControl();
			this.spinAgeBalanceTimeUnits = new Rallato.Controls.Core.DateRecurrance.RelativeDateControl();
			this._selectBillingTypeRange = new Rallato.Controls.Core.Range.BillingTypesRangeControl();
			this.textBoxMinBalanceToPrint = new Rallato.Controls.CueTextBox();
			this._selectProviderRange = new Rallato.Controls.Core.Range.ProviderOrRangeControl();
			this.groupBoxGuar.SuspendLayout();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.errorProviderMinBalanceToPrint)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBoxGuar
			// 
			this.groupBoxGuar.Controls.Add(this.selectPatientRange1);
			this.groupBoxGuar.Location = new System.Drawing.Point(8, 12);
			this.groupBoxGuar.Name = "groupBoxGuar";
			this.groupBoxGuar.Size = new System.Drawing.Size(299, 76);
			this.groupBoxGuar.TabIndex = 0;
			this.groupBoxGuar.TabStop = false;
			this.groupBoxGuar.Text = "Select &Guarantor";
			// 
			// selectPatientRange1
			// 
			this.selectPatientRange1.Location = new System.Drawing.Point(8, 13);
			this.selectPatientRange1.Name = "selectPatientRange1";
			this.selectPatientRange1.PatientFromText = "<ALL>";
			this.selectPatientRange1.PatientToText = "<ALL>";
			this.selectPatientRange1.SelectedPatientFrom = null;
			this.selectPatientRange1.SelectedPatientTo = null;
			this.selectPatientRange1.Size = new System.Drawing.Size(283, 58);
			this.selectPatientRange1.TabIndex = 0;
			// 
			// btnOk
			// 
			this.btnOk.Anchor =
				((System.Windows.Forms.AnchorStyles)
					((System.Windows.Forms.AnchorStyles.Bottom |
					  System.Windows.Forms.AnchorStyles.Right)));
			this.btnOk.Location = new System.Drawing.Point(496, 245);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 17;
			this.btnOk.Text = "OK";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.Ok_Clicked);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor =
				((System.Windows.Forms.AnchorStyles)
					((System.Windows.Forms.AnchorStyles.Bottom |
					  System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(581, 245);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 18;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 117);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(133, 13);
			this.label1.TabIndex = 3;
			this.label1.Text = "M&inimum Balance To Print:";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(250, 122);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(108, 13);
			this.label2.TabIndex = 5;
			this.label2.Text = "&Last Payment Before:";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(12, 150);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(125, 13);
			this.label3.TabIndex = 7;
			this.label3.Text = "&Minimum Days Past Due:";
			// 
			// comboMinDaysPastDue
			// 
			this.comboMinDaysPastDue.DropDownStyle =
				System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboMinDaysPastDue.FormattingEnabled = true;
			this.comboMinDaysPastDue.Items.AddRange(
				new object[] {
								 "Over 0",
								 "Over 30",
								 "Over 60",
								 "Over 90"});
			this.comboMinDaysPastDue.Location = new System.Drawing.Point(143, 147);
			this.comboMinDaysPastDue.Name = "comboMinDaysPastDue";
			this.comboMinDaysPastDue.Size = new System.Drawing.Size(90, 21);
			this.comboMinDaysPastDue.TabIndex = 8;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(250, 150);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(68, 13);
			this.label4.TabIndex = 9;
			this.label4.Text = "S&ort Options:";
			// 
			// comboSortOptions
			// 
			this.comboSortOptions.DropDownStyle =
				System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboSortOptions.FormattingEnabled = true;
			this.comboSortOptions.Items.AddRange(
				new object[] {
								 "By Guarantor Name",
								 "By Largest to Smallest Balance",
								 "By Over 90 to Current Balance"});
			this.comboSortOptions.Location = new System.Drawing.Point(324, 147);
			this.comboSortOptions.Name = "comboSortOptions";
			this.comboSortOptions.Size = new System.Drawing.Size(180, 21);
			this.comboSortOptions.TabIndex = 10;
			// 
			// checkBoxPrintGuarNote
			// 
			this.checkBoxPrintGuarNote.AutoSize = true;
			this.checkBoxPrintGuarNote.Location = new System.Drawing.Point(515, 153);
			this.checkBoxPrintGuarNote.Name = "checkBoxPrintGuarNote";
			this.checkBoxPrintGuarNote.Size = new System.Drawing.Size(123, 17);
			this.checkBoxPrintGuarNote.TabIndex = 11;
			this.checkBoxPrintGuarNote.Text = "P&rint Guarantor Note";
			this.checkBoxPrintGuarNote.UseVisualStyleBackColor = true;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.checkBoxProvCredits);
			this.groupBox1.Controls.Add(this.checkBoxCreditBal);
			this.groupBox1.Controls.Add(this.checkBoxStandardAging);
			this.groupBox1.Location = new System.Drawing.Point(12, 176);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(370, 42);
			this.groupBox1.TabIndex = 12;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Report Types:";
			// 
			// checkBoxProvCredits
			// 
			this.checkBoxProvCredits.AutoSize = true;
			this.checkBoxProvCredits.Location = new System.Drawing.Point(253, 19);
			this.checkBoxProvCredits.Name = "checkBoxProvCredits";
			this.checkBoxProvCredits.Size = new System.Drawing.Size(100, 17);
			this.checkBoxProvCredits.TabIndex = 2;
			this.checkBoxProvCredits.Text = "Provid&er Credits";
			this.checkBoxProvCredits.UseVisualStyleBackColor = true;
			// 
			// checkBoxCreditBal
			// 
			this.checkBoxCreditBal.AutoSize = true;
			this.checkBoxCreditBal.Location = new System.Drawing.Point(126, 19);
			this.checkBoxCreditBal.Name = "checkBoxCreditBal";
			this.checkBoxCreditBal.Size = new System.Drawing.Size(100, 17);
			this.checkBoxCreditBal.TabIndex = 1;
			this.checkBoxCreditBal.Text = "&Credit Balances";
			this.checkBoxCreditBal.UseVisualStyleBackColor = true;
			// 
			// checkBoxStandardAging
			// 
			this.checkBoxStandardAging.AutoSize = true;
			this.checkBoxStandardAging.Location = new System.Drawing.Point(7, 19);
			this.checkBoxStandardAging.Name = "checkBoxStandardAging";
			this.checkBoxStandardAging.Size = new System.Drawing.Size(99, 17);
			this.checkBoxStandardAging.TabIndex = 0;
			this.checkBoxStandardAging.Text = "&Standard Aging";
			this.checkBoxStandardAging.UseVisualStyleBackColor = true;
			// 
			// checkBoxCalcBalAsOf
			// 
			this.checkBoxCalcBalAsOf.AutoSize = true;
			this.checkBoxCalcBalAsOf.Location = new System.Drawing.Point(12, 224);
			this.checkBoxCalcBalAsOf.Name = "checkBoxCalcBalAsOf";
			this.checkBoxCalcBalAsOf.Size = new System.Drawing.Size(169, 17);
			this.checkBoxCalcBalAsOf.TabIndex = 13;
			this.checkBoxCalcBalAsOf.Text = "C&alculate Aged Balance as of:";
			this.checkBoxCalcBalAsOf.UseVisualStyleBackColor = true;
			this.checkBoxCalcBalAsOf.CheckedChanged +=
				new System.EventHandler(this.CheckBoxCalcBalAsOf_CheckedChanged);
			// 
			// checkBoxPrintToFile
			// 
			this.checkBoxPrintToFile.AutoSize = true;
			this.checkBoxPrintToFile.Location = new System.Drawing.Point(12, 247);
			this.checkBoxPrintToFile.Name = "checkBoxPrintToFile";
			this.checkBoxPrintToFile.Size = new System.Drawing.Size(85, 17);
			this.checkBoxPrintToFile.TabIndex = 15;
			this.checkBoxPrintToFile.Text = "Print To &File:";
			this.checkBoxPrintToFile.UseVisualStyleBackColor = true;
			this.checkBoxPrintToFile.CheckedChanged +=
				new System.EventHandler(this.CheckBoxPrintToFile_CheckedChanged);
			// 
			// textBoxPrintToFile
			// 
			this.textBoxPrintToFile.Location = new System.Drawing.Point(104, 247);
			this.textBoxPrintToFile.Name = "textBoxPrintToFile";
			this.textBoxPrintToFile.Size = new System.Drawing.Size(229, 20);
			this.textBoxPrintToFile.TabIndex = 16;
			// 
			// errorProviderMinBalanceToPrint
			// 
			this.errorProviderMinBalanceToPrint.BlinkStyle =
				System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			this.errorProviderMinBalanceToPrint.ContainerControl = this;
			this.errorProviderMinBalanceToPrint.Icon =
				((System.Drawing.Icon)(resources.GetObject("errorProviderMinBalanceToPrint.Icon")));
			// 
			// spinLastPmtTimeUnits
			// 
			this.spinLastPmtTimeUnits.IncludeYears = false;
			this.spinLastPmtTimeUnits.Location = new System.Drawing.Point(364, 117);
			this.spinLastPmtTimeUnits.MaxUnitValue = 100;
			this.spinLastPmtTimeUnits.MinUnitValue = 0;
			this.spinLastPmtTimeUnits.Name = "spinLastPmtTimeUnits";
			this.spinLastPmtTimeUnits.Size = new System.Drawing.Size(138, 22);
			this.spinLastPmtTimeUnits.TabIndex = 6;
			this.spinLastPmtTimeUnits.UnitValue = 0;
			// 
			// spinAgeBalanceTimeUnits
			// 
			this.spinAgeBalanceTimeUnits.IncludeYears = false;
			this.spinAgeBalanceTimeUnits.Location = new System.Drawing.Point(187, 221);
			this.spinAgeBalanceTimeUnits.MaxUnitValue = 100;
			this.spinAgeBalanceTimeUnits.MinUnitValue = 0;
			this.spinAgeBalanceTimeUnits.Name = "spinAgeBalanceTimeUnits";
			this.spinAgeBalanceTimeUnits.Size = new System.Drawing.Size(146, 22);
			this.spinAgeBalanceTimeUnits.TabIndex = 14;
			this.spinAgeBalanceTimeUnits.UnitValue = 0;
			// 
			// _selectBillingTypeRange
			// 
			this._selectBillingTypeRange.CharacterCasing =
				System.Windows.Forms.CharacterCasing.Normal;
			this._selectBillingTypeRange.GroupBoxText = "Select &Billing Type";
			this._selectBillingTypeRange.Location = new System.Drawing.Point(314, 12);
			this._selectBillingTypeRange.Name = "_selectBillingTypeRange";
			this._selectBillingTypeRange.ReadOnly = true;
			this._selectBillingTypeRange.Size = new System.Drawing.Size(152, 76);
			this._selectBillingTypeRange.TabIndex = 2;
			// 
			// textBoxMinBalanceToPrint
			// 
			this.textBoxMinBalanceToPrint.CueText = "<ALL>";
			this.textBoxMinBalanceToPrint.Location = new System.Drawing.Point(143, 115);
			this.textBoxMinBalanceToPrint.MaxLength = 10;
			this.textBoxMinBalanceToPrint.Name = "textBoxMinBalanceToPrint";
			this.textBoxMinBalanceToPrint.Size = new System.Drawing.Size(90, 20);
			this.textBoxMinBalanceToPrint.TabIndex = 4;
			this.textBoxMinBalanceToPrint.TextAlign =
				System.Windows.Forms.HorizontalAlignment.Right;
			this.textBoxMinBalanceToPrint.TextChanged +=
				new System.EventHandler(this.TextBoxMinBalanceToPrint_TextChanged);
			this.textBoxMinBalanceToPrint.Leave +=
				new System.EventHandler(this.TextBoxMinBalanceToPrint_Leave);
			// 
			// _selectProviderRange
			// 
			this._selectProviderRange.ByRange = true;
			this._selectProviderRange.EntityId = null;
			this._selectProviderRange.EntityType =
				Rallato.Common.Documents.EAttachmentEntityType.Patient;
			this._selectProviderRange.FromText = "<ALL>";
			this._selectProviderRange.GroupText = "Select Primary &Provider Range";
			this._selectProviderRange.Location = new System.Drawing.Point(472, 12);
			this._selectProviderRange.MaximumSize = new System.Drawing.Size(1024, 102);
			this._selectProviderRange.MinimumSize = new System.Drawing.Size(180, 102);
			this._selectProviderRange.Name = "_selectProviderRange";
			this._selectProviderRange.Size = new System.Drawing.Size(188, 102);
			this._selectProviderRange.SpecificEnityText = "";
			this._selectProviderRange.TabIndex = 19;
			this._selectProviderRange.ToText = "<ALL>";
			// 
			// AgingReportForm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(668, 280);
			this.ControlBox = false;
			this.Controls.Add(this._selectProviderRange);
			this.Controls.Add(this.spinLastPmtTimeUnits);
			this.Controls.Add(this.spinAgeBalanceTimeUnits);
			this.Controls.Add(this._selectBillingTypeRange);
			this.Controls.Add(this.textBoxPrintToFile);
			this.Controls.Add(this.checkBoxPrintToFile);
			this.Controls.Add(this.checkBoxCalcBalAsOf);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.checkBoxPrintGuarNote);
			this.Controls.Add(this.comboSortOptions);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.comboMinDaysPastDue);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.textBoxMinBalanceToPrint);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.groupBoxGuar);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AgingReportForm";
			this.Text = "Aging Report";
			this.FormClosing +=
				new System.Windows.Forms.FormClosingEventHandler(this.AgingReportForm_FormClosing);
			this.Load += new System.EventHandler(this.AgingReportForm_Load);
			this.groupBoxGuar.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.errorProviderMinBalanceToPrint)).
				EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.GroupBox groupBoxGuar;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label label1;
		private Rallato.Controls.CueTextBox textBoxMinBalanceToPrint;
		private Rallato.Office.API.Controls.SelectPatientRange selectPatientRange1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox comboMinDaysPastDue;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ComboBox comboSortOptions;
		private System.Windows.Forms.CheckBox checkBoxPrintGuarNote;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.CheckBox checkBoxProvCredits;
		private System.Windows.Forms.CheckBox checkBoxCreditBal;
		private System.Windows.Forms.CheckBox checkBoxStandardAging;
		private System.Windows.Forms.CheckBox checkBoxCalcBalAsOf;
		private System.Windows.Forms.CheckBox checkBoxPrintToFile;
		private System.Windows.Forms.TextBox textBoxPrintToFile;
		private Rallato.Controls.Core.Range.BillingTypesRangeControl _selectBillingTypeRange;
		private Rallato.Controls.Core.DateRecurrance.RelativeDateControl spinAgeBalanceTimeUnits;
		private Rallato.Controls.Core.DateRecurrance.RelativeDateControl spinLastPmtTimeUnits;
		private Rallato.Controls.Core.Misc.RallatoErrorProvider errorProviderMinBalanceToPrint;
		private Rallato.Controls.Core.Range.ProviderOrRangeControl _selectProviderRange;
	}
}
