/*
 * A modal print dialog that collects a printer, a page range, a copy count, collation, and whether
 * to print all reports or only the current one. Construction builds the controls and picks the
 * default radio choices. It then fills the printer combo with a "<Default Printer>" entry followed
 * by every installed printer, and preselects the printer saved in the application settings.
 * Setting DefaultPrinter later re-reads that saved name and reselects it. The event handlers turn
 * the page fields and the collate box on only when they apply. After OK, the caller reads the
 * results through the public properties.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Rallato.Shared.Nondb;
using Infragistics.Win;
using Pelnero.Common.Helpers;

namespace Rallato.crPrint {
	public class PrintOptions : Form {
		private string m_defaultPrinterName;
		private Infragistics.Win.Misc.UltraGroupBox GroupBoxPrinter;
		private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
		private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox2;
		private Infragistics.Win.UltraWinEditors.UltraOptionSet radioPrintRange;
		private Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit EditPageFrom;
		private Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit EditPageTo;
		private System.Windows.Forms.Label label3;
		private Infragistics.Win.Misc.UltraButton ButtonOK;
		private Infragistics.Win.Misc.UltraButton ButtonCancel;
		private System.Windows.Forms.NumericUpDown UpDownNumCopies;
		private System.Windows.Forms.Label labelTo;
		private System.Windows.Forms.Label labelFrom;
		private Infragistics.Win.UltraWinEditors.UltraComboEditor ComboPrinter;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.RadioButton radioButtonCurrentReport;
		private System.Windows.Forms.RadioButton radioButtonAllReports;
		private string m_currentReportName;
		private EReportDefaultPrinter m_eReportDefaultPrinter;
		private System.Windows.Forms.CheckBox checkBoxCollate;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private bool m_allReportsChecked;


		/// <summary>
		/// Passing 1 checks the current-report radio, and both report radios are then hidden, so
		/// the dialog shows no report choice.
		/// </summary>
		public PrintOptions() {
			//
			// Required for Windows Form Designer support
			//
			ConstructorStuff(1);
			m_currentReportName = String.Empty;
			radioButtonAllReports.Visible = false;
			radioButtonCurrentReport.Visible = false;
		}

		/// <summary>
		/// When numReports is above 1, ConstructorStuff has already checked All Reports. That fires
		/// its CheckedChanged handler, which disables the print range and collate controls.
		/// </summary>
		public PrintOptions(string currentReportName, int numReports) {
			//
			// Required for Windows Form Designer support
			//
			ConstructorStuff(numReports);
			m_currentReportName = currentReportName;

			if (numReports == 1) {
				radioButtonAllReports.Enabled = false;
			}
			else {
				radioButtonAllReports.Enabled = true;
			}

			if (currentReportName.Length > 0) {
				radioButtonCurrentReport.Text = "Current Report  (" + currentReportName + ")";
			}
			else {
				radioButtonCurrentReport.Text = "Current Report";
			}

		}

        /// <summary>
        /// Nothing in this class assigns m_eReportDefaultPrinter before this point. Any value other
        /// than Office or DocumentCenter is replaced with Office, so the first combo fill reads one
        /// of those two settings.
        /// </summary>
        private void ConstructorStuff(int numReports) {
			InitializeComponent ();
			if (m_eReportDefaultPrinter != EReportDefaultPrinter.Office &&
                m_eReportDefaultPrinter != EReportDefaultPrinter.DocumentCenter) {
				m_eReportDefaultPrinter = EReportDefaultPrinter.Office;
			}
			// Index 0 is the "All" item of the print range option set.
			radioPrintRange.CheckedIndex = 0;
			if (numReports > 1) {
				radioButtonAllReports.Checked = true;
			}
			else {
				radioButtonCurrentReport.Checked = true;
			}

			// PrintAllReports returns this field, while AllReports reads the radio button
			// directly.
			m_allReportsChecked = false;

			FillPrinterComboBox();
		}

		public EReportDefaultPrinter DefaultPrinter {
			get {
				return m_eReportDefaultPrinter;
			}
			// Reads the saved name for the new kind and keeps only the text before the first
			// comma, so "A,B" becomes "A". A comma at position 0 leaves the string whole. If no
			// combo entry matches, the current selection stays.
			set {
				m_eReportDefaultPrinter = value;
				m_defaultPrinterName = GetPrinterName (m_eReportDefaultPrinter);
				int comma = m_defaultPrinterName.IndexOf (',');
				if (comma > 0)
				{
					m_defaultPrinterName = m_defaultPrinterName.Substring(0, comma);
				}

				SetPrinterIndex ();	
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

	#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            Infragistics.Win.ValueListItem valuelistitem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valuelistitem2 = new Infragistics.Win.ValueListItem();
            GroupBoxPrinter = new Infragistics.Win.Misc.UltraGroupBox();
            radioButtonCurrentReport = new RadioButton();
            radioButtonAllReports = new RadioButton();
            label1 = new Label();
            ComboPrinter = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            labelTo = new Label();
            labelFrom = new Label();
            EditPageTo = new Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit();
            EditPageFrom = new Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit();
            radioPrintRange = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            ultraGroupBox2 = new Infragistics.Win.Misc.UltraGroupBox();
            checkBoxCollate = new CheckBox();
            UpDownNumCopies = new NumericUpDown();
            label3 = new Label();
            ButtonOK = new Infragistics.Win.Misc.UltraButton();
            ButtonCancel = new Infragistics.Win.Misc.UltraButton();
            ((System.ComponentModel.ISupportInitialize)GroupBoxPrinter).BeginInit();
            GroupBoxPrinter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)ComboPrinter).BeginInit();
            ((System.ComponentModel.ISupportInitialize)ultraGroupBox1).BeginInit();
            ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)radioPrintRange).BeginInit();
            ((System.ComponentModel.ISupportInitialize)ultraGroupBox2).BeginInit();
            ultraGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)UpDownNumCopies).BeginInit();
            SuspendLayout();
            //
            // GroupBoxPrinter
            //
            GroupBoxPrinter.Controls.Add(radioButtonCurrentReport);
            GroupBoxPrinter.Controls.Add(radioButtonAllReports);
            GroupBoxPrinter.Controls.Add(label1);
            GroupBoxPrinter.Controls.Add(ComboPrinter);
            GroupBoxPrinter.Location = new Point(8, 8);
            GroupBoxPrinter.Name = "GroupBoxPrinter";
            GroupBoxPrinter.Size = new Size(416, 128);
            GroupBoxPrinter.TabIndex = 0;
            GroupBoxPrinter.Text = "Printer";
            //
            // radioButtonCurrentReport
            //
            radioButtonCurrentReport.AutoSize = true;
            radioButtonCurrentReport.Location = new Point(36, 90);
            radioButtonCurrentReport.Name = "radioButtonCurrentReport";
            radioButtonCurrentReport.Size = new Size(94, 17);
            radioButtonCurrentReport.TabIndex = 4;
            radioButtonCurrentReport.TabStop = true;
            radioButtonCurrentReport.Text = "Current Report";
            radioButtonCurrentReport.UseVisualStyleBackColor = true;
            //
            // radioButtonAllReports
            //
            radioButtonAllReports.AutoSize = true;
            radioButtonAllReports.Location = new Point(36, 61);
            radioButtonAllReports.Name = "radioButtonAllReports";
            radioButtonAllReports.Size = new Size(76, 17);
            radioButtonAllReports.TabIndex = 3;
            radioButtonAllReports.TabStop = true;
            radioButtonAllReports.Text = "All Reports";
            radioButtonAllReports.UseVisualStyleBackColor = true;
            radioButtonAllReports.CheckedChanged += new EventHandler(radioButtonAllReports_CheckedChanged);
            //
            // label1
            //
            label1.ImageAlign = ContentAlignment.MiddleLeft;
            label1.Location = new Point(16, 24);
            label1.Name = "label1";
            label1.Size = new Size(56, 16);
            label1.TabIndex = 1;
            label1.Text = "Name:";
            label1.TextAlign = ContentAlignment.MiddleRight;
            //
            // ComboPrinter
            //
            ComboPrinter.Location = new Point(80, 24);
            ComboPrinter.Name = "ComboPrinter";
            ComboPrinter.Size = new Size(208, 21);
            ComboPrinter.SyncWithCurrencyManager = false;
            ComboPrinter.TabIndex = 0;
            //
            // ultraGroupBox1
            //
            ultraGroupBox1.Controls.Add(labelTo);
            ultraGroupBox1.Controls.Add(labelFrom);
            ultraGroupBox1.Controls.Add(EditPageTo);
            ultraGroupBox1.Controls.Add(EditPageFrom);
            ultraGroupBox1.Controls.Add(radioPrintRange);
            ultraGroupBox1.Location = new Point(8, 144);
            ultraGroupBox1.Name = "ultraGroupBox1";
            ultraGroupBox1.Size = new Size(232, 124);
            ultraGroupBox1.TabIndex = 1;
            ultraGroupBox1.Text = "Print Range";
            //
            // labelTo
            //
            labelTo.Location = new Point(160, 64);
            labelTo.Name = "labelTo";
            labelTo.Size = new Size(24, 16);
            labelTo.TabIndex = 4;
            labelTo.Text = "To:";
            labelTo.TextAlign = ContentAlignment.MiddleRight;
            //
            // labelFrom
            //
            labelFrom.Location = new Point(83, 64);
            labelFrom.Name = "labelFrom";
            labelFrom.Size = new Size(37, 16);
            labelFrom.TabIndex = 3;
            labelFrom.Text = "From:";
            labelFrom.TextAlign = ContentAlignment.MiddleRight;
            //
            // EditPageTo
            //
            EditPageTo.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.Integer;
            EditPageTo.InputMask = "nnnn";
            EditPageTo.Location = new Point(184, 64);
            EditPageTo.Name = "EditPageTo";
            EditPageTo.PromptChar = ' ';
            EditPageTo.Size = new Size(32, 20);
            EditPageTo.TabIndex = 2;
            //
            // EditPageFrom
            //
            EditPageFrom.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.Integer;
            EditPageFrom.InputMask = "nnnn";
            EditPageFrom.Location = new Point(120, 64);
            EditPageFrom.Name = "EditPageFrom";
            EditPageFrom.PromptChar = ' ';
            EditPageFrom.Size = new Size(32, 20);
            EditPageFrom.TabIndex = 1;
            //
            // radioPrintRange
            //
            radioPrintRange.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            valuelistitem1.DataValue = "All";
            valuelistitem1.DisplayText = "All";
            valuelistitem2.DataValue = "Pages";
            valuelistitem2.DisplayText = "Pages";
            radioPrintRange.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valuelistitem1,
            valuelistitem2});
            radioPrintRange.ItemSpacingVertical = 18;
            radioPrintRange.Location = new Point(16, 24);
            radioPrintRange.Name = "radioPrintRange";
            radioPrintRange.Size = new Size(72, 64);
            radioPrintRange.TabIndex = 0;
            radioPrintRange.ValueChanged += new EventHandler(radioPrintRange_ValueChanged);
            //
            // ultraGroupBox2
            //
            ultraGroupBox2.Controls.Add(checkBoxCollate);
            ultraGroupBox2.Controls.Add(UpDownNumCopies);
            ultraGroupBox2.Controls.Add(label3);
            ultraGroupBox2.Location = new Point(248, 144);
            ultraGroupBox2.Name = "ultraGroupBox2";
            ultraGroupBox2.Size = new Size(176, 88);
            ultraGroupBox2.TabIndex = 2;
            ultraGroupBox2.Text = "Copies";
            //
            // checkBoxCollate
            //
            checkBoxCollate.AutoSize = true;
            checkBoxCollate.Location = new Point(25, 57);
            checkBoxCollate.Name = "checkBoxCollate";
            checkBoxCollate.Size = new Size(93, 17);
            checkBoxCollate.TabIndex = 2;
            checkBoxCollate.Text = "Collate Copies";
            checkBoxCollate.UseVisualStyleBackColor = true;
            //
            // UpDownNumCopies
            //
            UpDownNumCopies.Location = new Point(112, 27);
            UpDownNumCopies.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            UpDownNumCopies.Name = "UpDownNumCopies";
            UpDownNumCopies.Size = new Size(40, 20);
            UpDownNumCopies.TabIndex = 1;
            UpDownNumCopies.Value = new decimal(new int[] { 1, 0, 0, 0 });
            UpDownNumCopies.ValueChanged += new EventHandler(UpDownNumCopies_ValueChanged);
            //
            // label3
            //
            label3.Location = new Point(8, 28);
            label3.Name = "label3";
            label3.Size = new Size(96, 16);
            label3.TabIndex = 0;
            label3.Text = "Number of copies:";
            //
            // ButtonOK
            //
            ButtonOK.Location = new Point(256, 244);
            ButtonOK.Name = "ButtonOK";
            ButtonOK.Size = new Size(75, 23);
            ButtonOK.TabIndex = 3;
            ButtonOK.Text = "OK";
            ButtonOK.Click += new EventHandler(ButtonOK_Click);
            //
            // ButtonCancel
            //
            ButtonCancel.DialogResult = DialogResult.Cancel;
            ButtonCancel.Location = new Point(344, 244);
            ButtonCancel.Name = "ButtonCancel";
            ButtonCancel.Size = new Size(75, 23);
            ButtonCancel.TabIndex = 4;
            ButtonCancel.Text = "Cancel";
            //
            // PrintOptions
            //
            AcceptButton = ButtonOK;
            AutoScaleBaseSize = new Size(5, 13);
            CancelButton = ButtonCancel;
            ClientSize = new Size(432, 280);
            ControlBox = false;
            Controls.Add(ButtonCancel);
            Controls.Add(ButtonOK);
            Controls.Add(ultraGroupBox2);
            Controls.Add(ultraGroupBox1);
            Controls.Add(GroupBoxPrinter);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "PrintOptions";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Print";
            ((System.ComponentModel.ISupportInitialize)GroupBoxPrinter).EndInit();
            GroupBoxPrinter.ResumeLayout(false);
            GroupBoxPrinter.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)ComboPrinter).EndInit();
            ((System.ComponentModel.ISupportInitialize)ultraGroupBox1).EndInit();
            ultraGroupBox1.ResumeLayout(false);
            ultraGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)radioPrintRange).EndInit();
            ((System.ComponentModel.ISupportInitialize)ultraGroupBox2).EndInit();
            ultraGroupBox2.ResumeLayout(false);
            ultraGroupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)UpDownNumCopies).EndInit();
            ResumeLayout(false);
        }
		#endregion

		/// <summary>
		/// "&lt;Default Printer&gt;" is reported as an empty string. After OK, this holds the text
		/// of the selected combo entry.
		/// </summary>
		public string PrinterName {
			get {
				if (String.Compare (m_defaultPrinterName, "<Default Printer>") == 0) {
					return string.Empty;
				}
				return m_defaultPrinterName;
			}
			set {
				m_defaultPrinterName = value;
			}
		}
		public bool AllReports {
			get {
				return radioButtonAllReports.Checked;
			}
		}
		public int NumCopies {
			get {
				return (int) UpDownNumCopies.Value;
			}
			// Clamps to the control's range, so 0 becomes the designer minimum of 1. The collate
			// state is then refreshed, because it depends on the count.
			set {
				if (value > UpDownNumCopies.Maximum) {
					UpDownNumCopies.Value = UpDownNumCopies.Maximum;
				}
				else if (value < UpDownNumCopies.Minimum) {
					UpDownNumCopies.Value = UpDownNumCopies.Minimum;
				}
				else {
					UpDownNumCopies.Value = value;
				}
				EnableCheckBoxCollate ();
			}
		}
		public int StartPage {
			get {
				// An empty masked edit yields DBNull, which is reported as page 0.
				if (EditPageFrom.Value != DBNull.Value) {
					return (int) EditPageFrom.Value;
				}
				return 0;
			}
		}
		public int EndPage {
			get {
				// Same rule as StartPage: an empty field gives 0.
				if (EditPageTo.Value != DBNull.Value) {
					return (int) EditPageTo.Value;
				}
				return 0;
			}
		}
		public bool Collate {
			get {
				bool retVal = checkBoxCollate.Checked;
				// Collation is never reported while all reports are chosen, whatever the checkbox
				// shows.
				if (radioButtonAllReports.Checked) {
					retVal = false;
				}
				return retVal;
			}
			set {
				checkBoxCollate.Checked = value;
			}
		}

		private void radioPrintRange_ValueChanged(object sender, System.EventArgs e) {
			bool bEnabled = (string)this.radioPrintRange.CheckedItem.DataValue == "Pages";
			this.labelFrom.Enabled = bEnabled;
			this.EditPageFrom.Enabled = bEnabled;
			this.labelTo.Enabled = bEnabled;
			this.EditPageTo.Enabled = bEnabled;
		}

		/// <summary>
		/// Maps the printer kind to a section and key of the application settings. Unlisted kinds
		/// use the Report/Printer pair. A missing setting gives an empty string.
		/// </summary>
		private string GetPrinterName(EReportDefaultPrinter printer) {
			string section = string.Empty;
			string key = string.Empty;
			switch (printer) {
				case EReportDefaultPrinter.Office: 
					section = "Report";
					key = "Printer";
					break;
				case EReportDefaultPrinter.Chart: 
					section = "CHART";
					key = "Printer";
					break;
	            case EReportDefaultPrinter.DocumentCenter:
	                section = "DocCenter";
	                key = "DefaultPrinter";
			        break;
				default: 
					section = "Report";
					key = "Printer";
					break;
			}
			return RegFuncs.GetAppSettingsString(section, key, "");
		}

		/// <summary>
		/// Entry 0 is "&lt;Default Printer&gt;", so the installed printer at position count sits at
		/// combo index count+1. A match at position 2 selects index 3. With no match, index stays
		/// 0.
		/// </summary>
		private void FillPrinterComboBox() {
			int index = 0;
			m_defaultPrinterName = GetPrinterName (m_eReportDefaultPrinter);
			int comma = m_defaultPrinterName.IndexOf (',');
			if (comma > 0) {
				m_defaultPrinterName = m_defaultPrinterName.Substring (0, comma);
			}

			try {
				string tempString = "<Default Printer>";
				ComboPrinter.Items.Add(tempString);
				for (int count = 0; count < System.Drawing.Printing.PrinterSettings.InstalledPrinters.Count; count++) {
					tempString = System.Drawing.Printing.PrinterSettings.InstalledPrinters[count];
					ComboPrinter.Items.Add (tempString);
					// If several printers match, the last one wins.
					if (tempString == m_defaultPrinterName) {
						index = count + 1;
					}
				}
            }
            catch(Exception exc) {
				// If enumerating printers throws, the exception text is shown, and the entries
				// already added stay in the combo.
				string message = exc.ToString();
				string caption = "error";
				MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation); 
			}

			if (index < this.ComboPrinter.Items.Count) {
				ComboPrinter.SelectedIndex = index;
				ComboPrinter.SelectedItem = ComboPrinter.Items [index];
			}
		}

		/// <summary>
		/// The comparison is exact and case-sensitive, and the loop keeps going after a match, so
		/// the last equal entry is selected. A null or empty name changes nothing.
		/// </summary>
		public void SetPrinterIndex () {
			if (m_defaultPrinterName != null && m_defaultPrinterName.Length > 0) {
				int useableindex = 0;
				for (useableindex = 0; useableindex < ComboPrinter.Items.Count; useableindex ++) {
					if (String.Compare (ComboPrinter.Items [useableindex].ToString(), m_defaultPrinterName) == 0) {
						ComboPrinter.SelectedIndex = useableindex;
						ComboPrinter.SelectedItem = ComboPrinter.Items [useableindex];
					}
				}
			}
		}

		private void ButtonOK_Click (object sender, System.EventArgs e) {
			// Stores the user's choice so that PrinterName returns it.
			m_defaultPrinterName = ComboPrinter.SelectedItem.ToString();
			DialogResult = DialogResult.OK;
			Close();
		}
		public bool PrintAllReports {
			get {
				return m_allReportsChecked;
			}
		}

		public string CurrentReportName {
			get {
				return m_currentReportName;
			}
			set {
				m_currentReportName = value;
			}
		}

		/// <summary>
		/// Choosing all reports disables the range choice and both page fields. Otherwise the page
		/// fields are restored from the current All/Pages choice.
		/// </summary>
		private void radioButtonAllReports_CheckedChanged (object sender, System.EventArgs e) {
			bool AllReportsChecked = radioButtonAllReports.Checked;
			this.radioPrintRange.Enabled = !AllReportsChecked;
			EnableCheckBoxCollate ();
			if (AllReportsChecked) {
				this.labelFrom.Enabled = false;
				this.EditPageFrom.Enabled = false;
				this.labelTo.Enabled = false;
				this.EditPageTo.Enabled = false;
			}
			else {
				this.radioPrintRange_ValueChanged (sender, e);
			}
		}

		private void UpDownNumCopies_ValueChanged(object sender, System.EventArgs e) {
			EnableCheckBoxCollate();
		}

		/// <summary>
		/// Collation is offered only for the current report with more than one copy.
		/// </summary>
		private void EnableCheckBoxCollate () {
			if (radioButtonAllReports.Checked) {
				checkBoxCollate.Enabled = false;
				return;
			}
			checkBoxCollate.Enabled = (UpDownNumCopies.Value > 1);
		}
	}
}
