/*
 * Lets the user pick which procedure-information columns are shown for each case, backed by the
 * shared TxCaseHelper.PaneBSettingOptions object. On Load each check box is filled from its
 * matching View_ProcedureInformation_ setting, and the Other Fee label gets the fee schedule name
 * added. OK copies every check box back into the same settings before closing. Cancel closes
 * without writing, so any ticks changed in the dialog are discarded. Select All and Remove All act
 * on whatever controls sit inside ultraGroupBox1.
 */
using Rallato.Controls.TxPresenter;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using System.Linq;

namespace Rallato.TxPlanner
{
	public class ProcedureInfoDialog : System.Windows.Forms.Form
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private UltraLabel ultraLabel1;
		private UltraGroupBox ultraGroupBox1;
		private UltraButton OKBtn;
		private UltraButton CancelBtn;
		private UltraButton RemoveAllBtn;
		private UltraButton SelectAllBtn;
		private UltraCheckEditor SecondaryDentalInsuranceEstimateChk;
		private UltraCheckEditor PrimaryDentalInsuranceEstimateChk;
		private UltraCheckEditor PatientPortionChk;
		private UltraCheckEditor OtherFeeChk;
		private UltraCheckEditor FeeChk;
		private UltraCheckEditor ProcedureProgressNotesChk;
		private UltraCheckEditor DescriptionChk;
		private UltraCheckEditor SurfaceChk;
		private UltraCheckEditor ToothChk;
		private UltraCheckEditor ProcedureCodeChk;
		private UltraCheckEditor ProcedureDateChk;
		private UltraCheckEditor EntryDateChk;
		private UltraCheckEditor PreEstChk;
		private UltraCheckEditor ApptDateChk;

		public ProcedureInfoDialog()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Writes all fourteen check states back to the shared settings, then closes with OK; these
		/// settings change only on this path.
		/// </summary>
		private void OKBtn_Click(object sender, System.EventArgs e)
		{
			TxCaseHelper.PaneBSettingOptions.View_ProcedureInformation_DateEntered = EntryDateChk.Checked;
			TxCaseHelper.PaneBSettingOptions.View_ProcedureInformation_ProcedureDate = ProcedureDateChk.Checked;
			TxCaseHelper.PaneBSettingOptions.View_ProcedureInformation_ProcedureCode = ProcedureCodeChk.Checked;
			TxCaseHelper.PaneBSettingOptions.View_ProcedureInformation_Tooth = ToothChk.Checked;
			TxCaseHelper.PaneBSettingOptions.View_ProcedureInformation_Surface = SurfaceChk.Checked;
			TxCaseHelper.PaneBSettingOptions.View_ProcedureInformation_Description = DescriptionChk.Checked;
			TxCaseHelper.PaneBSettingOptions.View_ProcedureInformation_ApptDate = ApptDateChk.Checked;
			TxCaseHelper.PaneBSettingOptions.View_ProcedureInformation_ProcedureNotes = ProcedureProgressNotesChk.Checked;
			TxCaseHelper.PaneBSettingOptions.View_ProcedureInformation_Fee = FeeChk.Checked;
			TxCaseHelper.PaneBSettingOptions.View_ProcedureInformation_OtherFee = OtherFeeChk.Checked;
			TxCaseHelper.PaneBSettingOptions.View_ProcedureInformation_PatientPortion = PatientPortionChk.Checked;
			TxCaseHelper.PaneBSettingOptions.View_ProcedureInformation_PrimaryDentalInsuranceEstimate = PrimaryDentalInsuranceEstimateChk.Checked;
			TxCaseHelper.PaneBSettingOptions.View_ProcedureInformation_SecondaryDentalInsuranceEstimate = SecondaryDentalInsuranceEstimateChk.Checked;
			TxCaseHelper.PaneBSettingOptions.View_ProcedureInformation_PreEst = PreEstChk.Checked;

			DialogResult = System.Windows.Forms.DialogResult.OK;
			Close();
		}
		/// <summary>
		/// Fills each check box from its setting, pairing them one to one with the assignments in
		/// OKBtn_Click.
		/// </summary>
		private void ProcedureInfoDialog_Load(object sender, System.EventArgs e)
		{
			EntryDateChk.Checked = TxCaseHelper.PaneBSettingOptions.View_ProcedureInformation_DateEntered;
			ProcedureDateChk.Checked = TxCaseHelper.PaneBSettingOptions.View_ProcedureInformation_ProcedureDate;
			ProcedureCodeChk.Checked = TxCaseHelper.PaneBSettingOptions.View_ProcedureInformation_ProcedureCode;
			ToothChk.Checked = TxCaseHelper.PaneBSettingOptions.View_ProcedureInformation_Tooth;
			SurfaceChk.Checked = TxCaseHelper.PaneBSettingOptions.View_ProcedureInformation_Surface;
			DescriptionChk.Checked = TxCaseHelper.PaneBSettingOptions.View_ProcedureInformation_Description;
			ApptDateChk.Checked = TxCaseHelper.PaneBSettingOptions.View_ProcedureInformation_ApptDate;
			ProcedureProgressNotesChk.Checked = TxCaseHelper.PaneBSettingOptions.View_ProcedureInformation_ProcedureNotes;
			FeeChk.Checked = TxCaseHelper.PaneBSettingOptions.View_ProcedureInformation_Fee;
			OtherFeeChk.Checked = TxCaseHelper.PaneBSettingOptions.View_ProcedureInformation_OtherFee;
			PatientPortionChk.Checked = TxCaseHelper.PaneBSettingOptions.View_ProcedureInformation_PatientPortion;
			PrimaryDentalInsuranceEstimateChk.Checked = TxCaseHelper.PaneBSettingOptions.View_ProcedureInformation_PrimaryDentalInsuranceEstimate;
			SecondaryDentalInsuranceEstimateChk.Checked = TxCaseHelper.PaneBSettingOptions.View_ProcedureInformation_SecondaryDentalInsuranceEstimate;
			PreEstChk.Checked = TxCaseHelper.PaneBSettingOptions.View_ProcedureInformation_PreEst;

			// Adds at most the first 12 characters of the fee schedule name in parentheses, with
			// an ellipsis when the name is longer. For example, "Standard Fee Schedule" (21
			// characters) gives "Other Fee (Standard Fee...)". A null name gives an empty string
			// from new string on a null array, and the null length comparison is false, so the
			// label reads "Other Fee ()".
			OtherFeeChk.Text += " ("
					+ new string(TxCaseHelper.PaneBSettingOptions.FeeScheduleName?.Take(12).ToArray())
					+ (TxCaseHelper.PaneBSettingOptions.FeeScheduleName?.Length > 12 ? "...)" : ")");

		}

		/// <summary>
		/// Leaves PaneBSettingOptions untouched, so the caller's settings stay as they were before
		/// the dialog opened.
		/// </summary>
		private void CancelBtn_Click(object sender, System.EventArgs e)
		{
			DialogResult = System.Windows.Forms.DialogResult.Cancel;
			Close();
		}

		/// <summary>
		/// Casts each control in the group box to UltraCheckEditor. This works because the group
		/// box holds only the fourteen check editors; adding any other control type to it would
		/// raise an InvalidCastException here and in RemoveAllBtn_Click.
		/// </summary>
		private void SelectAllBtn_Click(object sender, System.EventArgs e)
		{
			foreach (UltraCheckEditor chkBox in this.ultraGroupBox1.Controls)
			{
				chkBox.Checked = true;
			}
		}

		private void RemoveAllBtn_Click(object sender, System.EventArgs e)
		{			
			foreach (UltraCheckEditor chkBox in this.ultraGroupBox1.Controls)
			{
				chkBox.Checked = false;
			}
		}


		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Adds the fourteen check editors to ultraGroupBox1, which is the set the Select All and
		/// Remove All loops walk. It also wires the Load and button handlers and makes OK and
		/// Cancel the form's Enter and Escape buttons.
		/// </summary>
		private void InitializeComponent()
		{
			this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
			this.PreEstChk = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.SecondaryDentalInsuranceEstimateChk = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.PrimaryDentalInsuranceEstimateChk = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.PatientPortionChk = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.OtherFeeChk = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.FeeChk = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.ProcedureProgressNotesChk = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.DescriptionChk = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.SurfaceChk = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.ToothChk = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.ProcedureCodeChk = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.ProcedureDateChk = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.EntryDateChk = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.OKBtn = new Infragistics.Win.Misc.UltraButton();
			this.CancelBtn = new Infragistics.Win.Misc.UltraButton();
			this.RemoveAllBtn = new Infragistics.Win.Misc.UltraButton();
			this.SelectAllBtn = new Infragistics.Win.Misc.UltraButton();
			this.ApptDateChk = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
			this.ultraGroupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// ultraLabel1
			// 
			this.ultraLabel1.Location = new System.Drawing.Point(9, 9);
			this.ultraLabel1.Name = "ultraLabel1";
			this.ultraLabel1.Size = new System.Drawing.Size(309, 23);
			this.ultraLabel1.TabIndex = 0;
			this.ultraLabel1.Text = "Select the columns you want to display for each Case.";
			// 
			// ultraGroupBox1
			// 
			this.ultraGroupBox1.Controls.Add(this.ApptDateChk);
			this.ultraGroupBox1.Controls.Add(this.PreEstChk);
			this.ultraGroupBox1.Controls.Add(this.SecondaryDentalInsuranceEstimateChk);
			this.ultraGroupBox1.Controls.Add(this.PrimaryDentalInsuranceEstimateChk);
			this.ultraGroupBox1.Controls.Add(this.PatientPortionChk);
			this.ultraGroupBox1.Controls.Add(this.OtherFeeChk);
			this.ultraGroupBox1.Controls.Add(this.FeeChk);
			this.ultraGroupBox1.Controls.Add(this.ProcedureProgressNotesChk);
			this.ultraGroupBox1.Controls.Add(this.DescriptionChk);
			this.ultraGroupBox1.Controls.Add(this.SurfaceChk);
			this.ultraGroupBox1.Controls.Add(this.ToothChk);
			this.ultraGroupBox1.Controls.Add(this.ProcedureCodeChk);
			this.ultraGroupBox1.Controls.Add(this.ProcedureDateChk);
			this.ultraGroupBox1.Controls.Add(this.EntryDateChk);
			this.ultraGroupBox1.Location = new System.Drawing.Point(9, 34);
			this.ultraGroupBox1.Name = "ultraGroupBox1";
			this.ultraGroupBox1.Size = new System.Drawing.Size(221, 254);
			this.ultraGroupBox1.TabIndex = 1;
			// 
			// PreEstChk
			// 
			this.PreEstChk.Location = new System.Drawing.Point(6, 224);
			this.PreEstChk.Name = "PreEstChk";
			this.PreEstChk.Size = new System.Drawing.Size(120, 20);
			this.PreEstChk.TabIndex = 15;
			this.PreEstChk.Text = "PreAuth";
			// 
			// SecondaryDentalInsuranceEstimateChk
			// 
			this.SecondaryDentalInsuranceEstimateChk.Location = new System.Drawing.Point(6, 207);
			this.SecondaryDentalInsuranceEstimateChk.Name = "SecondaryDentalInsuranceEstimateChk";
			this.SecondaryDentalInsuranceEstimateChk.Size = new System.Drawing.Size(213, 20);
			this.SecondaryDentalInsuranceEstimateChk.TabIndex = 14;
			this.SecondaryDentalInsuranceEstimateChk.Text = "Secondary Dental Insurance Estimate";
			// 
			// PrimaryDentalInsuranceEstimateChk
			// 
			this.PrimaryDentalInsuranceEstimateChk.Location = new System.Drawing.Point(6, 190);
			this.PrimaryDentalInsuranceEstimateChk.Name = "PrimaryDentalInsuranceEstimateChk";
			this.PrimaryDentalInsuranceEstimateChk.Size = new System.Drawing.Size(209, 20);
			this.PrimaryDentalInsuranceEstimateChk.TabIndex = 13;
			this.PrimaryDentalInsuranceEstimateChk.Text = "Primary Dental Insurance Estimate";
			// 
			// PatientPortionChk
			// 
			this.PatientPortionChk.Location = new System.Drawing.Point(6, 173);
			this.PatientPortionChk.Name = "PatientPortionChk";
			this.PatientPortionChk.Size = new System.Drawing.Size(120, 20);
			this.PatientPortionChk.TabIndex = 12;
			this.PatientPortionChk.Text = "Patient Portion";
			// 
			// OtherFeeChk
			// 
			this.OtherFeeChk.Location = new System.Drawing.Point(6, 156);
			this.OtherFeeChk.Name = "OtherFeeChk";
			this.OtherFeeChk.Size = new System.Drawing.Size(209, 20);
			this.OtherFeeChk.TabIndex = 11;
			this.OtherFeeChk.Text = "Other Fee";
			// 
			// FeeChk
			// 
			this.FeeChk.Location = new System.Drawing.Point(6, 139);
			this.FeeChk.Name = "FeeChk";
			this.FeeChk.Size = new System.Drawing.Size(120, 20);
			this.FeeChk.TabIndex = 10;
			this.FeeChk.Text = "Fee";
			// 
			// ProcedureProgressNotesChk
			// 
			this.ProcedureProgressNotesChk.Location = new System.Drawing.Point(6, 122);
			this.ProcedureProgressNotesChk.Name = "ProcedureProgressNotesChk";
			this.ProcedureProgressNotesChk.Size = new System.Drawing.Size(162, 20);
			this.ProcedureProgressNotesChk.TabIndex = 7;
			this.ProcedureProgressNotesChk.Text = "Procedure Progress Notes";
			// 
			// DescriptionChk
			// 
			this.DescriptionChk.Location = new System.Drawing.Point(6, 88);
			this.DescriptionChk.Name = "DescriptionChk";
			this.DescriptionChk.Size = new System.Drawing.Size(120, 20);
			this.DescriptionChk.TabIndex = 6;
			this.DescriptionChk.Text = "Description";
			// 
			// SurfaceChk
			// 
			this.SurfaceChk.Location = new System.Drawing.Point(6, 71);
			this.SurfaceChk.Name = "SurfaceChk";
			this.SurfaceChk.Size = new System.Drawing.Size(120, 20);
			this.SurfaceChk.TabIndex = 5;
			this.SurfaceChk.Text = "Surface";
			// 
			// ToothChk
			// 
			this.ToothChk.Location = new System.Drawing.Point(6, 54);
			this.ToothChk.Name = "ToothChk";
			this.ToothChk.Size = new System.Drawing.Size(120, 20);
			this.ToothChk.TabIndex = 4;
			this.ToothChk.Text = "Tooth";
			// 
			// ProcedureCodeChk
			// 
			this.ProcedureCodeChk.Location = new System.Drawing.Point(6, 37);
			this.ProcedureCodeChk.Name = "ProcedureCodeChk";
			this.ProcedureCodeChk.Size = new System.Drawing.Size(120, 20);
			this.ProcedureCodeChk.TabIndex = 3;
			this.ProcedureCodeChk.Text = "Procedure Code";
			// 
			// ProcedureDateChk
			// 
			this.ProcedureDateChk.Location = new System.Drawing.Point(6, 20);
			this.ProcedureDateChk.Name = "ProcedureDateChk";
			this.ProcedureDateChk.Size = new System.Drawing.Size(120, 20);
			this.ProcedureDateChk.TabIndex = 2;
			this.ProcedureDateChk.Text = "Procedure Date";
			// 
			// EntryDateChk
			// 
			this.EntryDateChk.Location = new System.Drawing.Point(6, 3);
			this.EntryDateChk.Name = "EntryDateChk";
			this.EntryDateChk.Size = new System.Drawing.Size(120, 20);
			this.EntryDateChk.TabIndex = 1;
			this.EntryDateChk.Text = "Entry Date";
			// 
			// OKBtn
			// 
			this.OKBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OKBtn.Location = new System.Drawing.Point(155, 295);
			this.OKBtn.Name = "OKBtn";
			this.OKBtn.Size = new System.Drawing.Size(75, 23);
			this.OKBtn.TabIndex = 2;
			this.OKBtn.Text = "OK";
			this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
			// 
			// CancelBtn
			// 
			this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelBtn.Location = new System.Drawing.Point(243, 295);
			this.CancelBtn.Name = "CancelBtn";
			this.CancelBtn.Size = new System.Drawing.Size(75, 23);
			this.CancelBtn.TabIndex = 3;
			this.CancelBtn.Text = "Cancel";
			this.CancelBtn.Click += new System.EventHandler(this.CancelBtn_Click);
			// 
			// RemoveAllBtn
			// 
			this.RemoveAllBtn.Location = new System.Drawing.Point(243, 67);
			this.RemoveAllBtn.Name = "RemoveAllBtn";
			this.RemoveAllBtn.Size = new System.Drawing.Size(75, 23);
			this.RemoveAllBtn.TabIndex = 5;
			this.RemoveAllBtn.Text = "&Remove All";
			this.RemoveAllBtn.Click += new System.EventHandler(this.RemoveAllBtn_Click);
			// 
			// SelectAllBtn
			// 
			this.SelectAllBtn.Location = new System.Drawing.Point(243, 35);
			this.SelectAllBtn.Name = "SelectAllBtn";
			this.SelectAllBtn.Size = new System.Drawing.Size(75, 23);
			this.SelectAllBtn.TabIndex = 6;
			this.SelectAllBtn.Text = "Select &All";
			this.SelectAllBtn.Click += new System.EventHandler(this.SelectAllBtn_Click);
			// 
			// ApptDateChk
			// 
			this.ApptDateChk.Location = new System.Drawing.Point(6, 105);
			this.ApptDateChk.Name = "ApptDateChk";
			this.ApptDateChk.Size = new System.Drawing.Size(120, 20);
			this.ApptDateChk.TabIndex = 16;
			this.ApptDateChk.Text = "Appointment Date";
			// 
			// ProcedureInfoDialog
			// 
			this.AcceptButton = this.OKBtn;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.CancelBtn;
			this.ClientSize = new System.Drawing.Size(338, 341);
			this.Controls.Add(this.SelectAllBtn);
			this.Controls.Add(this.RemoveAllBtn);
			this.Controls.Add(this.CancelBtn);
			this.Controls.Add(this.OKBtn);
			this.Controls.Add(this.ultraGroupBox1);
			this.Controls.Add(this.ultraLabel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ProcedureInfoDialog";
			this.Text = "Procedure Information";
			this.Load += new System.EventHandler(this.ProcedureInfoDialog_Load);
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
			this.ultraGroupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
