/*
 * Modal dialog that lets a user pick a date and then deletes every late or finance charge posted
 * on that date across all accounts. ConfirmDeleteCharges drives the flow: it builds
 * option-specific messages, shows the dialog through RunDeleteChargesDlg, asks for OK/Cancel
 * confirmation, then calls ChargesRecord.DeleteChargesByDate and reports the count it returns. The
 * option given at construction changes the captions and which EProcLogClass is deleted.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Rallato.Controls.Core;
using Rallato.Common.Progress;
using Rallato.PORep.Finance;

namespace Rallato.AccountAPI.Forms {
	public class DeleteCharges : System.Windows.Forms.Form {
		#region Constructors

		public enum EDeleteChargesOptions {
			Late,
			Finance
		}

		private EDeleteChargesOptions m_chargeOption;

		/// <summary>
		/// InitializeComponent must run first because dateTimePicker1 and the labels are created
		/// there; the picker then starts at today, and SetLabels replaces the designer's
		/// placeholder text.
		/// </summary>
		public DeleteCharges(EDeleteChargesOptions chargeOption) {
			m_chargeOption = chargeOption;
		
			InitializeComponent();
			dateTimePicker1.Value = DateTime.Today;
			SetLabels();
		}

		#endregion

		#region Properties and Methods

		public DateTime GetDeleteDate() {
			return dateTimePicker1.Value;
		}

		/// <summary>
		/// Finance captions are set first and overwritten only for Late, so any option other than
		/// Late shows the finance text.
		/// </summary>
		private void SetLabels() {
			this.Text = "Delete Finance Charges";
			labelChargeDate.Text = "Finance Charge &Date:";
			labelAllCharges.Text = "All Finance Charges posted for the Finance Charge Date will be deleted from all accounts.";
			if (m_chargeOption==EDeleteChargesOptions.Late) {
				this.Text = "Delete Late Charges";
				labelChargeDate.Text = "Late Charge &Date:";
				labelAllCharges.Text = "All Late Charges posted for the Late Charge Date will be deleted from all accounts.";
			}
		}

		public static void LaunchDeleteFinanceCharges() {
			ConfirmDeleteCharges(EDeleteChargesOptions.Finance);
		}

		public static void LaunchDeleteLateCharges() {
			ConfirmDeleteCharges(EDeleteChargesOptions.Late);
		}

		/// <summary>
		/// Example for Late: the prompt reads "Delete all late charges for the displayed date?",
		/// the caption reads "Delete Late Charges", and after 5 rows are deleted the message reads
		/// "5 Late Charges have been deleted". The confirmation box appears only after the date
		/// dialog returns OK.
		/// </summary>
		public static void ConfirmDeleteCharges(EDeleteChargesOptions eDeleteChargesOptions) {
			int deletedRecords = 0;
			string messageOkCancel="Delete all", messageOkCancelButton="Delete", messageAfterDelete="";
			EProcLogClass procLogClass = EProcLogClass.FinanceCharge;
			switch (eDeleteChargesOptions) {
				case (EDeleteChargesOptions.Late):
				messageOkCancel += " late charges ";
				messageOkCancelButton += " Late Charges";
				messageAfterDelete += " Late Charges have been deleted";
				procLogClass = EProcLogClass.LateCharge;
				break;
				case (EDeleteChargesOptions.Finance):
				messageOkCancel += " finance charges ";
				messageOkCancelButton += " Finance Charges";
				messageAfterDelete += " Finance Charges have been deleted";
				procLogClass = EProcLogClass.FinanceCharge;
				break;
			}
			messageOkCancel += "for the displayed date?";
			DateTime chargeDate = RunDeleteChargesDlg(new DeleteCharges(eDeleteChargesOptions));
			// DateTime.MinValue is what RunDeleteChargesDlg returns when the dialog is cancelled,
			// so nothing is confirmed or deleted in that case.
			if (chargeDate>DateTime.MinValue) {
				if (MessageBox.Show(messageOkCancel, messageOkCancelButton, MessageBoxButtons.OKCancel, MessageBoxIcon.Stop)==DialogResult.OK) {
					deletedRecords = ChargesRecord.DeleteChargesByDate(procLogClass, chargeDate);
					MessageBox.Show(deletedRecords.ToString()+messageAfterDelete, messageOkCancelButton, MessageBoxButtons.OK);
				}
			}
		}
	
		private static DateTime RunDeleteChargesDlg(DeleteCharges deleteChargesDlg) {
			DateTime chargeDate = DateTime.MinValue;
			if(deleteChargesDlg.ShowDialog()==DialogResult.OK) {
				chargeDate = deleteChargesDlg.GetDeleteDate();
			}
			return chargeDate;
		}

		#endregion

		#region Event Handlers

		/// <summary>
		/// Setting DialogResult makes ShowDialog return OK. Cancel needs no handler because
		/// btnCancel carries DialogResult.Cancel and is the form's CancelButton.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e) {
			DialogResult = DialogResult.OK;
			Close();
		}

		#endregion

		#region Dispose

		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Component Designer generated code

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel pnlMain;
		private System.Windows.Forms.DateTimePicker dateTimePicker1;
		private System.Windows.Forms.Label labelChargeDate;
		private System.Windows.Forms.Label labelAllCharges;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOK;

		private void InitializeComponent() {
			this.pnlMain = new System.Windows.Forms.Panel();
			this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
			this.labelChargeDate = new System.Windows.Forms.Label();
			this.labelAllCharges = new System.Windows.Forms.Label();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.pnlMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlMain
			// 
			this.pnlMain.Controls.Add(this.dateTimePicker1);
			this.pnlMain.Controls.Add(this.labelChargeDate);
			this.pnlMain.Controls.Add(this.labelAllCharges);
			this.pnlMain.Controls.Add(this.btnCancel);
			this.pnlMain.Controls.Add(this.btnOK);
			this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlMain.Location = new System.Drawing.Point(0, 0);
			this.pnlMain.Name = "pnlMain";
			this.pnlMain.Size = new System.Drawing.Size(447, 305);
			this.pnlMain.TabIndex = 0;
			// 
			// dateTimePicker1
			// 
			this.dateTimePicker1.CustomFormat = "";
			this.dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dateTimePicker1.Location = new System.Drawing.Point(239, 147);
			this.dateTimePicker1.Margin = new System.Windows.Forms.Padding(6);
			this.dateTimePicker1.Name = "dateTimePicker1";
			this.dateTimePicker1.Size = new System.Drawing.Size(182, 29);
			this.dateTimePicker1.TabIndex = 7;
			// 
			// labelChargeDate
			// 
			this.labelChargeDate.AutoSize = true;
			this.labelChargeDate.Location = new System.Drawing.Point(21, 149);
			this.labelChargeDate.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
			this.labelChargeDate.Name = "labelChargeDate";
			this.labelChargeDate.Size = new System.Drawing.Size(198, 25);
			this.labelChargeDate.TabIndex = 6;
			this.labelChargeDate.Text = "Finance Charge Date";
			// 
			// labelAllCharges
			// 
			this.labelAllCharges.Location = new System.Drawing.Point(23, 29);
			this.labelAllCharges.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
			this.labelAllCharges.Name = "labelAllCharges";
			this.labelAllCharges.Size = new System.Drawing.Size(328, 102);
			this.labelAllCharges.TabIndex = 5;
			this.labelAllCharges.Text = "All Finance Charges posted for the Finance Charge Date will be deleted from all ac" +
    "counts.";
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(287, 234);
			this.btnCancel.Margin = new System.Windows.Forms.Padding(6);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(138, 42);
			this.btnCancel.TabIndex = 9;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.Location = new System.Drawing.Point(138, 234);
			this.btnOK.Margin = new System.Windows.Forms.Padding(6);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(138, 42);
			this.btnOK.TabIndex = 8;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// DeleteCharges
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(11F, 24F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(447, 305);
			this.ControlBox = false;
			this.Controls.Add(this.pnlMain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Margin = new System.Windows.Forms.Padding(6);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DeleteCharges";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "Delete Charges";
			this.pnlMain.ResumeLayout(false);
			this.pnlMain.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
