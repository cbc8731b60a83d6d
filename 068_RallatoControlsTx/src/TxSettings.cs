/*
 * Shows and edits the defaults used for new treatment cases: estimate expiry range, default case
 * note template, default presentation outline theme, and the automatic Printed and Proposed status
 * flags. LoadTxSettings fills every list on Load and on DataRefresh, while
 * RefreshDefaultCasePresenterOutline rebuilds only the outline list, including on each visibility
 * change. Selection handlers copy the chosen value into static TxCaseHelper properties and persist
 * it, through OptionsRecord for expiry and note template and through RegFuncs ini strings for the
 * outline and status flags. The note-template handler searches m_EC, so that collection has to be
 * loaded before the list is filled.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Pelnero.Tracing;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;

using Rallato.ElectronicConsent;
using Rallato.Common;
using Rallato.PORep.Misc;
using Rallato.PORep.TreatmentPlan;
using Rallato.POAssist;
using Rallato.POAssist.Progress.TxCases;
using Rallato.Persist;
using Rallato.SettingsEngine.Themes;
using Rallato.Shared.Nondb;
using Rallato.Common.TxPresenter;
using Rallato.Common.Interfaces.Settings;
using Rallato.Controls.Presenter;
using Rallato.Controls.TxPresenter.Controllers;
using Rallato.Controls.TxPresenter.Helper_Forms;
using Rallato.Controls.TxPresenter;

namespace Rallato.Controls.Tx
{
	public class TxSettings : System.Windows.Forms.UserControl, ITxExplorerBarSubControl
	{
		private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
		private UltraButton CaseNoteTemplateSetupButton;
		private Label label2;
		private UltraButton CaseFinancingStatusSetupButton;
		private Panel panel1;
		private UltraLabel ultraLabel1;
		private UltraLabel ultraLabel2;
		private Panel panel2;
		private UltraCheckEditor PrintedUltraChk;
		private UltraCheckEditor ProposedUltraChk;
		private UltraTextEditor AutoCaseStatusEB;
        private UltraGroupBox ultraGroupBox2;
		private ComboBox EstExpireComboBox;
		private Label label1;
		private ComboBox CaseNoteTemplateComboBox;
        private UltraButton PatFriendlyDescButton;
        /// <summary>
        /// Null until LoadTxSettings or the template setup button loads it; both replace it with a
        /// fresh LoadAll.
        /// </summary>
        private EntityCollection<TxTemplateNameRecord> m_EC;   // The collection of template records.
        private ucConsents ucConsents1;
        private Label label3;
        private ComboBox DefaultCasePresentationCombobox;    
		//---------------------------------------------------------------

		public EFutureDateRange SelFutureDateRange { get; set; }

		public TxSettings()
		{
			ZennoNo.StartTimer("TxSettings creation");
			
			InitializeComponent();
			
			ZennoNo.StopTimer("Time spent in TxSettings creation");
		}
        		
		// Refreshes the settings to reflect an addition, deletion, or rename of a template.
		public void RefreshTxSettings()
		{
			// The outline list is filled twice: LoadTxSettings skips Developer themes, then this
			// refill includes all themes, so the second list is the one left on screen.
			LoadTxSettings();
			RefreshDefaultCasePresenterOutline();
		}

        /// <summary>
        /// Unlike LoadTxSettings, this applies no Developer-theme filter and takes its target name
        /// only from TxCaseHelper, never from the ini.
        /// </summary>
        public void RefreshDefaultCasePresenterOutline()
        {
            this.DefaultCasePresentationCombobox.Items.Clear();

            ThemeManager themes = new ThemeManager(
                "PresCaseTempl",
                typeof(CaseTemplateTheme),
                Rallato.Common.Interfaces.Settings.EThemeManagerFlavor.FlexBase);

            bool bFoundDefaultOutlineTheme = false;
            object foundOutlineTheme = null;

            foreach (ITheme theme in themes.Themes)
            {                
                // Because the list is Sorted, Add returns the sorted position; the entry object is
                // kept rather than ptr because later inserts can shift it, e.g. adding "A" after
                // "B" moves "B" from 0 to 1.
                int ptr = this.DefaultCasePresentationCombobox.Items.Add(theme.ThemeName);
                if (theme.ThemeName == TxCaseHelper.DefaultCasePresentationOutline)
                {
                    bFoundDefaultOutlineTheme = true;
                    foundOutlineTheme = this.DefaultCasePresentationCombobox.Items[ptr];
                }
            }

            if (bFoundDefaultOutlineTheme)
            {
                // Changing the selection raises DefaultCasePresentationOutlineChanged, which also
                // writes the name to the DEFCASEOUTLINETHEME ini entry.
                this.DefaultCasePresentationCombobox.SelectedItem = foundOutlineTheme;
            }

            // With no match, the first sorted theme is chosen, or a lone "Standard Outline" entry
            // when there are no themes, and the helper is set to whatever is now shown.
            if (!bFoundDefaultOutlineTheme)
            {
                if (themes.Themes.Length > 0)
                {
                    this.DefaultCasePresentationCombobox.SelectedIndex = 0;
                }
                else
                {
                    this.DefaultCasePresentationCombobox.Items.Add("Standard Outline");
                    this.DefaultCasePresentationCombobox.SelectedIndex = 0;
                }
                // Update the Default Case Presentation outline name in the Helper.
                TxCaseHelper.DefaultCasePresentationOutline = this.DefaultCasePresentationCombobox.Text;
            }
        }

		protected override void Dispose(bool disposing)
		{
			base.Dispose (disposing);
		}



		/// <summary>
		/// Besides layout, this wires hover and Enter on both status checkboxes to fill the
		/// read-only AutoCaseStatusEB with help text, MouseLeave to clear it, and Load and
		/// VisibleChanged to the loading methods.
		/// </summary>
		private void InitializeComponent()
		{
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.AutoCaseStatusEB = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.panel2 = new System.Windows.Forms.Panel();
            this.ProposedUltraChk = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.PrintedUltraChk = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.CaseNoteTemplateSetupButton = new Infragistics.Win.Misc.UltraButton();
            this.label2 = new System.Windows.Forms.Label();
            this.EstExpireComboBox = new System.Windows.Forms.ComboBox();
            this.CaseFinancingStatusSetupButton = new Infragistics.Win.Misc.UltraButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.ucConsents1 = new Rallato.ElectronicConsent.ucConsents();
            this.PatFriendlyDescButton = new Infragistics.Win.Misc.UltraButton();
            this.ultraGroupBox2 = new Infragistics.Win.Misc.UltraGroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.DefaultCasePresentationCombobox = new System.Windows.Forms.ComboBox();
            this.CaseNoteTemplateComboBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.AutoCaseStatusEB)).BeginInit();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).BeginInit();
            this.ultraGroupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.Controls.Add(this.AutoCaseStatusEB);
            this.ultraGroupBox1.Controls.Add(this.panel2);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel2);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel1);
            this.ultraGroupBox1.Location = new System.Drawing.Point(8, 149);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(272, 125);
            this.ultraGroupBox1.TabIndex = 5;
            this.ultraGroupBox1.Text = "Automatic Case Status Updates";
            // 
            // AutoCaseStatusEB
            // 
            this.AutoCaseStatusEB.AcceptsReturn = true;
            this.AutoCaseStatusEB.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.AutoCaseStatusEB.Location = new System.Drawing.Point(96, 49);
            this.AutoCaseStatusEB.Multiline = true;
            this.AutoCaseStatusEB.Name = "AutoCaseStatusEB";
            this.AutoCaseStatusEB.ReadOnly = true;
            this.AutoCaseStatusEB.Scrollbars = System.Windows.Forms.ScrollBars.Vertical;
            this.AutoCaseStatusEB.Size = new System.Drawing.Size(164, 70);
            this.AutoCaseStatusEB.TabIndex = 3;
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.ProposedUltraChk);
            this.panel2.Controls.Add(this.PrintedUltraChk);
            this.panel2.Location = new System.Drawing.Point(4, 49);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(88, 70);
            this.panel2.TabIndex = 2;
            // 
            // ProposedUltraChk
            // 
            this.ProposedUltraChk.Location = new System.Drawing.Point(8, 34);
            this.ProposedUltraChk.Name = "ProposedUltraChk";
            this.ProposedUltraChk.Size = new System.Drawing.Size(120, 14);
            this.ProposedUltraChk.TabIndex = 2;
            this.ProposedUltraChk.Text = "Proposed";
            this.ProposedUltraChk.CheckedChanged += new System.EventHandler(this.ProposedUltraChk_CheckedChanged);
            this.ProposedUltraChk.Enter += new System.EventHandler(this.ProposedUltraChk_Enter);
            this.ProposedUltraChk.MouseLeave += new System.EventHandler(this.UltraChk_Leave);
            this.ProposedUltraChk.MouseHover += new System.EventHandler(this.ProposedUltraChk_Enter);
            // 
            // PrintedUltraChk
            // 
            this.PrintedUltraChk.Location = new System.Drawing.Point(8, 18);
            this.PrintedUltraChk.Name = "PrintedUltraChk";
            this.PrintedUltraChk.Size = new System.Drawing.Size(120, 14);
            this.PrintedUltraChk.TabIndex = 0;
            this.PrintedUltraChk.Text = "Printed";
            this.PrintedUltraChk.CheckedChanged += new System.EventHandler(this.PrintedUltraChk_CheckedChanged);
            this.PrintedUltraChk.Enter += new System.EventHandler(this.PrintedUltraChk_Enter);
            this.PrintedUltraChk.MouseLeave += new System.EventHandler(this.UltraChk_Leave);
            this.PrintedUltraChk.MouseHover += new System.EventHandler(this.PrintedUltraChk_Enter);
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.Location = new System.Drawing.Point(8, 35);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(192, 24);
            this.ultraLabel2.TabIndex = 1;
            this.ultraLabel2.Text = "automatically applied:";
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.Location = new System.Drawing.Point(8, 23);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(200, 28);
            this.ultraLabel1.TabIndex = 0;
            this.ultraLabel1.Text = "Select which Case statuses should be";
            // 
            // CaseNoteTemplateSetupButton
            // 
            this.CaseNoteTemplateSetupButton.Location = new System.Drawing.Point(164, 78);
            this.CaseNoteTemplateSetupButton.Name = "CaseNoteTemplateSetupButton";
            this.CaseNoteTemplateSetupButton.Size = new System.Drawing.Size(96, 23);
            this.CaseNoteTemplateSetupButton.TabIndex = 4;
            this.CaseNoteTemplateSetupButton.Text = "Template Setup";
            this.CaseNoteTemplateSetupButton.Click += new System.EventHandler(this.CaseNoteTemplateSetupButton_Click);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 20);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(92, 14);
            this.label2.TabIndex = 3;
            this.label2.Text = "Estimate Expires:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // EstExpireComboBox
            // 
            this.EstExpireComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.EstExpireComboBox.ItemHeight = 13;
            this.EstExpireComboBox.Location = new System.Drawing.Point(8, 36);
            this.EstExpireComboBox.Name = "EstExpireComboBox";
            this.EstExpireComboBox.Size = new System.Drawing.Size(222, 21);
            this.EstExpireComboBox.TabIndex = 2;
            this.EstExpireComboBox.SelectedIndexChanged += new System.EventHandler(this.EstExpireComboBox_SelectedIndexChanged);
            // 
            // CaseFinancingStatusSetupButton
            // 
            this.CaseFinancingStatusSetupButton.Location = new System.Drawing.Point(64, 280);
            this.CaseFinancingStatusSetupButton.Name = "CaseFinancingStatusSetupButton";
            this.CaseFinancingStatusSetupButton.Size = new System.Drawing.Size(154, 23);
            this.CaseFinancingStatusSetupButton.TabIndex = 1;
            this.CaseFinancingStatusSetupButton.Text = "Case Financing Setup";
            this.CaseFinancingStatusSetupButton.Click += new System.EventHandler(this.CaseFinancingStatusSetupButton_Click);
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.BackColor = System.Drawing.SystemColors.Window;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.ucConsents1);
            this.panel1.Controls.Add(this.PatFriendlyDescButton);
            this.panel1.Controls.Add(this.ultraGroupBox2);
            this.panel1.Controls.Add(this.ultraGroupBox1);
            this.panel1.Controls.Add(this.CaseFinancingStatusSetupButton);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(288, 620);
            this.panel1.TabIndex = 0;
            // 
            // ucConsents1
            // 
            this.ucConsents1.Location = new System.Drawing.Point(8, 338);
            this.ucConsents1.Name = "ucConsents1";
            this.ucConsents1.Size = new System.Drawing.Size(272, 250);
            this.ucConsents1.TabIndex = 8;
            // 
            // PatFriendlyDescButton
            // 
            this.PatFriendlyDescButton.Location = new System.Drawing.Point(64, 309);
            this.PatFriendlyDescButton.Name = "PatFriendlyDescButton";
            this.PatFriendlyDescButton.Size = new System.Drawing.Size(154, 23);
            this.PatFriendlyDescButton.TabIndex = 7;
            this.PatFriendlyDescButton.Text = "Patient-Friendly Descriptions";
            this.PatFriendlyDescButton.Click += new System.EventHandler(this.PatFriendlyDescButton_Click);
            // 
            // ultraGroupBox2
            // 
            this.ultraGroupBox2.Controls.Add(this.label3);
            this.ultraGroupBox2.Controls.Add(this.DefaultCasePresentationCombobox);
            this.ultraGroupBox2.Controls.Add(this.CaseNoteTemplateComboBox);
            this.ultraGroupBox2.Controls.Add(this.label1);
            this.ultraGroupBox2.Controls.Add(this.label2);
            this.ultraGroupBox2.Controls.Add(this.EstExpireComboBox);
            this.ultraGroupBox2.Controls.Add(this.CaseNoteTemplateSetupButton);
            this.ultraGroupBox2.Location = new System.Drawing.Point(8, 8);
            this.ultraGroupBox2.Name = "ultraGroupBox2";
            this.ultraGroupBox2.Size = new System.Drawing.Size(270, 144);
            this.ultraGroupBox2.TabIndex = 6;
            this.ultraGroupBox2.Text = "Default Settings for New Cases";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 101);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(178, 14);
            this.label3.TabIndex = 8;
            this.label3.Text = "Default Case Presentation Outline:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // DefaultCasePresentationCombobox
            // 
            this.DefaultCasePresentationCombobox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.DefaultCasePresentationCombobox.ItemHeight = 13;
            this.DefaultCasePresentationCombobox.Location = new System.Drawing.Point(8, 117);
            this.DefaultCasePresentationCombobox.Name = "DefaultCasePresentationCombobox";
            this.DefaultCasePresentationCombobox.Size = new System.Drawing.Size(222, 21);
            this.DefaultCasePresentationCombobox.Sorted = true;
            this.DefaultCasePresentationCombobox.TabIndex = 7;
            this.DefaultCasePresentationCombobox.SelectedIndexChanged += new System.EventHandler(this.DefaultCasePresentationOutlineChanged);
            // 
            // CaseNoteTemplateComboBox
            // 
            this.CaseNoteTemplateComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CaseNoteTemplateComboBox.ItemHeight = 13;
            this.CaseNoteTemplateComboBox.Location = new System.Drawing.Point(8, 78);
            this.CaseNoteTemplateComboBox.Name = "CaseNoteTemplateComboBox";
            this.CaseNoteTemplateComboBox.Size = new System.Drawing.Size(152, 21);
            this.CaseNoteTemplateComboBox.Sorted = true;
            this.CaseNoteTemplateComboBox.TabIndex = 6;
            this.CaseNoteTemplateComboBox.SelectedIndexChanged += new System.EventHandler(this.CaseNoteTemplateComboBox_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 62);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(150, 14);
            this.label1.TabIndex = 5;
            this.label1.Text = "Default Case Note Template:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TxSettings
            // 
            this.Controls.Add(this.panel1);
            this.Name = "TxSettings";
            this.Size = new System.Drawing.Size(288, 620);
            this.VisibleChanged += new System.EventHandler(this.TxSettings_VisibleChanged);
            this.Load += new System.EventHandler(this.TxSettings_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            this.ultraGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.AutoCaseStatusEB)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).EndInit();
            this.ultraGroupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

		}


		private void CaseFinancingStatusSetupButton_Click(object sender, System.EventArgs e)
		{
			TxCaseFinancingSetupForm.Launch();
		}


		/// <summary>
		/// After the template editor closes, the list and m_EC are rebuilt from a fresh LoadAll so
		/// that added, removed or renamed templates appear and the selection handler matches
		/// against current records.
		/// </summary>
		void CaseNoteTemplateSetupButton_Click(object sender, System.EventArgs e)
		{
			CaseNoteTemplateController.Factory.Make().Execute();

            this.CaseNoteTemplateComboBox.Items.Clear();
            this.CaseNoteTemplateComboBox.Items.Add("[NONE]");

            m_EC = EntityCollection<TxTemplateNameRecord>.LoadAll();

            foreach (TxTemplateNameRecord tr in m_EC)
            {
                this.CaseNoteTemplateComboBox.Items.Add(tr.Description);
            }

            // The list was just cleared, so this moves the index from -1 to 0 and raises the
            // selection handler; the stored default becomes whichever entry sorts first.
            this.CaseNoteTemplateComboBox.SelectedIndex = 0; // Go to the first one always.
		}


		/// <summary>
		/// Bound to both Enter and MouseHover of the Printed checkbox.
		/// </summary>
		private void PrintedUltraChk_Enter(object sender, System.EventArgs e)
		{
			this.AutoCaseStatusEB.Text = "A selected Case will be updated with this status when the Case is printed.";
		}


		private void ProposedUltraChk_Enter(object sender, System.EventArgs e)
		{
			this.AutoCaseStatusEB.Text = "A selected Case will be updated with this status when the user selects the Presenter icon to present/propose the Case.";
		}


		/// <summary>
		/// LoadTxSettings reads this value back, treating anything other than "0" as checked.
		/// </summary>
		private void PrintedUltraChk_CheckedChanged(object sender, System.EventArgs e)
		{
			if (PrintedUltraChk.Checked)
				RegFuncs.WriteInfString("TxPlanner", "Printed", "1");
			else
				RegFuncs.WriteInfString("TxPlanner", "Printed", "0");
		}


		private void ProposedUltraChk_CheckedChanged(object sender, System.EventArgs e)
		{
			if (ProposedUltraChk.Checked)
				RegFuncs.WriteInfString("TxPlanner", "Proposed", "1");
			else
				RegFuncs.WriteInfString("TxPlanner", "Proposed", "0");
		}


		private void TxSettings_Load(object sender, System.EventArgs e)
		{
			LoadTxSettings();
		}

		/// <summary>
		/// Load the user interface here.
		/// </summary>
		[Obsolete]
		private void LoadTxSettings()
		{
			// In the designer the lists stay empty and no settings are read.
			if (!this.DesignMode)
			{

				EstExpireComboBox.Items.Clear();

				// Only the seven labelled values are listed. The combo index is later mapped as
				// value minus one, which assumes these values run from 1 upward in enum order.
				foreach (EFutureDateRange fdr in Enum.GetValues(typeof(EFutureDateRange)))
				{
					string strFutureDate = null;
					switch (fdr)
					{
						case EFutureDateRange.OneYearFromCurrentDate:
							strFutureDate = "1 year from current date";
							break;
						case EFutureDateRange.ThreeMonthsFromCurrentDate:
							strFutureDate = "3 months from current date";
							break;
						case EFutureDateRange.OneMonthFromCurrentDate:
							strFutureDate = "1 month from current date";
							break;
						case EFutureDateRange.BeginningOfNextCalenderYear:
							strFutureDate = "Beginning of next calendar year";
							break;
						case EFutureDateRange.BeginningOfNextFiscalYear:
							strFutureDate = "Beginning of next fiscal year";
							break;
						case EFutureDateRange.BeginningOfNextMonth:
							strFutureDate = "Beginning of next month";
							break;
						case EFutureDateRange.PrimInsBenRenewalMonth:
							strFutureDate = "Prim. Ins. Benefit renewal month";
							break;
						default:
							strFutureDate = null;
							break;
					}

					if (strFutureDate != null)
					{
						EstExpireComboBox.Items.Add(strFutureDate);
					}
				}

				try 
				{
					// A CurrentFDR of 3 selects index 2. An index outside the list throws, and the
					// fallback selects the first entry. Either assignment raises
					// EstExpireComboBox_SelectedIndexChanged, which writes the value back to the
					// helper and the options store.
					EstExpireComboBox.SelectedIndex = (short)TxCaseHelper.CurrentFDR - 1;
				}

				catch (Exception)
				{
					EstExpireComboBox.SelectedIndex = 0;
				}

				CaseNoteTemplateComboBox.Items.Clear();
				CaseNoteTemplateComboBox.Items.Add("[NONE]");
		
				//The SelectedIndexChanged event is temporarily unsubscribed from
				//while the event is disabled it will set the Current Note Template
				//Forcing the Green button to be enabled when we are intending to
				//have it disabled.
				CaseNoteTemplateComboBox.SelectedIndexChanged -= new EventHandler(CaseNoteTemplateComboBox_SelectedIndexChanged);
				CaseNoteTemplateComboBox.SelectedIndex = 0;
				CaseNoteTemplateComboBox.SelectedIndexChanged += new EventHandler(CaseNoteTemplateComboBox_SelectedIndexChanged);
				// This resolves to index 0, which is already selected.
				CaseNoteTemplateComboBox.SelectedItem = (string)CaseNoteTemplateComboBox.Items[0];

				// Each match is kept as the entry object instead of its index because further
				// sorted inserts can move it.
				m_EC = EntityCollection<TxTemplateNameRecord>.LoadAll();
				object oItem = null;
				foreach (TxTemplateNameRecord tr in m_EC)
				{
					int ptr = CaseNoteTemplateComboBox.Items.Add(tr.Description);
					if (tr.NoteTemplateId == TxCaseHelper.DefaultCaseTemplateRecordID)
					{
						oItem = CaseNoteTemplateComboBox.Items[ptr];
					}
				}

                if (oItem != null)
                {
                    // Selecting the matched template raises the selection handler, which saves
                    // that same record as the default again.
                    CaseNoteTemplateComboBox.SelectedItem = oItem;
                }

                // Try to set the default case presentation outline combobox
                // Load up Themes from Themes Manager - Outline Presentation themes
                DefaultCasePresentationCombobox.Items.Clear();

                m_EC = EntityCollection<TxTemplateNameRecord>.LoadAll();

                // Read the options from Reg
                ThemeManager themes = new ThemeManager( 
                    "PresCaseTempl", 
                    typeof( CaseTemplateTheme ), 
                    Rallato.Common.Interfaces.Settings.EThemeManagerFlavor.FlexBase );

                bool bFoundDefaultOutlineTheme = false;
                // The helper's value takes precedence; only when it is null is the ini entry read,
                // defaulting to "Standard Outline".
                string defaultOutlineTheme = TxCaseHelper.DefaultCasePresentationOutline;
                if (defaultOutlineTheme == null)
                {
                    defaultOutlineTheme = RegFuncs.GetInfString("TxPlanner", "DEFCASEOUTLINETHEME", "Standard Outline");
                }

                object foundOutlineTheme = null;
                foreach (ITheme theme in themes.Themes)
                {
                    // Same as before, means a CaseTemplate theme will not be included in this list
                    if ( theme.ThemeType != Rallato.Common.Interfaces.Settings.EThemeType.Developer )
                    {
                        int ptr = DefaultCasePresentationCombobox.Items.Add( theme.ThemeName );
                        if ( theme.ThemeName == defaultOutlineTheme )
                        {
                            foundOutlineTheme = DefaultCasePresentationCombobox.Items[ ptr ];
                            bFoundDefaultOutlineTheme = true;
                        }
                    }
                }

                if (bFoundDefaultOutlineTheme)
                {
                    DefaultCasePresentationCombobox.SelectedItem = foundOutlineTheme;
                }

                if (!bFoundDefaultOutlineTheme)
                {
                    // This tests the listed theme count, so Developer themes alone lead to the
                    // placeholder entry.
                    if (DefaultCasePresentationCombobox.Items.Count > 0)
                    {
                        DefaultCasePresentationCombobox.SelectedIndex = 0;
                        TxCaseHelper.DefaultCasePresentationOutline = DefaultCasePresentationCombobox.Text;
                    }
                    else
                    {
                        DefaultCasePresentationCombobox.Items.Add("Standard Outline");
                        // The placeholder selection still raises
                        // DefaultCasePresentationOutlineChanged, which stores "Standard Outline"
                        // in the helper and the ini.
                        DefaultCasePresentationCombobox.SelectedIndex = 0;
                    }
                }

                // A missing entry reads as "0". A stored "yes" counts as checked, and the
                // resulting CheckedChanged rewrites it as "1".
                PrintedUltraChk.Checked = RegFuncs.GetInfString("TxPlanner","Printed", "0") != "0";
				ProposedUltraChk.Checked = RegFuncs.GetInfString("TxPlanner", "Proposed", "0") != "0";
			}
		}


		private void EstExpireComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The inverse of the load mapping: index 2 is stored as value 3.
			TxCaseHelper.CurrentFDR = (Rallato.Common.TxPresenter.EFutureDateRange)((short)(EstExpireComboBox.SelectedIndex + 1));
			OptionsRecord.SetOptionsValue("TxPlanner", "DEFCASEEXPDATEINDEX", (int)TxCaseHelper.CurrentFDR);
		}


		/// <summary>
		/// Matches by displayed Description. The loop does not stop at the first hit, so with
		/// duplicate descriptions the last record wins, and if nothing matches nothing changes.
		/// "[NONE]" clears the default and stores ID 0.
		/// </summary>
		private void CaseNoteTemplateComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            if( CaseNoteTemplateComboBox.Text != "[NONE]" )
            {
                foreach (TxTemplateNameRecord tr in m_EC)
                {
                    if (tr.Description == CaseNoteTemplateComboBox.Text)
                    {
                        TxCaseHelper.DefaultCaseTemplate = tr;
                        TxCaseHelper.DefaultCaseTemplateRecordID = (int)tr.NoteTemplateId;
                        OptionsRecord.SetOptionsValue("TxPlanner", "DEFCASENOTEID", (int)TxCaseHelper.DefaultCaseTemplate.NoteTemplateId);
                    }
                }
            }
            else
            {
                TxCaseHelper.DefaultCaseTemplate = null;
                TxCaseHelper.DefaultCaseTemplateRecordID = 0;
                OptionsRecord.SetOptionsValue("TxPlanner", "DEFCASENOTEID", 0);
            }
		}


		private void PatFriendlyDescButton_Click(object sender, System.EventArgs e)
		{
			TxProcPatFriendlyDescForm.Launch();
		}


		/// <summary>
		/// Shared MouseLeave handler for both status checkboxes.
		/// </summary>
		private void UltraChk_Leave(object sender, System.EventArgs e)
		{
			this.AutoCaseStatusEB.Text = String.Empty;
		}

		// This event get's raised when the StandardUI switches pages off the "TxPlanner Settings"
		// explorer bar and onto another page, such as the "Available Procedures" page.
		// Once the page is shown again, we want to refresh the Default Case Presentation Outline
		// to any themes that may (or may not) have been removed in the Themes Design Engine.
		private void TxSettings_VisibleChanged(object sender, EventArgs e)
		{
			// VisibleChanged fires on hide as well as show, so this also runs when the page is
			// left.
			RefreshDefaultCasePresenterOutline();
			Focus();
		}

        /// <summary>
        /// Any other text, including the "Standard Outline" placeholder, becomes the helper default
        /// and is written to the ini entry that LoadTxSettings falls back to.
        /// </summary>
        private void DefaultCasePresentationOutlineChanged(object sender, EventArgs e)
        {
            if (DefaultCasePresentationCombobox.Text != "[NONE]")
            {
                TxCaseHelper.DefaultCasePresentationOutline = DefaultCasePresentationCombobox.Text;
                RegFuncs.WriteInfString("TxPlanner", "DEFCASEOUTLINETHEME", TxCaseHelper.DefaultCasePresentationOutline);
            }
        }

        #region ITxExplorerBarSubControl Members

        /// <summary>
        /// These interface members ignore their arguments; only DataRefresh has an effect here.
        /// </summary>
        public void SetCase(TxCase txCase){}
        public void SetPatient(Patient pat) {}

        /// <summary>
        /// A full reload through LoadTxSettings followed by the unfiltered outline refresh.
        /// </summary>
        public void DataRefresh()
        {
            RefreshTxSettings();
        }

        #endregion


    }
}
