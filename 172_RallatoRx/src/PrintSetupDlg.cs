using System;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Rallato.Common;
using Rallato.Shared.Nondb;

namespace Rallato.Rx
{
	public class PrintSetupDlg : Form
	{
		internal const string DTXUTILS = "RallatoUtils_Dll.dll";

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ListBox PrinterLB;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button OkBtn;
		private System.Windows.Forms.Button CancelBtn;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox FormsCB;
		private System.Windows.Forms.CheckBox PreprintedChkB;
		private System.Windows.Forms.CheckBox DispAsWordChkB;
		private System.Windows.Forms.CheckBox DisableChkB;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.NumericUpDown LeftOffsetNUD;
		private System.Windows.Forms.NumericUpDown TopOffsetNUD;
		private System.Windows.Forms.Label label4;

		/// <summary>Sets the thread's default printer, allows user to configure the default printer. </summary>
		/// <param name="hWnd">Handle to the parent window.</param>
		/// <param name="printerName">Name of the printer to be configured.</param>
		/// <param name="showDlg">Boolean value indicating whether or not to prompt the user to configure the printer.</param>
		/// <returns>Int value indicating the dialog result.</returns>
		[DllImport(DTXUTILS, EntryPoint = "DTXUTIL_SetPrinterProperties", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
		private static extern int DTXUTIL_SetPrinterProperties(IntPtr hWnd,
			[MarshalAs(UnmanagedType.LPStr)] string printerName,
			bool showDlg);

		public PrintSetupDlg()
		{
			InitializeComponent();
		}

		/// <summary>
		/// User chose OK - update the registry appropriately
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OkBtn_Click(object sender, System.EventArgs e)
		{
			if (null == FormsCB.SelectedItem)
			{
				MessageBox.Show("A valid form must be chosen", "Pelnero Dental Solutions", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}
			if (PrinterLB.SelectedIndex < 0)
			{
				MessageBox.Show("A valid printer must be chosen", "Pelnero Dental Solutions", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}

			this.DialogResult = DialogResult.OK;

			// Save the default printer
			RegFuncs.WriteAppSettings("Prescriptions", "Printer", PrinterLB.SelectedItem.ToString());

			// Save the current form
			RegFuncs.WriteAppSettings("Prescriptions", "CurrentForm", FormsCB.Text);

			// Save the preprinted paper usage
			RegFuncs.WriteAppSettings("Prescriptions", "PrePrintedPaper", PreprintedChkB.Checked ? "TRUE" : "FALSE");

			// Save print as a word checkbox
			RegFuncs.WriteAppSettings("Prescriptions", "PrintDisp", DispAsWordChkB.Checked ? 1 : 0);

			// Save the disable printing checkbox
			RegFuncs.WriteAppSettings("Prescriptions", "DisablePrint", DisableChkB.Checked ? 1 : 0);

			// Save x offset
			RegFuncs.WriteAppSettings("Prescriptions", "XOffset", ((int)LeftOffsetNUD.Value).ToString());

			// Save the y offset
			RegFuncs.WriteAppSettings("Prescriptions", "YOffset", ((int)TopOffsetNUD.Value).ToString());

			this.Close();
		}

		/// <summary>
		/// User chose cancel
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CancelBtn_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private int GetOffset(string subkey, string strValue)
		{
			int iReturnedOffset = 0;
			int.TryParse(RegFuncs.GetAppSettingsString(subkey, strValue, "0"), out iReturnedOffset);

			// Restrict the offset to the range allowed by the offset controls
			if (iReturnedOffset > 225)
				iReturnedOffset = 225;
			if (iReturnedOffset < -225)
				iReturnedOffset = -225;

			return iReturnedOffset;
		}

		private string GetDefaultPrinter()
		{
			// Look first at the printer chosen for reports
			string defaultPrinter = RegFuncs.GetAppSettingsString("Report", "Printer", string.Empty);

			if (defaultPrinter.Length <= 0)
			{
				// If we don't already have a printer name, then look for the default printer
				PrinterSettings settings = new PrinterSettings();
				foreach (string printer_loopVariable in PrinterSettings.InstalledPrinters)
				{
					string printer = printer_loopVariable;
					settings.PrinterName = printer;
					if (settings.IsDefaultPrinter)
					{
						defaultPrinter = printer;
						break;
					}
				}
			}
			return defaultPrinter;
		}

		private void PrintSetupDlg_Load(object sender, System.EventArgs e)
		{
			// Get the default printer, if any
			string defaultPrinter = RegFuncs.GetAppSettingsString("Prescriptions", "Printer", string.Empty);

			// If we haven't set a preferred printer in the past, look for one
			if (defaultPrinter.Length <= 0)
				defaultPrinter = GetDefaultPrinter();

			// Get default form
			string form = RegFuncs.GetAppSettingsString("Prescriptions", "CurrentForm", "Standard");

			// Is the Rx paper pre-printed or not
			PreprintedChkB.Checked = (0 == String.Compare(RegFuncs.GetAppSettingsString("Prescriptions", "PrePrintedPaper", "FALSE"), "TRUE", true));
			DispAsWordChkB.Checked = RegFuncs.GetAppSettingsBool("Prescriptions", "PrintDisp", false);
			DisableChkB.Checked = RegFuncs.GetAppSettingsBool("Prescriptions", "DisablePrint", false);

			// Get x offset
			LeftOffsetNUD.Value = GetOffset("Prescriptions", "XOffset");

			// Get y offset
			TopOffsetNUD.Value = GetOffset("Prescriptions", "YOffset");

			int selectedIndex = -1;
			foreach (string printerName in PrinterSettings.InstalledPrinters)
			{
				int i = PrinterLB.Items.Add(printerName);
				if (printerName == defaultPrinter)
					PrinterLB.SelectedIndex = i;
			}

			// Fill the list control with the available forms - each *.rx file is
			// a form.
            string pathname = string.Empty;
            string path = RegFuncs.GetCommonPath();
            if (BussinessRegionGetter.BusinessRuleRegion == EBusinessRuleRegion.Canada)
            {
                pathname = path + @"Templates\Prescriptions\Canada\";
            }
            else
            {
                pathname = path + @"Templates\Prescriptions\US\";
            }
			selectedIndex = AddNamesToComboBox(pathname, form);
			FormsCB.SelectedIndex = selectedIndex;
		}

		/// <summary>
		/// Adds the form names to the combo box.
		/// </summary>
		/// <param name="pathname">The pathname.</param>
		/// <param name="form">The form.</param>
		private int AddNamesToComboBox(string pathname, string form)
		{
			int selectedIndex = -1;

			string[] formStrings = System.IO.Directory.GetFiles(pathname, "*.rx");

			PrintSetupHelper printSetupHelper = new PrintSetupHelper();
			selectedIndex = printSetupHelper.AddNamesToComboBoxStrings(formStrings, form);

			foreach (string item in printSetupHelper.ComboBoxStrings)
			{
				FormsCB.Items.Add(item);
			}
			return selectedIndex;
		}

		/// <summary>
		/// Let the user edit the printer properties
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void PrinterProperties_Click(object sender, System.EventArgs e)
		{
			// Create a PrinterSettings object (needed within the EditPrinterSetings method)
			PrinterSettings printerSettings = new PrinterSettings();

			// Edit the printer settings for the selected printer
			EditPrinterSetings(printerSettings);
		}



		/// <summary>
		/// Assign print setting values for the selected printer in the printer list box
		/// and edit those settings with the windows dialog
		/// </summary>
		/// <param name="printerSettings"></param>
		/// <returns></returns>
		private DialogResult EditPrinterSetings(PrinterSettings printerSettings)
		{
			// DEFAULT SETTING
			DialogResult result = DialogResult.Cancel;

			PageSettings pageSettings = new PageSettings(printerSettings);

			// Set the printer name in the printer settings object
			// (overrides the system default printer if that printer is not actually the one selected in the printer list box)
			printerSettings.PrinterName = (string)PrinterLB.SelectedItem;

			// Show the printer properties
			DTXUTIL_SetPrinterProperties(this.Handle, printerSettings.PrinterName, true);

			return result;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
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
			this.label1 = new System.Windows.Forms.Label();
			this.PrinterLB = new System.Windows.Forms.ListBox();
			this.button1 = new System.Windows.Forms.Button();
			this.OkBtn = new System.Windows.Forms.Button();
			this.CancelBtn = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.FormsCB = new System.Windows.Forms.ComboBox();
			this.PreprintedChkB = new System.Windows.Forms.CheckBox();
			this.DispAsWordChkB = new System.Windows.Forms.CheckBox();
			this.DisableChkB = new System.Windows.Forms.CheckBox();
			this.label3 = new System.Windows.Forms.Label();
			this.LeftOffsetNUD = new System.Windows.Forms.NumericUpDown();
			this.TopOffsetNUD = new System.Windows.Forms.NumericUpDown();
			this.label4 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.LeftOffsetNUD)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.TopOffsetNUD)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(13, 13);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(93, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Default &Rx Printer:";
			// 
			// PrinterLB
			// 
			this.PrinterLB.FormattingEnabled = true;
			this.PrinterLB.Location = new System.Drawing.Point(16, 30);
			this.PrinterLB.Name = "PrinterLB";
			this.PrinterLB.Size = new System.Drawing.Size(207, 82);
			this.PrinterLB.TabIndex = 1;
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(229, 30);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(75, 23);
			this.button1.TabIndex = 2;
			this.button1.Text = "&Properties";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.PrinterProperties_Click);
			// 
			// OkBtn
			// 
			this.OkBtn.Location = new System.Drawing.Point(229, 59);
			this.OkBtn.Name = "OkBtn";
			this.OkBtn.Size = new System.Drawing.Size(75, 23);
			this.OkBtn.TabIndex = 3;
			this.OkBtn.Text = "OK";
			this.OkBtn.UseVisualStyleBackColor = true;
			this.OkBtn.Click += new System.EventHandler(this.OkBtn_Click);
			// 
			// CancelBtn
			// 
			this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelBtn.Location = new System.Drawing.Point(229, 88);
			this.CancelBtn.Name = "CancelBtn";
			this.CancelBtn.Size = new System.Drawing.Size(75, 23);
			this.CancelBtn.TabIndex = 4;
			this.CancelBtn.Text = "Cancel";
			this.CancelBtn.UseVisualStyleBackColor = true;
			this.CancelBtn.Click += new System.EventHandler(this.CancelBtn_Click);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(13, 128);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(33, 13);
			this.label2.TabIndex = 5;
			this.label2.Text = "&Form:";
			// 
			// FormsCB
			// 
			this.FormsCB.FormattingEnabled = true;
			this.FormsCB.Location = new System.Drawing.Point(16, 145);
			this.FormsCB.Name = "FormsCB";
			this.FormsCB.Size = new System.Drawing.Size(207, 21);
			this.FormsCB.TabIndex = 6;
			// 
			// PreprintedChkB
			// 
			this.PreprintedChkB.AutoSize = true;
			this.PreprintedChkB.Location = new System.Drawing.Point(16, 173);
			this.PreprintedChkB.Name = "PreprintedChkB";
			this.PreprintedChkB.Size = new System.Drawing.Size(133, 17);
			this.PreprintedChkB.TabIndex = 7;
			this.PreprintedChkB.Text = "&Using preprinted paper";
			this.PreprintedChkB.UseVisualStyleBackColor = true;
			// 
			// DispAsWordChkB
			// 
			this.DispAsWordChkB.AutoSize = true;
			this.DispAsWordChkB.Location = new System.Drawing.Point(16, 196);
			this.DispAsWordChkB.Name = "DispAsWordChkB";
			this.DispAsWordChkB.Size = new System.Drawing.Size(186, 17);
			this.DispAsWordChkB.TabIndex = 8;
			this.DispAsWordChkB.Text = "Print &number for \"Disp.\" as a word";
			this.DispAsWordChkB.UseVisualStyleBackColor = true;
			// 
			// DisableChkB
			// 
			this.DisableChkB.AutoSize = true;
			this.DisableChkB.Location = new System.Drawing.Point(16, 219);
			this.DisableChkB.Name = "DisableChkB";
			this.DisableChkB.Size = new System.Drawing.Size(99, 17);
			this.DisableChkB.TabIndex = 9;
			this.DisableChkB.Text = "&Disable Printing";
			this.DisableChkB.UseVisualStyleBackColor = true;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(33, 249);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(59, 13);
			this.label3.TabIndex = 10;
			this.label3.Text = "&Left Offset:";
			// 
			// LeftOffsetNUD
			// 
			this.LeftOffsetNUD.Location = new System.Drawing.Point(98, 247);
			this.LeftOffsetNUD.Maximum = new decimal(new int[] {
            225,
            0,
            0,
            0});
			this.LeftOffsetNUD.Minimum = new decimal(new int[] {
            225,
            0,
            0,
            -2147483648});
			this.LeftOffsetNUD.Name = "LeftOffsetNUD";
			this.LeftOffsetNUD.Size = new System.Drawing.Size(45, 20);
			this.LeftOffsetNUD.TabIndex = 11;
			// 
			// TopOffsetNUD
			// 
			this.TopOffsetNUD.Location = new System.Drawing.Point(219, 247);
			this.TopOffsetNUD.Maximum = new decimal(new int[] {
            225,
            0,
            0,
            0});
			this.TopOffsetNUD.Minimum = new decimal(new int[] {
            225,
            0,
            0,
            -2147483648});
			this.TopOffsetNUD.Name = "TopOffsetNUD";
			this.TopOffsetNUD.Size = new System.Drawing.Size(45, 20);
			this.TopOffsetNUD.TabIndex = 13;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(154, 249);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(60, 13);
			this.label4.TabIndex = 12;
			this.label4.Text = "&Top Offset:";
			// 
			// PrintSetupDlg
			// 
			this.AcceptButton = this.OkBtn;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.CancelBtn;
			this.ClientSize = new System.Drawing.Size(316, 271);
			this.Controls.Add(this.TopOffsetNUD);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.LeftOffsetNUD);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.DisableChkB);
			this.Controls.Add(this.DispAsWordChkB);
			this.Controls.Add(this.PreprintedChkB);
			this.Controls.Add(this.FormsCB);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.CancelBtn);
			this.Controls.Add(this.OkBtn);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.PrinterLB);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PrintSetupDlg";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "Print Setup";
			this.Load += new System.EventHandler(this.PrintSetupDlg_Load);
			((System.ComponentModel.ISupportInitialize)(this.LeftOffsetNUD)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.TopOffsetNUD)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
