/*
 * Edits the printer settings in DCSettingsManager.Printer: page layout, printer name and footer
 * inclusion. Launch checks the DocCenterSetup right and builds the form, whose constructor loads
 * the current values through Populate. Launch writes the choices back through ApplySettings only
 * when the dialog returns OK. OK is enabled only while a list entry is selected.
 */
using System;
using System.Windows.Forms;
using Rallato.Document.CommonUtils.Settings;
using Rallato.Shared.Legacy;
using Rallato.Common.Security;
using System.Drawing.Printing;
using Rallato.Common.Documents;

namespace Rallato.Document.CommonUtils.HelperForms.SetupForms
{
	/// <summary>
	/// Summary description for SetupPrinterForm.
	/// </summary>
	public partial class SetupPrinterForm : Rallato.Controls.RallatoForm
	{
		#region Constructor(s)
		private SetupPrinterForm()
		{
			// InitializeComponent must come first, since it creates the controls Populate fills
			// and hooks the handler that enables OK.
			InitializeComponent();
			Populate();
		}
		#endregion

		#region Public Interface
		public static void Launch()
		{
			if(Password.CheckRights(EPermission.DocCenterSetup))
			{
				SetupPrinterForm aForm = new SetupPrinterForm();
				if(aForm.ShowDialog() == DialogResult.OK)
					aForm.ApplySettings();
			}
		}
		#endregion

		#region Helpers
		private void ApplySettings()
		{
			// Any state other than Fit to Page or Actual Size, including no radio checked, saves
			// OneThirdPage.
			if(this.fit2PageRadioButton.Checked)
				DCSettingsManager.Printer.PageLayoutSettings = EDCPrinterPageLayoutSettings.FitToPage;
			else
				if(this.actualSizeRadioButton.Checked)
				DCSettingsManager.Printer.PageLayoutSettings = EDCPrinterPageLayoutSettings.ActualSize;
			else
				DCSettingsManager.Printer.PageLayoutSettings = EDCPrinterPageLayoutSettings.OneThirdPage;

			if (this.printersListBox.SelectedIndex == -1)
				this.printersListBox.SelectedItem = "<Default Printer>";
			// The saved name is the list text, so picking the first entry stores the placeholder
			// string itself.
			DCSettingsManager.Printer.DefaultPrinterName = this.printersListBox.SelectedItem.ToString ();
			DCSettingsManager.Printer.IncludeFooter = this.footersCheckBox.Checked;
		}

		private void Populate()
		{
            Rallato.Common.Documents.EDCPrinterPageLayoutSettings layoutSettings = DCSettingsManager.Printer.PageLayoutSettings;
            switch (layoutSettings)
            {
                case EDCPrinterPageLayoutSettings.ActualSize:
                    this.actualSizeRadioButton.Checked = true;
                    break;
                case EDCPrinterPageLayoutSettings.OneThirdPage:
                    this.thridPageRadioButton.Checked = true;
                    break;
                case EDCPrinterPageLayoutSettings.FitToPage:
                // Unknown stored values fall back to Fit to Page.
                default:
                    this.fit2PageRadioButton.Checked = true;
                    break;
            }
			// Added first and unconditionally, so the list is never empty even with no installed
			// printers.
			this.printersListBox.Items.Add ("<Default Printer>");

			foreach (string aPrinterName in PrinterSettings.InstalledPrinters)
			{
				this.printersListBox.Items.Add(aPrinterName);
			}

			// A saved name matching no entry leaves nothing selected, and the check below then
			// picks the placeholder.
			this.printersListBox.SelectedItem = DCSettingsManager.Printer.DefaultPrinterName;
			if (this.printersListBox.SelectedIndex == -1 &&
				this.printersListBox.Items.Count > 0)
			{
				this.printersListBox.SelectedItem = "<Default Printer>";
			}

			this.footersCheckBox.Checked = DCSettingsManager.Printer.IncludeFooter;			
		}
		#endregion

		#region Control Event Handlers
		private void printersListBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// This also runs for the selections made in Populate.
			this.theOkayButton.Enabled = this.printersListBox.SelectedIndex != -1;
		}
        /// <summary>
        /// Keys handled here return true. Every other key returns false without calling the base
        /// implementation.
        /// </summary>
        protected override bool ProcessMnemonic (char charCode)
        {
            bool handled = true;
            switch (charCode)
            {
                case 's':
                case 'S':
                    printersListBox.Focus ();
                    break;
                case 'p':
                case 'P':
                    fit2PageRadioButton.Checked = true;
                    fit2PageRadioButton.Focus ();
                    break;
                case '3':
                    thridPageRadioButton.Checked = true;
                    thridPageRadioButton.Focus ();
                    break;
                // Unlike the other radio buttons, Actual Size is checked without moving focus.
                case 'a':
                case 'A':
                    actualSizeRadioButton.Checked = true;
                    break;
                case 'f':
                case 'F':
                    // An indeterminate box counts as unchecked and becomes Checked.
                    if (footersCheckBox.CheckState == CheckState.Checked)
                    {
                        footersCheckBox.CheckState = CheckState.Unchecked;
                    }
                    else
                    {
                        footersCheckBox.CheckState = CheckState.Checked;
                    }
                    footersCheckBox.Focus ();
                    break;
                default:
                    handled = false;
                    break;
            }
            return handled;
        }
		#endregion
	}
}
