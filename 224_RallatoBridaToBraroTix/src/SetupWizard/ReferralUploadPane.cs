/*
 * Wizard page for the referral-upload options: date windows, chart and insurance extras, the
 * referring provider, progress-note filters and an e-mail note. The constructor fills the controls
 * from m_wSettings.ReferralSettings, and change handlers enable or disable the controls that
 * depend on other choices. The Deactivate handler copies the controls back into the same settings
 * and stores VerifyData's result in the parent's noErrorFlag. Back and Next hand control to the
 * parent wizard only after VerifyData succeeds. Cancel sets m_cancelled first, so the Deactivate
 * that follows writes nothing back.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Rallato.Common;
using Rallato.Persist;
using Rallato.PORep.Practice;

namespace Rallato.BridaTo.BraroTix.SetupWizard
{
	public class ReferralUploadPane : Rallato.Controls.RallatoForm
	{
		private Rallato.Controls.RallatoGroupBox rallatoGroupBox1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox cmbRefUnits;
		private System.Windows.Forms.NumericUpDown nudRefValue;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.CheckBox cbSkipDups;
		private System.Windows.Forms.CheckBox cbIncMedAlerts;
		private System.Windows.Forms.CheckBox cbIncPerioDate;
		private System.Windows.Forms.CheckBox cbIncMedIns;
		private System.Windows.Forms.CheckBox cbIncDentalIns;
		private System.Windows.Forms.RadioButton rbUseOtherProv;
		private System.Windows.Forms.RadioButton rbUsePatProv;
		private System.Windows.Forms.ComboBox cmbUseProv;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.RadioButton rbIncProgNotes;
		private System.Windows.Forms.RadioButton rbDoNotIncProgNotes;
		private System.Windows.Forms.ComboBox cmbToUnits;
		private System.Windows.Forms.ComboBox cmbFromUnits;
		private System.Windows.Forms.NumericUpDown nudToValue;
		private System.Windows.Forms.NumericUpDown nudFromValue;
		private System.Windows.Forms.CheckBox cbIncClinicalNotes;
		private System.Windows.Forms.CheckBox cbIncProcedureNotes;
		private System.Windows.Forms.CheckBox cbIncTreatmentPlan;
		private System.Windows.Forms.CheckBox cbIncConditions;
		private System.Windows.Forms.CheckBox cbIncExisting;
		private System.Windows.Forms.CheckBox cbIncComplete;
		private Rallato.Controls.RallatoGroupBox rallatoGroupBox2;
		private Rallato.Controls.RallatoGroupBox rallatoGroupBox3;
		private Rallato.Controls.RallatoGroupBox rallatoGroupBox4;
		private Rallato.Controls.RallatoGroupBox rallatoGroupBox5;
		private Rallato.CustomControl.PinkieControls.ButtonXP bttnBack;
		private Rallato.CustomControl.PinkieControls.ButtonXP bttnNext;
		private Rallato.CustomControl.PinkieControls.ButtonXP bttnCancel;
		private System.Windows.Forms.RadioButton rbIncOnlyTP;
		private System.Windows.Forms.RadioButton rbIncEntireTP;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.CheckBox cbIncRefNotes;
		private System.Windows.Forms.TextBox tbReferralNote;
		private System.Windows.Forms.LinkLabel llHelp;
		private Label label1;
		private Panel panel1;
		/// <summary>
		/// Settings object shared with the parent wizard; it is read in the constructor and written
		/// in ReferralUploadPane_Deactivate.
		/// </summary>
		private WizardSettings m_wSettings;
		private SetupWizardMain m_parent;
		/// <summary>
		/// Set only by Cancel; once it is true, Deactivate stops copying control values into the
		/// settings and no longer updates noErrorFlag.
		/// </summary>
		private bool m_cancelled = false;

		public ReferralUploadPane(SetupWizardMain myParent, ref WizardSettings settings)
		{
			InitializeComponent();

            // The medical insurance box stays visible only in the Canadian business-rule region,
            // but its checked state is still loaded and saved in every region.
            if (BussinessRegionGetter.BusinessRuleRegion != EBusinessRuleRegion.Canada)
            {
                cbIncMedIns.Visible = false;
            }

			m_parent = myParent;
			m_wSettings = settings;
            
			m_parent.TitleModifier("WebSync Wizard - Referral Upload Setup");			
			// Starts clean; Deactivate replaces this with the result of VerifyData.
			m_parent.noErrorFlag = true;
			
			// Only active providers of the primary class are offered, with their ProviderId values
			// as the combo items; useProv is later saved as the combo's text.
			EntityCollection<ProviderRecord> allProviders = EntityCollection<ProviderRecord>.LoadAll();
			foreach (ProviderRecord p in allProviders)
			{
				if (p.Class == Rallato.Common.Progress.ProviderClass.Primary && !p.Inactive)
					cmbUseProv.Items.Add(p.ProviderId);
			}


			// NumericUpDown.Value throws for a number outside Minimum..Maximum, and
			// InitializeComponent sets Minimum to 1 here and on both progress-note values. So the
			// stored refValue, pnFromValue and pnToValue must lie between 1 and the default
			// Maximum of 100.
			nudRefValue.Value          = m_wSettings.ReferralSettings.refValue;
			cmbRefUnits.Text		   = m_wSettings.ReferralSettings.refUnits;

			cbSkipDups.Checked         = m_wSettings.ReferralSettings.skipDups;
			cbIncPerioDate.Checked     = m_wSettings.ReferralSettings.incPerioDate;
			cbIncMedAlerts.Checked     = m_wSettings.ReferralSettings.incMedAlerts;
			cbIncDentalIns.Checked     = m_wSettings.ReferralSettings.incDentalIns;
			cbIncMedIns.Checked        = m_wSettings.ReferralSettings.incMedIns;

			// Each radio pair stores a single flag, so the other button is checked explicitly when
			// the flag is false; both buttons share a container, so checking one clears the other.
			rbUsePatProv.Checked       = m_wSettings.ReferralSettings.usePatProv;
			if (!rbUsePatProv.Checked)
				rbUseOtherProv.Checked = true;
			cmbUseProv.Text            = m_wSettings.ReferralSettings.useProv;

			// Checking rbDoNotIncProgNotes here raises its CheckedChanged handler, which disables
			// every progress-note control. When incProgressNotes is true, that handler never runs
			// and the controls keep their enabled designer state.
			rbIncProgNotes.Checked     = m_wSettings.ReferralSettings.incProgressNotes;
			if (!rbIncProgNotes.Checked)
				rbDoNotIncProgNotes.Checked = true;

			nudFromValue.Value		   = m_wSettings.ReferralSettings.pnFromValue;
			cmbFromUnits.Text		   = m_wSettings.ReferralSettings.pnFromUnits;
			nudToValue.Value		   = m_wSettings.ReferralSettings.pnToValue;
			cmbToUnits.Text			   = m_wSettings.ReferralSettings.pnToUnits;
			cbIncComplete.Checked	   = m_wSettings.ReferralSettings.pnIncCompleted;
			cbIncExisting.Checked	   = m_wSettings.ReferralSettings.pnIncExisting;
			cbIncConditions.Checked	   = m_wSettings.ReferralSettings.pnIncConditions;
			cbIncTreatmentPlan.Checked = m_wSettings.ReferralSettings.pnIncTreatmentPlan;
			cbIncProcedureNotes.Checked= m_wSettings.ReferralSettings.pnIncProcedureNotes;
			cbIncClinicalNotes.Checked = m_wSettings.ReferralSettings.pnIncClinicalNotes;
			rbIncEntireTP.Checked	   = m_wSettings.ReferralSettings.pnIncEntireTP;
			rbIncOnlyTP.Checked		   = m_wSettings.ReferralSettings.pnIncOnlyTP;

			cbIncRefNotes.Checked      = m_wSettings.ReferralSettings.incRefNote;
			tbReferralNote.Text		   = m_wSettings.ReferralSettings.referralNote;
		}

		/// <summary>
		/// Child.RefUp tells the parent which pane is navigating; after VerifyData's warning,
		/// invalid input keeps the user on this page.
		/// </summary>
		private void bttnBack_Click(object sender, System.EventArgs e)
		{
			if (VerifyData())
				m_parent.BackHandler(Child.RefUp);
		}

		private void bttnNext_Click(object sender, System.EventArgs e)
		{
			if (VerifyData())
				m_parent.NextHandler(Child.RefUp);
		}

		private void bttnCancel_Click(object sender, System.EventArgs e)
		{
			// Must be set before CancelHandler, because leaving the pane raises Deactivate, which
			// checks this flag.
			m_cancelled = true;
			m_parent.CancelHandler();
		}

		private void cmbRefUnits_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// "Today" needs no count, so the number box is disabled. The text compared here must
			// match the item strings added in InitializeComponent.
			if (cmbRefUnits.Text == "Today")
				nudRefValue.Enabled = false;
			else
				nudRefValue.Enabled = true;
		}

		private void cmbToUnits_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (cmbToUnits.Text == "Today")
				nudToValue.Enabled = false;

			// Re-enables the count only while progress notes are included, so picking a unit never
			// revives a control that rbDoNotIncProgNotes_CheckedChanged disabled.
			if (cmbToUnits.Text != "Today" && rbIncProgNotes.Checked)
				nudToValue.Enabled = true;
		}

		/// <summary>
		/// Shows the first warning that applies and returns false. The checks run in order:
		/// progress-note range, zero values, referral date, then provider. Callers use the result
		/// to allow navigation or to set noErrorFlag.
		/// </summary>
		private bool VerifyData()
		{
			//verify Progress Note dates
			if (rbIncProgNotes.Checked)
			{
				int fromType = 0,
					toType = 0;

				// Units are ranked by size: Day 1, Week 2, Month 3, and any other text (the list's
				// Year) 4. The "to" list ranks Today as 0 and any unmatched text (its Month) as 3.
				if (cmbFromUnits.Text == "Day(s) ago")
					fromType = 1;
				else if (cmbFromUnits.Text == "Week(s) ago")
					fromType = 2;
				else if (cmbFromUnits.Text == "Month(s) ago")
					fromType = 3;
				else
					fromType = 4;

				if (cmbToUnits.Text == "Today")
					toType = 0;
				else if (cmbToUnits.Text == "Day(s) ago")
					toType = 1;
				else if (cmbToUnits.Text == "Week(s) ago")
					toType = 2;
				else
					toType = 3;

				// Rejects the range when the end lies in a larger unit than the start, or in the
				// same unit with a larger count. From 2 Week(s) ago to 3 Week(s) ago gives types 2
				// and 2 with 3 > 2, so it fails. From 1 Month(s) ago to 2 Week(s) ago gives 3 and
				// 2, so it passes. Counts in different units are never converted or compared.
				if (((nudToValue.Value > nudFromValue.Value) && fromType == toType) || toType > fromType)
				{
						MessageBox.Show ("Invalid Date Range", "WebSync Wizard", 
							MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return false;
				}
				else
				{
					// A zero start is allowed only when the start unit is days.
					if (nudToValue.Value == 0 || (nudFromValue.Value == 0 && fromType != 1))
					{
						MessageBox.Show ("Date values cannot be zero", "WebSync Wizard", 
							MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return false;
					}
				}
			}
			

			//verify Referral Date
			if (nudRefValue.Value == 0 && cmbRefUnits.Text != "Today")
			{
				// Reached only when the referral count is zero and the unit is not Today; with
				// Today the count is ignored.
				MessageBox.Show ("Date values cannot be zero", "WebSync Wizard", 
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}

			// The provider combo is required only when "Use Provider" is selected, and
			// whitespace-only text counts as empty. The & operator evaluates both sides.
			if (rbUseOtherProv.Checked & cmbUseProv.Text.Trim() == "")
			{
				MessageBox.Show ("You must select a provider", "WebSync Wizard", 
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}

			return true;
		}

        #region Designer Generated Code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Besides layout, this wires the event handlers the pane relies on; cmbFromUnits gets no
        /// change handler. Through AcceptButton and CancelButton, Enter triggers Next and Esc
        /// triggers Cancel. The referral note is capped at 200 characters.
        /// </summary>
        private void InitializeComponent()
        {
            this.cbSkipDups = new System.Windows.Forms.CheckBox();
            this.cmbRefUnits = new System.Windows.Forms.ComboBox();
            this.nudRefValue = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.cbIncMedAlerts = new System.Windows.Forms.CheckBox();
            this.cbIncPerioDate = new System.Windows.Forms.CheckBox();
            this.cbIncMedIns = new System.Windows.Forms.CheckBox();
            this.cbIncDentalIns = new System.Windows.Forms.CheckBox();
            this.cmbUseProv = new System.Windows.Forms.ComboBox();
            this.rbUseOtherProv = new System.Windows.Forms.RadioButton();
            this.rbUsePatProv = new System.Windows.Forms.RadioButton();
            this.cmbToUnits = new System.Windows.Forms.ComboBox();
            this.cmbFromUnits = new System.Windows.Forms.ComboBox();
            this.nudToValue = new System.Windows.Forms.NumericUpDown();
            this.nudFromValue = new System.Windows.Forms.NumericUpDown();
            this.cbIncClinicalNotes = new System.Windows.Forms.CheckBox();
            this.cbIncProcedureNotes = new System.Windows.Forms.CheckBox();
            this.cbIncConditions = new System.Windows.Forms.CheckBox();
            this.cbIncExisting = new System.Windows.Forms.CheckBox();
            this.cbIncComplete = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.rbIncProgNotes = new System.Windows.Forms.RadioButton();
            this.rbDoNotIncProgNotes = new System.Windows.Forms.RadioButton();
            this.cbIncTreatmentPlan = new System.Windows.Forms.CheckBox();
            this.rbIncOnlyTP = new System.Windows.Forms.RadioButton();
            this.rbIncEntireTP = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.cbIncRefNotes = new System.Windows.Forms.CheckBox();
            this.tbReferralNote = new System.Windows.Forms.TextBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.llHelp = new System.Windows.Forms.LinkLabel();
            this.bttnBack = new Rallato.CustomControl.PinkieControls.ButtonXP();
            this.bttnNext = new Rallato.CustomControl.PinkieControls.ButtonXP();
            this.bttnCancel = new Rallato.CustomControl.PinkieControls.ButtonXP();
            this.rallatoGroupBox1 = new Rallato.Controls.RallatoGroupBox();
            this.rallatoGroupBox2 = new Rallato.Controls.RallatoGroupBox();
            this.rallatoGroupBox3 = new Rallato.Controls.RallatoGroupBox();
            this.rallatoGroupBox4 = new Rallato.Controls.RallatoGroupBox();
            this.rallatoGroupBox5 = new Rallato.Controls.RallatoGroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.nudRefValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudToValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudFromValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.rallatoGroupBox1.SuspendLayout();
            this.rallatoGroupBox2.SuspendLayout();
            this.rallatoGroupBox3.SuspendLayout();
            this.rallatoGroupBox4.SuspendLayout();
            this.rallatoGroupBox5.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cbSkipDups
            // 
            this.cbSkipDups.AutoSize = true;
            this.cbSkipDups.Location = new System.Drawing.Point(27, 66);
            this.cbSkipDups.Name = "cbSkipDups";
            this.cbSkipDups.Size = new System.Drawing.Size(179, 17);
            this.cbSkipDups.TabIndex = 26;
            this.cbSkipDups.Text = "Skip Referrals Already Uploaded";
            this.cbSkipDups.UseVisualStyleBackColor = true;
            // 
            // cmbRefUnits
            // 
            this.cmbRefUnits.FormattingEnabled = true;
            this.cmbRefUnits.Items.AddRange(new object[] {
            "Month(s) ago",
            "Week(s) ago",
            "Day(s) ago",
            "Today"});
            this.cmbRefUnits.Location = new System.Drawing.Point(79, 41);
            this.cmbRefUnits.Name = "cmbRefUnits";
            this.cmbRefUnits.Size = new System.Drawing.Size(93, 21);
            this.cmbRefUnits.TabIndex = 2;
            this.cmbRefUnits.SelectedIndexChanged += new System.EventHandler(this.cmbRefUnits_SelectedIndexChanged);
            // 
            // nudRefValue
            // 
            this.nudRefValue.Location = new System.Drawing.Point(27, 41);
            this.nudRefValue.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudRefValue.Name = "nudRefValue";
            this.nudRefValue.Size = new System.Drawing.Size(46, 20);
            this.nudRefValue.TabIndex = 1;
            this.nudRefValue.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(24, 25);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(78, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "Referred Since";
            // 
            // cbIncMedAlerts
            // 
            this.cbIncMedAlerts.AutoSize = true;
            this.cbIncMedAlerts.Location = new System.Drawing.Point(27, 47);
            this.cbIncMedAlerts.Name = "cbIncMedAlerts";
            this.cbIncMedAlerts.Size = new System.Drawing.Size(130, 17);
            this.cbIncMedAlerts.TabIndex = 1;
            this.cbIncMedAlerts.Text = "Include Medical Alerts";
            this.cbIncMedAlerts.UseVisualStyleBackColor = true;
            // 
            // cbIncPerioDate
            // 
            this.cbIncPerioDate.AutoSize = true;
            this.cbIncPerioDate.Location = new System.Drawing.Point(27, 27);
            this.cbIncPerioDate.Name = "cbIncPerioDate";
            this.cbIncPerioDate.Size = new System.Drawing.Size(166, 17);
            this.cbIncPerioDate.TabIndex = 0;
            this.cbIncPerioDate.Text = "Include Last Perio Exam Date";
            this.cbIncPerioDate.UseVisualStyleBackColor = true;
            // 
            // cbIncMedIns
            // 
            this.cbIncMedIns.AutoSize = true;
            this.cbIncMedIns.Location = new System.Drawing.Point(27, 46);
            this.cbIncMedIns.Name = "cbIncMedIns";
            this.cbIncMedIns.Size = new System.Drawing.Size(151, 17);
            this.cbIncMedIns.TabIndex = 2;
            this.cbIncMedIns.Text = "Include Medical Insurance";
            this.cbIncMedIns.UseVisualStyleBackColor = true;
            // 
            // cbIncDentalIns
            // 
            this.cbIncDentalIns.AutoSize = true;
            this.cbIncDentalIns.Location = new System.Drawing.Point(27, 26);
            this.cbIncDentalIns.Name = "cbIncDentalIns";
            this.cbIncDentalIns.Size = new System.Drawing.Size(145, 17);
            this.cbIncDentalIns.TabIndex = 1;
            this.cbIncDentalIns.Text = "Include Dental Insurance";
            this.cbIncDentalIns.UseVisualStyleBackColor = true;
            // 
            // cmbUseProv
            // 
            this.cmbUseProv.FormattingEnabled = true;
            this.cmbUseProv.Location = new System.Drawing.Point(120, 44);
            this.cmbUseProv.Name = "cmbUseProv";
            this.cmbUseProv.Size = new System.Drawing.Size(83, 21);
            this.cmbUseProv.TabIndex = 2;
            // 
            // rbUseOtherProv
            // 
            this.rbUseOtherProv.AutoSize = true;
            this.rbUseOtherProv.Location = new System.Drawing.Point(27, 45);
            this.rbUseOtherProv.Name = "rbUseOtherProv";
            this.rbUseOtherProv.Size = new System.Drawing.Size(89, 17);
            this.rbUseOtherProv.TabIndex = 1;
            this.rbUseOtherProv.TabStop = true;
            this.rbUseOtherProv.Text = "Use Provider:";
            this.rbUseOtherProv.UseVisualStyleBackColor = true;
            // 
            // rbUsePatProv
            // 
            this.rbUsePatProv.AutoSize = true;
            this.rbUsePatProv.Location = new System.Drawing.Point(27, 26);
            this.rbUsePatProv.Name = "rbUsePatProv";
            this.rbUsePatProv.Size = new System.Drawing.Size(121, 17);
            this.rbUsePatProv.TabIndex = 0;
            this.rbUsePatProv.TabStop = true;
            this.rbUsePatProv.Text = "Use Patient\'s Prov 1";
            this.rbUsePatProv.UseVisualStyleBackColor = true;
            this.rbUsePatProv.CheckedChanged += new System.EventHandler(this.rbUsePatProv_CheckedChanged);
            // 
            // cmbToUnits
            // 
            this.cmbToUnits.FormattingEnabled = true;
            this.cmbToUnits.Items.AddRange(new object[] {
            "Month(s) ago",
            "Week(s) ago",
            "Day(s) ago",
            "Today"});
            this.cmbToUnits.Location = new System.Drawing.Point(137, 80);
            this.cmbToUnits.Name = "cmbToUnits";
            this.cmbToUnits.Size = new System.Drawing.Size(93, 21);
            this.cmbToUnits.TabIndex = 6;
            this.cmbToUnits.SelectedIndexChanged += new System.EventHandler(this.cmbToUnits_SelectedIndexChanged);
            // 
            // cmbFromUnits
            // 
            this.cmbFromUnits.FormattingEnabled = true;
            this.cmbFromUnits.Items.AddRange(new object[] {
            "Year(s) ago",
            "Month(s) ago",
            "Week(s) ago",
            "Day(s) ago"});
            this.cmbFromUnits.Location = new System.Drawing.Point(137, 58);
            this.cmbFromUnits.Name = "cmbFromUnits";
            this.cmbFromUnits.Size = new System.Drawing.Size(93, 21);
            this.cmbFromUnits.TabIndex = 4;
            // 
            // nudToValue
            // 
            this.nudToValue.Location = new System.Drawing.Point(90, 81);
            this.nudToValue.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudToValue.Name = "nudToValue";
            this.nudToValue.Size = new System.Drawing.Size(41, 20);
            this.nudToValue.TabIndex = 5;
            this.nudToValue.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // nudFromValue
            // 
            this.nudFromValue.Location = new System.Drawing.Point(90, 59);
            this.nudFromValue.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudFromValue.Name = "nudFromValue";
            this.nudFromValue.Size = new System.Drawing.Size(41, 20);
            this.nudFromValue.TabIndex = 3;
            this.nudFromValue.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // cbIncClinicalNotes
            // 
            this.cbIncClinicalNotes.AutoSize = true;
            this.cbIncClinicalNotes.Location = new System.Drawing.Point(146, 120);
            this.cbIncClinicalNotes.Name = "cbIncClinicalNotes";
            this.cbIncClinicalNotes.Size = new System.Drawing.Size(128, 17);
            this.cbIncClinicalNotes.TabIndex = 10;
            this.cbIncClinicalNotes.Text = "Include Clinical Notes";
            this.cbIncClinicalNotes.UseVisualStyleBackColor = true;
            // 
            // cbIncProcedureNotes
            // 
            this.cbIncProcedureNotes.AutoSize = true;
            this.cbIncProcedureNotes.Location = new System.Drawing.Point(146, 103);
            this.cbIncProcedureNotes.Name = "cbIncProcedureNotes";
            this.cbIncProcedureNotes.Size = new System.Drawing.Size(144, 17);
            this.cbIncProcedureNotes.TabIndex = 8;
            this.cbIncProcedureNotes.Text = "Include Procedure Notes";
            this.cbIncProcedureNotes.UseVisualStyleBackColor = true;
            // 
            // cbIncConditions
            // 
            this.cbIncConditions.AutoSize = true;
            this.cbIncConditions.Location = new System.Drawing.Point(28, 137);
            this.cbIncConditions.Name = "cbIncConditions";
            this.cbIncConditions.Size = new System.Drawing.Size(113, 17);
            this.cbIncConditions.TabIndex = 11;
            this.cbIncConditions.Text = "Include Conditions";
            this.cbIncConditions.UseVisualStyleBackColor = true;
            // 
            // cbIncExisting
            // 
            this.cbIncExisting.AutoSize = true;
            this.cbIncExisting.Location = new System.Drawing.Point(28, 120);
            this.cbIncExisting.Name = "cbIncExisting";
            this.cbIncExisting.Size = new System.Drawing.Size(100, 17);
            this.cbIncExisting.TabIndex = 9;
            this.cbIncExisting.Text = "Include Existing";
            this.cbIncExisting.UseVisualStyleBackColor = true;
            // 
            // cbIncComplete
            // 
            this.cbIncComplete.AutoSize = true;
            this.cbIncComplete.Location = new System.Drawing.Point(28, 103);
            this.cbIncComplete.Name = "cbIncComplete";
            this.cbIncComplete.Size = new System.Drawing.Size(114, 17);
            this.cbIncComplete.TabIndex = 7;
            this.cbIncComplete.Text = "Include Completed";
            this.cbIncComplete.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(62, 83);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(23, 13);
            this.label5.TabIndex = 3;
            this.label5.Text = "To:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(25, 61);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(59, 13);
            this.label4.TabIndex = 2;
            this.label4.Text = "Date From:";
            // 
            // rbIncProgNotes
            // 
            this.rbIncProgNotes.AutoSize = true;
            this.rbIncProgNotes.Location = new System.Drawing.Point(12, 43);
            this.rbIncProgNotes.Name = "rbIncProgNotes";
            this.rbIncProgNotes.Size = new System.Drawing.Size(135, 17);
            this.rbIncProgNotes.TabIndex = 2;
            this.rbIncProgNotes.TabStop = true;
            this.rbIncProgNotes.Text = "Include Progress Notes";
            this.rbIncProgNotes.UseVisualStyleBackColor = true;
            // 
            // rbDoNotIncProgNotes
            // 
            this.rbDoNotIncProgNotes.AutoSize = true;
            this.rbDoNotIncProgNotes.Location = new System.Drawing.Point(12, 26);
            this.rbDoNotIncProgNotes.Name = "rbDoNotIncProgNotes";
            this.rbDoNotIncProgNotes.Size = new System.Drawing.Size(172, 17);
            this.rbDoNotIncProgNotes.TabIndex = 1;
            this.rbDoNotIncProgNotes.TabStop = true;
            this.rbDoNotIncProgNotes.Text = "Do Not Include Progress Notes";
            this.rbDoNotIncProgNotes.UseVisualStyleBackColor = true;
            this.rbDoNotIncProgNotes.CheckedChanged += new System.EventHandler(this.rbDoNotIncProgNotes_CheckedChanged);
            // 
            // cbIncTreatmentPlan
            // 
            this.cbIncTreatmentPlan.AutoSize = true;
            this.cbIncTreatmentPlan.Location = new System.Drawing.Point(28, 3);
            this.cbIncTreatmentPlan.Name = "cbIncTreatmentPlan";
            this.cbIncTreatmentPlan.Size = new System.Drawing.Size(136, 17);
            this.cbIncTreatmentPlan.TabIndex = 0;
            this.cbIncTreatmentPlan.Text = "Include Treatment Plan";
            this.cbIncTreatmentPlan.UseVisualStyleBackColor = true;
            this.cbIncTreatmentPlan.CheckedChanged += new System.EventHandler(this.cbIncTreatmentPlan_CheckedChanged);
            // 
            // rbIncOnlyTP
            // 
            this.rbIncOnlyTP.AutoSize = true;
            this.rbIncOnlyTP.Location = new System.Drawing.Point(42, 43);
            this.rbIncOnlyTP.Name = "rbIncOnlyTP";
            this.rbIncOnlyTP.Size = new System.Drawing.Size(235, 17);
            this.rbIncOnlyTP.TabIndex = 2;
            this.rbIncOnlyTP.TabStop = true;
            this.rbIncOnlyTP.Text = "Include Only Treatment Plan for Referred Dr.";
            this.rbIncOnlyTP.UseVisualStyleBackColor = true;
            // 
            // rbIncEntireTP
            // 
            this.rbIncEntireTP.AutoSize = true;
            this.rbIncEntireTP.Location = new System.Drawing.Point(42, 22);
            this.rbIncEntireTP.Name = "rbIncEntireTP";
            this.rbIncEntireTP.Size = new System.Drawing.Size(165, 17);
            this.rbIncEntireTP.TabIndex = 1;
            this.rbIncEntireTP.TabStop = true;
            this.rbIncEntireTP.Text = "Include Entire Treatment Plan";
            this.rbIncEntireTP.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(299, 331);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(70, 13);
            this.label2.TabIndex = 24;
            this.label2.Text = "Referral Note";
            // 
            // cbIncRefNotes
            // 
            this.cbIncRefNotes.AutoSize = true;
            this.cbIncRefNotes.BackColor = System.Drawing.Color.Transparent;
            this.cbIncRefNotes.Location = new System.Drawing.Point(428, 331);
            this.cbIncRefNotes.Name = "cbIncRefNotes";
            this.cbIncRefNotes.Size = new System.Drawing.Size(168, 17);
            this.cbIncRefNotes.TabIndex = 6;
            this.cbIncRefNotes.Text = "Include Referral Note in e-mail";
            this.cbIncRefNotes.UseVisualStyleBackColor = false;
            // 
            // tbReferralNote
            // 
            this.tbReferralNote.Location = new System.Drawing.Point(299, 347);
            this.tbReferralNote.MaxLength = 200;
            this.tbReferralNote.Multiline = true;
            this.tbReferralNote.Name = "tbReferralNote";
            this.tbReferralNote.Size = new System.Drawing.Size(297, 56);
            this.tbReferralNote.TabIndex = 7;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Image = global::Rallato.BridaTo.BraroTix.Properties.Resources.refUploadTitle;
            this.pictureBox1.Location = new System.Drawing.Point(15, 13);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(212, 68);
            this.pictureBox1.TabIndex = 26;
            this.pictureBox1.TabStop = false;
            // 
            // llHelp
            // 
            this.llHelp.AutoSize = true;
            this.llHelp.BackColor = System.Drawing.Color.Transparent;
            this.llHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.llHelp.Image = global::Rallato.BridaTo.BraroTix.Properties.Resources.icon_help_with_circle22;
            this.llHelp.Location = new System.Drawing.Point(565, 13);
            this.llHelp.Name = "llHelp";
            this.llHelp.Size = new System.Drawing.Size(30, 24);
            this.llHelp.TabIndex = 11;
            this.llHelp.TabStop = true;
            this.llHelp.Text = "    ";
            this.llHelp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llHelp_LinkClicked);
            // 
            // bttnBack
            // 
            this.bttnBack.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(217)))), ((int)(((byte)(217)))), ((int)(((byte)(217)))));
            this.bttnBack.DefaultScheme = true;
            this.bttnBack.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bttnBack.Hint = "";
            this.bttnBack.Location = new System.Drawing.Point(332, 454);
            this.bttnBack.Name = "bttnBack";
            this.bttnBack.Scheme = Rallato.CustomControl.PinkieControls.ButtonXP.Schemes.Blue;
            this.bttnBack.Size = new System.Drawing.Size(76, 23);
            this.bttnBack.TabIndex = 9;
            this.bttnBack.Text = "Back";
            this.bttnBack.TextAlignment = Rallato.CustomControl.PinkieControls.ButtonBase.Alignments.Center;
            this.bttnBack.Click += new System.EventHandler(this.bttnBack_Click);
            // 
            // bttnNext
            // 
            this.bttnNext.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(217)))), ((int)(((byte)(217)))), ((int)(((byte)(217)))));
            this.bttnNext.DefaultScheme = true;
            this.bttnNext.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bttnNext.Hint = "";
            this.bttnNext.Location = new System.Drawing.Point(414, 454);
            this.bttnNext.Name = "bttnNext";
            this.bttnNext.Scheme = Rallato.CustomControl.PinkieControls.ButtonXP.Schemes.Blue;
            this.bttnNext.Size = new System.Drawing.Size(76, 23);
            this.bttnNext.TabIndex = 8;
            this.bttnNext.Text = "Next";
            this.bttnNext.TextAlignment = Rallato.CustomControl.PinkieControls.ButtonBase.Alignments.Center;
            this.bttnNext.Click += new System.EventHandler(this.bttnNext_Click);
            // 
            // bttnCancel
            // 
            this.bttnCancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(217)))), ((int)(((byte)(217)))), ((int)(((byte)(217)))));
            this.bttnCancel.DefaultScheme = true;
            this.bttnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bttnCancel.Hint = "";
            this.bttnCancel.Location = new System.Drawing.Point(514, 454);
            this.bttnCancel.Name = "bttnCancel";
            this.bttnCancel.Scheme = Rallato.CustomControl.PinkieControls.ButtonXP.Schemes.Blue;
            this.bttnCancel.Size = new System.Drawing.Size(76, 23);
            this.bttnCancel.TabIndex = 10;
            this.bttnCancel.Text = "Cancel";
            this.bttnCancel.TextAlignment = Rallato.CustomControl.PinkieControls.ButtonBase.Alignments.Center;
            this.bttnCancel.Click += new System.EventHandler(this.bttnCancel_Click);
            // 
            // rallatoGroupBox1
            // 
            this.rallatoGroupBox1.BackColor = System.Drawing.Color.Transparent;
            this.rallatoGroupBox1.Controls.Add(this.cbSkipDups);
            this.rallatoGroupBox1.Controls.Add(this.cmbRefUnits);
            this.rallatoGroupBox1.Controls.Add(this.label3);
            this.rallatoGroupBox1.Controls.Add(this.nudRefValue);
            this.rallatoGroupBox1.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(209)))), ((int)(((byte)(209)))));
            this.rallatoGroupBox1.GradientColor2 = System.Drawing.Color.White;
            this.rallatoGroupBox1.GroupBoxStyle = Rallato.Controls.ERallatoBackgroundStyle.ImageGradient;
            this.rallatoGroupBox1.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.rallatoGroupBox1.Location = new System.Drawing.Point(15, 93);
            this.rallatoGroupBox1.Name = "rallatoGroupBox1";
            this.rallatoGroupBox1.Size = new System.Drawing.Size(269, 92);
            this.rallatoGroupBox1.TabIndex = 0;
            this.rallatoGroupBox1.TabStop = false;
            this.rallatoGroupBox1.Text = "Include Patient Referrals";
            this.rallatoGroupBox1.TextOrientation = Rallato.Controls.ETextOrientation.Horizontal;
            this.rallatoGroupBox1.TitleBarColor = System.Drawing.SystemColors.ControlDark;
            this.rallatoGroupBox1.UseBackgroundGradientInTitle = false;
            // 
            // rallatoGroupBox2
            // 
            this.rallatoGroupBox2.BackColor = System.Drawing.Color.Transparent;
            this.rallatoGroupBox2.Controls.Add(this.cbIncMedAlerts);
            this.rallatoGroupBox2.Controls.Add(this.cbIncPerioDate);
            this.rallatoGroupBox2.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(209)))), ((int)(((byte)(209)))));
            this.rallatoGroupBox2.GradientColor2 = System.Drawing.Color.White;
            this.rallatoGroupBox2.GroupBoxStyle = Rallato.Controls.ERallatoBackgroundStyle.ImageGradient;
            this.rallatoGroupBox2.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.rallatoGroupBox2.Location = new System.Drawing.Point(15, 194);
            this.rallatoGroupBox2.Name = "rallatoGroupBox2";
            this.rallatoGroupBox2.Size = new System.Drawing.Size(269, 73);
            this.rallatoGroupBox2.TabIndex = 1;
            this.rallatoGroupBox2.TabStop = false;
            this.rallatoGroupBox2.Text = "Patient Chart Information";
            this.rallatoGroupBox2.TextOrientation = Rallato.Controls.ETextOrientation.Horizontal;
            this.rallatoGroupBox2.TitleBarColor = System.Drawing.SystemColors.ControlDark;
            this.rallatoGroupBox2.UseBackgroundGradientInTitle = false;
            // 
            // rallatoGroupBox3
            // 
            this.rallatoGroupBox3.BackColor = System.Drawing.Color.Transparent;
            this.rallatoGroupBox3.Controls.Add(this.cbIncMedIns);
            this.rallatoGroupBox3.Controls.Add(this.cbIncDentalIns);
            this.rallatoGroupBox3.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(209)))), ((int)(((byte)(209)))));
            this.rallatoGroupBox3.GradientColor2 = System.Drawing.Color.White;
            this.rallatoGroupBox3.GroupBoxStyle = Rallato.Controls.ERallatoBackgroundStyle.ImageGradient;
            this.rallatoGroupBox3.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.rallatoGroupBox3.Location = new System.Drawing.Point(15, 276);
            this.rallatoGroupBox3.Name = "rallatoGroupBox3";
            this.rallatoGroupBox3.Size = new System.Drawing.Size(269, 73);
            this.rallatoGroupBox3.TabIndex = 2;
            this.rallatoGroupBox3.TabStop = false;
            this.rallatoGroupBox3.Text = "Insurance Information";
            this.rallatoGroupBox3.TextOrientation = Rallato.Controls.ETextOrientation.Horizontal;
            this.rallatoGroupBox3.TitleBarColor = System.Drawing.SystemColors.ControlDark;
            this.rallatoGroupBox3.UseBackgroundGradientInTitle = false;
            // 
            // rallatoGroupBox4
            // 
            this.rallatoGroupBox4.BackColor = System.Drawing.Color.Transparent;
            this.rallatoGroupBox4.Controls.Add(this.cmbUseProv);
            this.rallatoGroupBox4.Controls.Add(this.rbUsePatProv);
            this.rallatoGroupBox4.Controls.Add(this.rbUseOtherProv);
            this.rallatoGroupBox4.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(209)))), ((int)(((byte)(209)))));
            this.rallatoGroupBox4.GradientColor2 = System.Drawing.Color.White;
            this.rallatoGroupBox4.GroupBoxStyle = Rallato.Controls.ERallatoBackgroundStyle.ImageGradient;
            this.rallatoGroupBox4.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.rallatoGroupBox4.Location = new System.Drawing.Point(15, 360);
            this.rallatoGroupBox4.Name = "rallatoGroupBox4";
            this.rallatoGroupBox4.Size = new System.Drawing.Size(269, 73);
            this.rallatoGroupBox4.TabIndex = 3;
            this.rallatoGroupBox4.TabStop = false;
            this.rallatoGroupBox4.Text = "Referring Provider";
            this.rallatoGroupBox4.TextOrientation = Rallato.Controls.ETextOrientation.Horizontal;
            this.rallatoGroupBox4.TitleBarColor = System.Drawing.SystemColors.ControlDark;
            this.rallatoGroupBox4.UseBackgroundGradientInTitle = false;
            // 
            // rallatoGroupBox5
            // 
            this.rallatoGroupBox5.BackColor = System.Drawing.Color.Transparent;
            this.rallatoGroupBox5.Controls.Add(this.panel1);
            this.rallatoGroupBox5.Controls.Add(this.cmbToUnits);
            this.rallatoGroupBox5.Controls.Add(this.cmbFromUnits);
            this.rallatoGroupBox5.Controls.Add(this.rbDoNotIncProgNotes);
            this.rallatoGroupBox5.Controls.Add(this.nudToValue);
            this.rallatoGroupBox5.Controls.Add(this.rbIncProgNotes);
            this.rallatoGroupBox5.Controls.Add(this.nudFromValue);
            this.rallatoGroupBox5.Controls.Add(this.label4);
            this.rallatoGroupBox5.Controls.Add(this.cbIncClinicalNotes);
            this.rallatoGroupBox5.Controls.Add(this.label5);
            this.rallatoGroupBox5.Controls.Add(this.cbIncProcedureNotes);
            this.rallatoGroupBox5.Controls.Add(this.cbIncComplete);
            this.rallatoGroupBox5.Controls.Add(this.cbIncConditions);
            this.rallatoGroupBox5.Controls.Add(this.cbIncExisting);
            this.rallatoGroupBox5.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(209)))), ((int)(((byte)(209)))));
            this.rallatoGroupBox5.GradientColor2 = System.Drawing.Color.White;
            this.rallatoGroupBox5.GroupBoxStyle = Rallato.Controls.ERallatoBackgroundStyle.ImageGradient;
            this.rallatoGroupBox5.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.rallatoGroupBox5.Location = new System.Drawing.Point(299, 93);
            this.rallatoGroupBox5.Name = "rallatoGroupBox5";
            this.rallatoGroupBox5.Size = new System.Drawing.Size(297, 226);
            this.rallatoGroupBox5.TabIndex = 4;
            this.rallatoGroupBox5.TabStop = false;
            this.rallatoGroupBox5.Text = "Progress Notes";
            this.rallatoGroupBox5.TextOrientation = Rallato.Controls.ETextOrientation.Horizontal;
            this.rallatoGroupBox5.TitleBarColor = System.Drawing.SystemColors.ControlDark;
            this.rallatoGroupBox5.UseBackgroundGradientInTitle = false;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.rbIncOnlyTP);
            this.panel1.Controls.Add(this.rbIncEntireTP);
            this.panel1.Controls.Add(this.cbIncTreatmentPlan);
            this.panel1.Location = new System.Drawing.Point(0, 153);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(294, 73);
            this.panel1.TabIndex = 12;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(299, 408);
            this.label1.MaximumSize = new System.Drawing.Size(294, 30);
            this.label1.MinimumSize = new System.Drawing.Size(294, 30);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(294, 30);
            this.label1.TabIndex = 27;
            this.label1.Text = "Warning: Email is not secure.  Sensitive information should not be included in th" +
    "e Referral Note.";
            // 
            // ReferralUploadPane
            // 
            this.AcceptButton = this.bttnNext;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(217)))), ((int)(((byte)(217)))));
            this.BackgroundImage = global::Rallato.BridaTo.BraroTix.Properties.Resources.WizBkgWtrMrk;
            this.CancelButton = this.bttnCancel;
            this.ClientSize = new System.Drawing.Size(620, 487);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.rallatoGroupBox5);
            this.Controls.Add(this.rallatoGroupBox4);
            this.Controls.Add(this.rallatoGroupBox3);
            this.Controls.Add(this.rallatoGroupBox2);
            this.Controls.Add(this.rallatoGroupBox1);
            this.Controls.Add(this.bttnBack);
            this.Controls.Add(this.bttnNext);
            this.Controls.Add(this.bttnCancel);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.tbReferralNote);
            this.Controls.Add(this.cbIncRefNotes);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.llHelp);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReferralUploadPane";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Deactivate += new System.EventHandler(this.ReferralUploadPane_Deactivate);
            ((System.ComponentModel.ISupportInitialize)(this.nudRefValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudToValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudFromValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.rallatoGroupBox1.ResumeLayout(false);
            this.rallatoGroupBox1.PerformLayout();
            this.rallatoGroupBox2.ResumeLayout(false);
            this.rallatoGroupBox2.PerformLayout();
            this.rallatoGroupBox3.ResumeLayout(false);
            this.rallatoGroupBox3.PerformLayout();
            this.rallatoGroupBox4.ResumeLayout(false);
            this.rallatoGroupBox4.PerformLayout();
            this.rallatoGroupBox5.ResumeLayout(false);
            this.rallatoGroupBox5.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

		

		/// <summary>
		/// Runs whenever the pane loses activation, not only on Back or Next, so the settings are
		/// saved on every focus change until Cancel is pressed. Calling VerifyData here can show
		/// its warnings again. The (int) casts truncate any fractional part of the decimal values.
		/// </summary>
		private void ReferralUploadPane_Deactivate(object sender, System.EventArgs e)
		{
			if (!m_cancelled)
			{
				m_wSettings.ReferralSettings.refValue          = (int)nudRefValue.Value;
				m_wSettings.ReferralSettings.refUnits		   = cmbRefUnits.Text;

				m_wSettings.ReferralSettings.skipDups          = cbSkipDups.Checked;
				m_wSettings.ReferralSettings.incPerioDate      = cbIncPerioDate.Checked;
				m_wSettings.ReferralSettings.incMedAlerts      = cbIncMedAlerts.Checked;
				m_wSettings.ReferralSettings.incDentalIns	   = cbIncDentalIns.Checked;
				m_wSettings.ReferralSettings.incMedIns	       = cbIncMedIns.Checked;

				m_wSettings.ReferralSettings.usePatProv		   = rbUsePatProv.Checked;
				m_wSettings.ReferralSettings.useProv		   = cmbUseProv.Text;

				m_wSettings.ReferralSettings.incProgressNotes  = rbIncProgNotes.Checked;
				m_wSettings.ReferralSettings.pnFromValue	   = (int)nudFromValue.Value;
				m_wSettings.ReferralSettings.pnFromUnits	   = cmbFromUnits.Text;
				m_wSettings.ReferralSettings.pnToValue		   = (int)nudToValue.Value;
				m_wSettings.ReferralSettings.pnToUnits		   = cmbToUnits.Text;
				m_wSettings.ReferralSettings.pnIncCompleted	   = cbIncComplete.Checked;
				m_wSettings.ReferralSettings.pnIncExisting	   = cbIncExisting.Checked;
				m_wSettings.ReferralSettings.pnIncConditions   = cbIncConditions.Checked;
				m_wSettings.ReferralSettings.pnIncTreatmentPlan= cbIncTreatmentPlan.Checked;
				m_wSettings.ReferralSettings.pnIncProcedureNotes= cbIncProcedureNotes.Checked;
				m_wSettings.ReferralSettings.pnIncClinicalNotes= cbIncClinicalNotes.Checked;
				m_wSettings.ReferralSettings.pnIncEntireTP	   = rbIncEntireTP.Checked;
				m_wSettings.ReferralSettings.pnIncOnlyTP	   = rbIncOnlyTP.Checked;

				m_wSettings.ReferralSettings.incRefNote		   = cbIncRefNotes.Checked;
				m_wSettings.ReferralSettings.referralNote	   = tbReferralNote.Text;

				m_parent.noErrorFlag = VerifyData();
			}
		}

		/// <summary>
		/// Turning progress notes off disables every date and content control in the group. Turning
		/// them on re-enables each of them unconditionally, including the treatment-plan radios and
		/// the "to" count.
		/// </summary>
		private void rbDoNotIncProgNotes_CheckedChanged(object sender, System.EventArgs e)
		{
			if (rbDoNotIncProgNotes.Checked)
			{
				nudFromValue.Enabled = false;
				cmbFromUnits.Enabled = false;
				nudToValue.Enabled = false;
				cmbToUnits.Enabled = false;
				cbIncComplete.Enabled = false;
				cbIncExisting.Enabled = false;
				cbIncConditions.Enabled = false;
				cbIncTreatmentPlan.Enabled = false;
				cbIncProcedureNotes.Enabled = false;
				cbIncClinicalNotes.Enabled = false;
				rbIncEntireTP.Enabled = false;
				rbIncOnlyTP.Enabled = false;
			}
			else
			{
				nudFromValue.Enabled = true;
				cmbFromUnits.Enabled = true;
				nudToValue.Enabled = true;
				cmbToUnits.Enabled = true;
				cbIncComplete.Enabled = true;
				cbIncExisting.Enabled = true;
				cbIncConditions.Enabled = true;
				cbIncTreatmentPlan.Enabled = true;
				cbIncProcedureNotes.Enabled = true;
				cbIncClinicalNotes.Enabled = true;
				rbIncEntireTP.Enabled = true;
				rbIncOnlyTP.Enabled = true;
			}
		}

		/// <summary>
		/// The two treatment-plan scope radios are usable only while the treatment plan is
		/// included.
		/// </summary>
		private void cbIncTreatmentPlan_CheckedChanged(object sender, System.EventArgs e)
		{
			if (cbIncTreatmentPlan.Checked)
			{
				rbIncEntireTP.Enabled = true;
				rbIncOnlyTP.Enabled = true;
			}
			else
			{
				rbIncEntireTP.Enabled = false;
				rbIncOnlyTP.Enabled = false;
			}
		}
		private void llHelp_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// The help page address is built from the configured web server and opened through
			// BridaToLegacyLink with the help path as parameters.
			string url = "https://" + m_wSettings.webServer + "/outside_login.jsp";
			string parms = "goto=ecentral_help";
			parms += "&help_url=help/WebSync_Setup_Wizard/WebSync/";
			parms += "Referral_Upload.htm";
			BridaToLegacyLink.OpenWebPage(url, parms);
		}

		/// <summary>
		/// The provider combo is editable only when "Use Provider" is chosen, which is also the
		/// only case in which VerifyData requires it.
		/// </summary>
		private void rbUsePatProv_CheckedChanged(object sender, System.EventArgs e)
		{
			if (rbUsePatProv.Checked)
				cmbUseProv.Enabled = false;
			else
				cmbUseProv.Enabled = true;
		}
	}
}
