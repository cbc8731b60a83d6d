using static Rallato.Controls.Welvavel.ObjectListView;

namespace Rallato.AccountAPI.Payments.Forms
{
	partial class NewEditPostDatedChequeForm
	{
		private System.ComponentModel.IContainer components = null;
		private Rallato.Controls.Core.List.SimpleAllListControl _paymentTypesListBox;
		private System.Windows.Forms.TextBox _bankNumberEditBox;
		private System.Windows.Forms.TextBox _checkNumberEditBox;
		private System.Windows.Forms.Label chequeNumberLabel;
		private System.Windows.Forms.Label label2;
		private Rallato.Controls.Core.Text.MoneyControl _paymentAmountControl;
		private System.Windows.Forms.Label amountLabel;
		private System.Windows.Forms.Label dateLabel;
		private Rallato.Controls.RallatoDateTimePicker _paymentDatePicker;
		private System.Windows.Forms.Button _btnCancel;
		private System.Windows.Forms.Button _btnOK;
		private System.Windows.Forms.Label _labelOccurrenceRate;
		private System.Windows.Forms.ComboBox _seriesOccuranceComboBox;
		private System.Windows.Forms.Label _labelCount;
		private System.Windows.Forms.NumericUpDown _numericUpDownCount;
		private Rallato.AccountAPI.Payments.Views.SplitAllocationSelectionControl _splitAllocationControl;
		private System.Windows.Forms.ErrorProvider errorProvider1;
		private System.Windows.Forms.ErrorProvider errorProvider2;
		private System.Windows.Forms.CheckBox _applyToPACheckBox;
		private System.Windows.Forms.ErrorProvider errorProvider3;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewEditPostDatedChequeForm));
			this._bankNumberEditBox = new System.Windows.Forms.TextBox();
			this._checkNumberEditBox = new System.Windows.Forms.TextBox();
			this.chequeNumberLabel = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.amountLabel = new System.Windows.Forms.Label();
			this.dateLabel = new System.Windows.Forms.Label();
			this._btnCancel = new System.Windows.Forms.Button();
			this._btnOK = new System.Windows.Forms.Button();
			this._labelOccurrenceRate = new System.Windows.Forms.Label();
			this._seriesOccuranceComboBox = new System.Windows.Forms.ComboBox();
			this._labelCount = new System.Windows.Forms.Label();
			this._numericUpDownCount = new System.Windows.Forms.NumericUpDown();
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
			this.errorProvider2 = new System.Windows.Forms.ErrorProvider(this.components);
			this._applyToPACheckBox = new System.Windows.Forms.CheckBox();
			this.errorProvider3 = new System.Windows.Forms.ErrorProvider(this.components);
			this._paymentAmountControl = new Rallato.Controls.Core.Text.MoneyControl();
			this._paymentTypesListBox = new Rallato.Controls.Core.List.SimpleAllListControl();
			this._paymentDatePicker = new Rallato.Controls.RallatoDateTimePicker();
			this._splitAllocationControl = new Rallato.AccountAPI.Payments.Views.SplitAllocationSelectionControl();
			((System.ComponentModel.ISupportInitialize)(this._numericUpDownCount)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider3)).BeginInit();
			this.SuspendLayout();
			// 
			// _bankNumberEditBox
			// 
			this._bankNumberEditBox.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this._bankNumberEditBox.Location = new System.Drawing.Point(106, 142);
			this._bankNumberEditBox.MaxLength = 20;
			this._bankNumberEditBox.Name = "_bankNumberEditBox";
			this._bankNumberEditBox.Size = new System.Drawing.Size(166, 20);
			this._bankNumberEditBox.TabIndex = 11;
			// 
			// _checkNumberEditBox
			// 
			this._checkNumberEditBox.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this._checkNumberEditBox.Location = new System.Drawing.Point(106, 115);
			this._checkNumberEditBox.MaxLength = 19;
			this._checkNumberEditBox.Name = "_checkNumberEditBox";
			this._checkNumberEditBox.Size = new System.Drawing.Size(166, 20);
			this._checkNumberEditBox.TabIndex = 9;
			this._checkNumberEditBox.TextChanged += new System.EventHandler(this.CheckNumberEditBox_TextChanged);
			this._checkNumberEditBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CheckNumberEditBox_KeyPress);
			this._checkNumberEditBox.Validating += new System.ComponentModel.CancelEventHandler(this.CheckNumberEditBox_Validating);
			// 
			// chequeNumberLabel
			// 
			this.chequeNumberLabel.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.chequeNumberLabel.Location = new System.Drawing.Point(-3, 117);
			this.chequeNumberLabel.Name = "chequeNumberLabel";
			this.chequeNumberLabel.Size = new System.Drawing.Size(103, 13);
			this.chequeNumberLabel.TabIndex = 8;
			this.chequeNumberLabel.Text = "&Cheque #:";
			this.chequeNumberLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label2
			// 
			this.label2.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.label2.Location = new System.Drawing.Point(16, 145);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(84, 13);
			this.label2.TabIndex = 10;
			this.label2.Text = "&Bank/Branch #:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// amountLabel
			// 
			this.amountLabel.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.amountLabel.Location = new System.Drawing.Point(54, 90);
			this.amountLabel.Name = "amountLabel";
			this.amountLabel.Size = new System.Drawing.Size(46, 13);
			this.amountLabel.TabIndex = 6;
			this.amountLabel.Text = "&Amount:";
			this.amountLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// dateLabel
			// 
			this.dateLabel.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.dateLabel.Location = new System.Drawing.Point(67, 63);
			this.dateLabel.Name = "dateLabel";
			this.dateLabel.Size = new System.Drawing.Size(33, 13);
			this.dateLabel.TabIndex = 4;
			this.dateLabel.Text = "&Date:";
			this.dateLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _btnCancel
			// 
			this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.Location = new System.Drawing.Point(486, 272);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(69, 23);
			this._btnCancel.TabIndex = 16;
			this._btnCancel.Text = "Cancel";
			this._btnCancel.UseVisualStyleBackColor = true;
			// 
			// _btnOK
			// 
			this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._btnOK.Enabled = false;
			this._btnOK.Location = new System.Drawing.Point(405, 272);
			this._btnOK.Name = "_btnOK";
			this._btnOK.Size = new System.Drawing.Size(69, 23);
			this._btnOK.TabIndex = 15;
			this._btnOK.Text = "OK";
			this._btnOK.UseVisualStyleBackColor = true;
			this._btnOK.Click += new System.EventHandler(this.OKButton_Click);
			// 
			// _labelOccurrenceRate
			// 
			this._labelOccurrenceRate.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this._labelOccurrenceRate.Location = new System.Drawing.Point(8, 9);
			this._labelOccurrenceRate.Name = "_labelOccurrenceRate";
			this._labelOccurrenceRate.Size = new System.Drawing.Size(92, 13);
			this._labelOccurrenceRate.TabIndex = 0;
			this._labelOccurrenceRate.Text = "Occurrence &Rate:";
			this._labelOccurrenceRate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _seriesOccuranceComboBox
			// 
			this._seriesOccuranceComboBox.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this._seriesOccuranceComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._seriesOccuranceComboBox.FormattingEnabled = true;
			this._seriesOccuranceComboBox.Location = new System.Drawing.Point(106, 6);
			this._seriesOccuranceComboBox.Name = "_seriesOccuranceComboBox";
			this._seriesOccuranceComboBox.Size = new System.Drawing.Size(166, 21);
			this._seriesOccuranceComboBox.TabIndex = 1;
			this._seriesOccuranceComboBox.SelectedIndexChanged += new System.EventHandler(this.SeriesOccuranceComboBox_SelectedIndexChanged);
			// 
			// _labelCount
			// 
			this._labelCount.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this._labelCount.Location = new System.Drawing.Point(62, 36);
			this._labelCount.Name = "_labelCount";
			this._labelCount.Size = new System.Drawing.Size(38, 13);
			this._labelCount.TabIndex = 2;
			this._labelCount.Text = "C&ount:";
			this._labelCount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _numericUpDownCount
			// 
			this._numericUpDownCount.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this._numericUpDownCount.Location = new System.Drawing.Point(106, 34);
			this._numericUpDownCount.Minimum = new decimal(new int[] {
			1,
			0,
			0,
			0});
			this._numericUpDownCount.Name = "_numericUpDownCount";
			this._numericUpDownCount.Size = new System.Drawing.Size(105, 20);
			this._numericUpDownCount.TabIndex = 3;
			this._numericUpDownCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._numericUpDownCount.Value = new decimal(new int[] {
			1,
			0,
			0,
			0});
			this._numericUpDownCount.ValueChanged += new System.EventHandler(this.NumericUpDown1_ValueChanged);
			// 
			// errorProvider1
			// 
			this.errorProvider1.ContainerControl = this;
			this.errorProvider1.Icon = ((System.Drawing.Icon)(resources.GetObject("errorProvider1.Icon")));
			// 
			// errorProvider2
			// 
			this.errorProvider2.ContainerControl = this;
			this.errorProvider2.Icon = ((System.Drawing.Icon)(resources.GetObject("errorProvider2.Icon")));
			// 
			// _applyToPACheckBox
			// 
			this._applyToPACheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
			this._applyToPACheckBox.AutoSize = true;
			this._applyToPACheckBox.Location = new System.Drawing.Point(106, 276);
			this._applyToPACheckBox.Name = "_applyToPACheckBox";
			this._applyToPACheckBox.Size = new System.Drawing.Size(166, 17);
			this._applyToPACheckBox.TabIndex = 13;
			this._applyToPACheckBox.Text = "Appl&y To Payment Agreement";
			this._applyToPACheckBox.UseVisualStyleBackColor = true;
			// 
			// errorProvider3
			// 
			this.errorProvider3.ContainerControl = this;
			this.errorProvider3.Icon = ((System.Drawing.Icon)(resources.GetObject("errorProvider3.Icon")));
			// 
			// _paymentAmountControl
			// 
			this._paymentAmountControl.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this._paymentAmountControl.Location = new System.Drawing.Point(106, 88);
			this._paymentAmountControl.LowerRange = new decimal(new int[] {
			0,
			0,
			0,
			0});
			this._paymentAmountControl.Name = "_paymentAmountControl";
			this._paymentAmountControl.Size = new System.Drawing.Size(105, 20);
			this._paymentAmountControl.TabIndex = 7;
			this._paymentAmountControl.UpperRange = new decimal(new int[] {
			99999999,
			0,
			0,
			131072});
			this._paymentAmountControl.Value = new decimal(new int[] {
			0,
			0,
			0,
			0});
			this._paymentAmountControl.OnMoneyValueChanged += new Rallato.Controls.Core.Text.MoneyControl.MoneyValueChanged(this.PaymentAmountControl_OnMoneyValueChanged);
			this._paymentAmountControl.Validating += new System.ComponentModel.CancelEventHandler(this.PaymentAmountControl_Validating);
			// 
			// _paymentTypesListBox
			// 
			this._paymentTypesListBox.AllowGroups = false;
			this._paymentTypesListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._paymentTypesListBox.AutoSize = true;
			this._paymentTypesListBox.BackColor = System.Drawing.SystemColors.Control;
			this._paymentTypesListBox.CellEditActivation = CellEditActivateMode.None;
			this._paymentTypesListBox.DataSourceProvider = null;
			this._paymentTypesListBox.Location = new System.Drawing.Point(294, 0);
			this._paymentTypesListBox.Margin = new System.Windows.Forms.Padding(2);
			this._paymentTypesListBox.Name = "_paymentTypesListBox";
			this._paymentTypesListBox.ShowAll = false;
			this._paymentTypesListBox.ShowHeaders = System.Windows.Forms.ColumnHeaderStyle.Clickable;
			this._paymentTypesListBox.Size = new System.Drawing.Size(263, 256);
			this._paymentTypesListBox.SmallImageList = null;
			this._paymentTypesListBox.TabIndex = 14;
			this._paymentTypesListBox.SelectionChanged += new System.EventHandler(this.paymentTypesListBox_SelectionChanged);
			// 
			// _paymentDatePicker
			// 
			this._paymentDatePicker.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this._paymentDatePicker.Checked = true;
			this._paymentDatePicker.CustomFormat = "";
			this._paymentDatePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this._paymentDatePicker.Location = new System.Drawing.Point(106, 61);
			this._paymentDatePicker.Margin = new System.Windows.Forms.Padding(4);
			this._paymentDatePicker.MaxValue = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
			this._paymentDatePicker.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this._paymentDatePicker.Name = "_paymentDatePicker";
			this._paymentDatePicker.ShowCheckBox = false;
			this._paymentDatePicker.Size = new System.Drawing.Size(105, 20);
			this._paymentDatePicker.TabIndex = 5;
			this._paymentDatePicker.Value = new System.DateTime(2013, 12, 18, 9, 15, 0, 578);
			// 
			// _splitAllocationControl
			// 
			this._splitAllocationControl.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this._splitAllocationControl.Location = new System.Drawing.Point(27, 164);
			this._splitAllocationControl.Name = "_splitAllocationControl";
			this._splitAllocationControl.Size = new System.Drawing.Size(248, 82);
			this._splitAllocationControl.TabIndex = 12;
			// 
			// NewEditPostDatedChequeForm
			// 
			this.AcceptButton = this._btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.CancelButton = this._btnCancel;
			this.ClientSize = new System.Drawing.Size(567, 306);
			this.ControlBox = false;
			this.Controls.Add(this._applyToPACheckBox);
			this.Controls.Add(this._splitAllocationControl);
			this.Controls.Add(this._numericUpDownCount);
			this.Controls.Add(this._labelCount);
			this.Controls.Add(this._seriesOccuranceComboBox);
			this.Controls.Add(this._labelOccurrenceRate);
			this.Controls.Add(this._btnCancel);
			this.Controls.Add(this._btnOK);
			this.Controls.Add(this._bankNumberEditBox);
			this.Controls.Add(this._checkNumberEditBox);
			this.Controls.Add(this.chequeNumberLabel);
			this.Controls.Add(this.label2);
			this.Controls.Add(this._paymentAmountControl);
			this.Controls.Add(this.amountLabel);
			this.Controls.Add(this.dateLabel);
			this.Controls.Add(this._paymentDatePicker);
			this.Controls.Add(this._paymentTypesListBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "NewEditPostDatedChequeForm";
			this.Text = " New Cheque";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PostDatedCheckSetupForm_FormClosed);
			this.Load += new System.EventHandler(this.PostDatedCheckSetupForm_Load);
			((System.ComponentModel.ISupportInitialize)(this._numericUpDownCount)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider3)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
