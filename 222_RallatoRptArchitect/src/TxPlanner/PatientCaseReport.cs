/*
 * Collects the filter and layout options for the patient treatment case report in a modal form and
 * exposes them through properties that read or set its controls. The constructor fills the fee
 * schedule text and the column layout from two helper dialogs, which the fee schedule and Select
 * Columns buttons reopen; the layout kept in _columnMetaData is what ColumnMetaData returns. Each
 * All check box and its multi-select list box keep each other consistent through handlers guarded
 * by the shared _listBoxChanging flag. On Load the settings engine restores a saved setting file.
 * On Closed, when Save as Default is checked and the result is OK, it stores a new one, with
 * GetSaveSettings and ApplySavedSettings listing the same controls. OK closes the form only after
 * both date ranges and the provider range pass validation.
 */
namespace Rallato.RptArchitect.TxPlanner                                                    
{
    using System;
    using System.Drawing;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Data;

    using Rallato.PORep;
    using Rallato.Common;
    using Rallato.Common.TxPresenter;
    using Rallato.Common.Progress;
    using Rallato.Controls;
    using Rallato.POAssist;
    using Rallato.SettingsEngine;
    using Rallato.Shared.Forms.SelectFeeSchedule;
    using Rallato.Shared.Forms.SelectProvider;

    using Rallato.XMLEngine;

    using Infragistics.Win.UltraWinMaskedEdit;
    using Infragistics.Win.UltraWinSchedule;

    #region PatientCaseReport class

    /// <summary>
    /// Options dialog for the patient treatment case report.
    /// </summary>
    public class PatientCaseReport : System.Windows.Forms.Form, ISettingEngineAware
    {

        #region private member data


        /// <summary>
        /// Rebuilt on every Date_Leave call; the constructor starts it as null.
        /// </summary>
        private VerifyRallatoDate _verifyDate;

        /// <summary>
        /// Column chooser dialog, created once in the constructor and reused by
        /// BtnSelectColumns_Click and AddApptDateToMetaData; ClearMemory sets it to null and
        /// nothing in this class recreates it.
        /// </summary>
        private RptTreatmentCase.SelectColumnsDlg _columnsDlg;

        /// <summary>
        /// Value of the fee schedule dialog's SelectedItem, taken in the constructor and again
        /// whenever that dialog closes with OK; FeeScheduleName returns it.
        /// </summary>
        private string _feeScheduleName;

        /// <summary>
        /// Current report column layout. It starts from the column dialog, is replaced when that
        /// dialog closes with OK, is reloaded from saved settings, and is written back under the
        /// COLUMNS key.
        /// </summary>
        private DUGMetaData _columnMetaData;

		/// <summary>
		/// Fee schedule chooser; BtnFeeSchedule_Click recreates it if ClearMemory has set it to
		/// null, while FeeScheduleNum falls back to 1 in that state.
		/// </summary>
		private SelectFeeScheduleForm _feeScheduleDlg;

        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
        private Infragistics.Win.UltraWinEditors.UltraOptionSet RadioDateSet;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox2;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox3;
        private Infragistics.Win.Misc.UltraLabel ultraLabel5;
        private Infragistics.Win.Misc.UltraLabel ultraLabel6;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor EditBoxProviderFrom;
        private Infragistics.Win.Misc.UltraButton BtnSelectProvFrom;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor EditBoxProviderTo;
        private Infragistics.Win.Misc.UltraButton BtnSelectProvTo;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox4;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor CheckBoxSubtotals;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor CheckBoxFinanceStatus;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor CheckBoxAltDescriptions;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor CheckBoxExcludeCompleted;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor CheckBoxPatientBalance;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor CheckBoxFamilyBalance;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor CheckBoxFeeSchedule;
        private Infragistics.Win.Misc.UltraButton BtnFeeSchedule;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor EditBoxFeeSchedule;
        private Infragistics.Win.Misc.UltraButton BtnSelectColumns;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox5;
        private Infragistics.Win.Misc.UltraLabel ultraLabel7;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor CheckBoxCaseStatusAll;
        private System.Windows.Forms.ListBox listBoxCaseStatus;
        private Infragistics.Win.Misc.UltraLabel ultraLabel8;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor CheckBoxCasePriority;
        private System.Windows.Forms.ListBox listBoxCasePriority;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox6;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor CheckBoxPatientSSN;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor CheckBoxPatChartNumber;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor CheckBoxPatientBirthday;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor CheckBoxSaveAsDefault;
        private Infragistics.Win.Misc.UltraButton ButtonCancel;
        private Infragistics.Win.Misc.UltraButton ButtonOK;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor CheckBoxPrintPreview;
        private Infragistics.Win.UltraWinEditors.UltraOptionSet ultraOptionSet1;
        private Rallato.Controls.SelectDateAll selectFeeDateAllTo;
        private Rallato.Controls.SelectDateAll selectFeeDateAllFrom;
        private Rallato.Controls.SelectDateAll selectCodeDateAllFrom;
        private Rallato.Controls.SelectDateAll selectCodeDateAllTo;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor CheckMaximums;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components;

        /// <summary>
        /// Re-entrancy guard shared by the four case status and priority handlers. Each handler
        /// raises it before changing the paired control, so the change event that control raises
        /// returns at once instead of changing the first control back.
        /// </summary>
        private bool _listBoxChanging;

        #endregion

        #region public interface

        /// <summary>
        /// Notes: This is used as the date range start value for 
        /// procedure code dates.
        /// </summary>
        public DateTime ProcDateFrom
        {
            // Property: ProcDateFrom   (DateTime)
            get
            {
                // The designer starts this control at DateTime tick 0 and the To control at
                // 9999-12-31 23:59:59.999, so the range is open until the user narrows it.
                return this.selectCodeDateAllFrom.Date;
            }
        }

        /// <summary>
        /// Notes: This is used as the date range End value for 
        /// procedure code dates.
        /// </summary>
        public DateTime ProcDateTo
        {
            // Property: ProcDateTo   (DateTime)
            get
            {
                return this.selectCodeDateAllTo.Date;
            }
        }

        /// <summary>
        /// Notes: This is a switch used to select Date Range records by
        /// either the record entry date or the procedures date of service
        /// </summary>
        public Boolean EntryDate
        {
            // Property: EntryDate    (Boolean)
            get
            {
                // Index 0 is the Entry Date item and index 1 the Procedure Date item, in the order
                // InitializeComponent adds them; any other index, including -1 for no selection,
                // reads as false.
                return (0 == RadioDateSet.CheckedIndex);
            }
            set
            {
                if (value)
                {
                    RadioDateSet.CheckedIndex = 0;
                }
                else
                {
                    RadioDateSet.CheckedIndex = 1;
                }
            }
        }

        /// <summary>
        /// Notes: This is used as the Fee Expiration date range From value for 
        /// Fee expiration dates recorded in the doctor_proc records. These are
        /// needed to find the correct Treatment Plans and report columns
        /// </summary>
        public System.DateTime ExpDateFrom
        {
            // Property: ExpDateFrom   (System.DateTime)
            get
            {
                // Same designer defaults as the procedure date pair: From starts at tick 0 and To
                // at 9999-12-31 23:59:59.999.
                return this.selectFeeDateAllFrom.Date;
            }
        }

		/// <summary>
		/// Notes: This is used as the Fee Expiration date range End value for 
		/// Fee expiration dates recorded in the doctor_proc records. These are
		/// needed to find the correct Treatment Plans and report columns
		/// </summary>
        public System.DateTime ExpDateTo
        {
            // Property: ExpDateTo   (System.DateTime)
            get
            {
                return this.selectFeeDateAllTo.Date;
            }
        }

        /// <summary>
        /// Gets/Sets the Provider number filter value.
        /// </summary>
        public string ProviderFrom
        {
            // Property Accessor: ProviderFrom   (string)
            get
            {
                string providerId = this.EditBoxProviderFrom.Text;
                // Only an empty box reads as the localized AllString text; the designer default is
                // the literal <ALL>, which is not empty and is returned unchanged.
                if (providerId.Length < 1)
                {
                    providerId = StringManager.GetString("AllString");
                }
                return providerId;  
            }
            // Property Mutator: ProviderFrom   (string)
            set
            {
                this.EditBoxProviderFrom.Text = value;
            }
        }

        /// <summary>
        /// Gets/Sets the Provider number filter value.
        /// </summary>
        public string ProviderTo
        {
            // Property Accessor: ProviderTo   (string)
            get
            {
                // Same empty-text fallback as ProviderFrom.
                string providerId = this.EditBoxProviderTo.Text;
                if (providerId.Length < 1)
                {
                    providerId = StringManager.GetString("AllString");
                }
                return providerId;  
            }
            // Property Mutator: ProviderTo   (string)
            set
            {
                this.EditBoxProviderTo.Text = value;
            }
        }
        
        /// <summary>
        /// Gets/Sets whether subtotals should be displayed on the report.
        /// </summary>
        public bool Subtotals
        {
            // Property Accessor: Subtotals   (bool)
            get
            {
                return this.CheckBoxSubtotals.Checked;
            }
            // Property Mutator: Subtotals   (bool)
            set
            {
                this.CheckBoxSubtotals.Checked = value;
            }
        }

        /// <summary>
        /// Gets/Sets whether financial status should be displayed on the report.
        /// </summary>
        public bool FinanceStatus
        {
            // Property Accessor: FinanceStatus   (bool)
            get
            {
                return this.CheckBoxFinanceStatus.Checked;
            }
            // Property Mutator: FinanceStatus   (bool)
            set
            {
                this.CheckBoxFinanceStatus.Checked = value;
            }
        }

        /// <summary>
        /// Gets/Sets whether patient friendly descriptions should be displayed on the report.
        /// </summary>
        public bool AltDescriptions
        {
            // Property Accessor: AltDescriptions   (bool)
            get
            {
                return this.CheckBoxAltDescriptions.Checked;
            }
            // Property Mutator: AltDescriptions   (bool)
            set
            {
                this.CheckBoxAltDescriptions.Checked = value;
            }
        }

        /// <summary>
        /// Gets/Sets whether the procedure list should exclude completed procedures.
        /// </summary>
        public bool ExcludeCompleted
        {
            // Property Accessor: ExcludeCompleted   (bool)
            get
            {
                return this.CheckBoxExcludeCompleted.Checked;
            }
            // Property Mutator: ExcludeCompleted   (bool)
            set
            {
                this.CheckBoxExcludeCompleted.Checked = value;
            }
        }

        /// <summary>
        /// Gets/Sets whether patient balance should be displayed on the report.
        /// </summary>
        public bool PatientBalance
        {
            // Property Accessor: PatientBalance   (bool)
            get
            {
                return this.CheckBoxPatientBalance.Checked;
            }
            // Property Mutator: PatientBalance   (bool)
            set
            {
                this.CheckBoxPatientBalance.Checked = value;
            }
        }

        /// <summary>
        /// Gets/Sets whether family balance should be displayed on the report.
        /// </summary>
        public bool FamilyBalance
        {
            // Property Accessor: FamilyBalance   (bool)
            get
            {
                return this.CheckBoxFamilyBalance.Checked;
            }
            // Property Mutator: FamilyBalance   (bool)
            set
            {
                this.CheckBoxFamilyBalance.Checked = value;
            }
        }

        /// <summary> Gets or sets flag to base amounts estimated on plan maximums and deductibles. </summary>
        public bool UseDentalPlanMaximums
        {
            get { return this.CheckMaximums.Checked; }
            set { this.CheckMaximums.Checked = value; }
        }


        /// <summary>
        /// Gets/Sets whether fee schedule fees should be displayed on the report.
        /// </summary>
        public bool FeeSchedule
        {
            // Property Accessor: FeeSchedule   (bool)
            get
            {
                return this.CheckBoxFeeSchedule.Checked;
            }
            // Property Mutator: FeeSchedule   (bool)
            set
            {
                this.CheckBoxFeeSchedule.Checked = value;
            }
        }

        /// <summary>
        /// Index of the fee schedule chosen in the fee schedule dialog, or 1 once ClearMemory has
        /// released that dialog.
        /// </summary>
        public int FeeScheduleNum
        {
            get
            {
                if ( _feeScheduleDlg != null )
                {
                    return _feeScheduleDlg.SelectedItemIndex;
                }
                else
                {
                    return 1;
                }
            }
        }

        /// <summary>
        /// Gets/Sets whether all cases should be printed, regardless of status.
        /// </summary>
        public bool CaseStatusAll
        {
            // Property Accessor: CaseStatusAll   (bool)
            get
            {
                return this.CheckBoxCaseStatusAll.Checked;
            }
            // Property Mutator: CaseStatusAll   (bool)
            set
            {
                this.CheckBoxCaseStatusAll.Checked = value;
            }
        }

        //--
        // CaseStatusItems
        //--
        public ListBox.ObjectCollection CaseStatusItems
        {
            get
            {
                return this.listBoxCaseStatus.Items;
            }
        }

        /// <summary>
        /// Gets/Sets whether all cases should be printed, regardless of priority.
        /// </summary>
        public bool CasePriorityAll
        {
            // Property Accessor: CasePriorityAll   (bool)
            get
            {
                return this.CheckBoxCasePriority.Checked;
            }
            // Property Mutator: CasePriorityAll   (bool)
            set
            {
                this.CheckBoxCasePriority.Checked = value;
            }
        }

        //--
        // CasePriorityItemSelected - Determines if the priority item has been marked
        //--
        public bool CasePriorityItemSelected(ECasePriority priority)
        {
            bool selected = false;
            // When All is checked, CheckBoxCasePriority_CheckedChanged has cleared the list box,
            // so the flag alone decides and every priority counts as selected.
            if (this.CasePriorityAll)
                selected = true;
            else
            {
                // Each enum member maps to a fixed row of listBoxCasePriority in designer order:
                // Immediate 0, Eventual 1, Optional 2, None 3. A value outside these four cases
                // leaves selected false, and reordering the designer items changes which priority
                // each row stands for.
                switch(priority)
                {
                    case ECasePriority.Immediate:
                        selected = this.listBoxCasePriority.GetSelected(0);
                        break;
                    case ECasePriority.Eventual:
                        selected = this.listBoxCasePriority.GetSelected(1);
                        break;
                    case ECasePriority.Optional:
                        selected = this.listBoxCasePriority.GetSelected(2);
                        break;
                    case ECasePriority.None:
                        selected = this.listBoxCasePriority.GetSelected(3);
                        break;
                }
            }
            return selected;
        }

        //--
        // IsCaseStatusSelected - Method to tell if a specific CaseStatus is selected
        //--
        public bool IsCaseStatusSelected(ECaseStatus status)
        {
            // Unlike CasePriorityItemSelected, this ignores CaseStatusAll. When All is checked the
            // list is cleared, so every status returns false and callers must test CaseStatusAll
            // first. Example: a status whose value is 3 reads row 2, PreAuth (Prim). A value below
            // 1 or above 10 gives an index outside the ten rows, which ListBox.GetSelected rejects
            // with ArgumentOutOfRangeException.
            int itemIdx = (int)status;
            // Note: ECaseStatus starts a 1, so we need to subtract 1 to get the index
            return this.listBoxCaseStatus.GetSelected(itemIdx - 1);
        }

        /// <summary>
        /// Gets/Sets whether patient SSN should be hidden on the report.
        /// </summary>
        public bool PatientSSN
        {
            // Property Accessor: PatientSSN   (bool)
            get
            {
                return this.CheckBoxPatientSSN.Checked;
            }
            // Property Mutator: PatientSSN   (bool)
            set
            {
                this.CheckBoxPatientSSN.Checked = value;
            }
        }

        /// <summary>
        /// Gets/Sets whether patient chart number should be hidden on the report.
        /// </summary>
        public bool PatChartNumber
        {
            // Property Accessor: PatChartNumber   (bool)
            get
            {
                return this.CheckBoxPatChartNumber.Checked;
            }
            // Property Mutator: PatChartNumber   (bool)
            set
            {
                this.CheckBoxPatChartNumber.Checked = value;
            }
        }

        /// <summary>
        /// Gets/Sets whether patient birthday should be hidden on the report.
        /// </summary>
        public bool PatientBirthday
        {
            // Property Accessor: PatientBirthday   (bool)
            get
            {
                return this.CheckBoxPatientBirthday.Checked;
            }
            // Property Mutator: PatientBirthday   (bool)
            set
            {
                this.CheckBoxPatientBirthday.Checked = value;
            }
        }

        /// <summary>
        /// Gets/Sets whether a print preview should be used to print the report.
        /// </summary>
        public bool PrintPreview
        {
            // Property Accessor: PrintPreview   (bool)
            get
            {
                return this.CheckBoxPrintPreview.Checked;
            }
        }

        /// <summary>
        /// Returns the field itself, so it is null after ClearMemory.
        /// </summary>
        public DUGMetaData ColumnMetaData { get { return _columnMetaData; } }

		#endregion 

		#region construction/destruction

		public PatientCaseReport()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// NOTE: There is a special case for the literal "Social Security Number" - it's the only one we need to 
			//        worry about being different for the different business rule regions
			switch ( RallatoSysCache.Practice.BusinessRegion )
			{
				// USA keeps the designer caption, as does any region other than the three listed.
				case EBusinessRuleRegion.USA:
					break;
				case EBusinessRuleRegion.Canada:
					CheckBoxPatientSSN.Text = "Hide Patient SIN";
					break;
				case EBusinessRuleRegion.Korea:
					CheckBoxPatientSSN.Text = "Hide Patient Vet";
					break;
			}

			// Built here so the fee schedule edit box can show the dialog's initial selection
			// before the user ever opens it.
			_feeScheduleDlg = new SelectFeeScheduleForm();

			// Init some stuff
			_verifyDate = null;
			this.RadioDateSet.CheckedIndex = 0;
			
			this.BtnFeeSchedule.Enabled = true;
			this.EditBoxFeeSchedule.Enabled = true;
			_feeScheduleName = _feeScheduleDlg.SelectedItem;
			this.EditBoxFeeSchedule.Text = _feeScheduleDlg.SelectedItemString;

			// The column layout starts as whatever MetaData the new dialog holds;
			// ApplySavedSettings may later replace it with a saved layout.
			_columnsDlg = new RptTreatmentCase.SelectColumnsDlg();
			_columnMetaData = _columnsDlg.MetaData;
			
			// Both All boxes start unchecked in the designer. Setting them here with the guard
			// raised keeps the CheckedChanged handlers from touching the lists, so the form opens
			// with All checked and no rows selected.
			_listBoxChanging = true;
			this.CheckBoxCasePriority.Checked = true;
			this.CheckBoxCaseStatusAll.Checked = true;
			_listBoxChanging = false;
		}

		/// <summary>
		/// Drops the references to both helper dialogs and the column layout. BtnFeeSchedule_Click
		/// recreates the fee schedule dialog. BtnSelectColumns_Click and AddApptDateToMetaData use
		/// _columnsDlg without a null check, and ColumnMetaData then returns null, so this belongs
		/// after the caller has finished reading the options.
		/// </summary>
		public void ClearMemory()
		{
			_columnsDlg = null;
			_columnMetaData = null;
			_feeScheduleDlg = null;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion


        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
		{
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.selectCodeDateAllTo = new Rallato.Controls.SelectDateAll();
            this.selectCodeDateAllFrom = new Rallato.Controls.SelectDateAll();
            this.RadioDateSet = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.ultraGroupBox2 = new Infragistics.Win.Misc.UltraGroupBox();
            this.selectFeeDateAllTo = new Rallato.Controls.SelectDateAll();
            this.selectFeeDateAllFrom = new Rallato.Controls.SelectDateAll();
            this.ultraGroupBox3 = new Infragistics.Win.Misc.UltraGroupBox();
            this.BtnSelectProvTo = new Infragistics.Win.Misc.UltraButton();
            this.EditBoxProviderTo = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.BtnSelectProvFrom = new Infragistics.Win.Misc.UltraButton();
            this.EditBoxProviderFrom = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel6 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraGroupBox4 = new Infragistics.Win.Misc.UltraGroupBox();
            this.CheckMaximums = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.BtnSelectColumns = new Infragistics.Win.Misc.UltraButton();
            this.EditBoxFeeSchedule = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.BtnFeeSchedule = new Infragistics.Win.Misc.UltraButton();
            this.CheckBoxFeeSchedule = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.CheckBoxFamilyBalance = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.CheckBoxPatientBalance = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.CheckBoxExcludeCompleted = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.CheckBoxAltDescriptions = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.CheckBoxFinanceStatus = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.CheckBoxSubtotals = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraGroupBox5 = new Infragistics.Win.Misc.UltraGroupBox();
            this.listBoxCasePriority = new System.Windows.Forms.ListBox();
            this.CheckBoxCasePriority = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraLabel8 = new Infragistics.Win.Misc.UltraLabel();
            this.listBoxCaseStatus = new System.Windows.Forms.ListBox();
            this.CheckBoxCaseStatusAll = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraLabel7 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraGroupBox6 = new Infragistics.Win.Misc.UltraGroupBox();
            this.CheckBoxPatientBirthday = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.CheckBoxPatChartNumber = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.CheckBoxPatientSSN = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.CheckBoxSaveAsDefault = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ButtonCancel = new Infragistics.Win.Misc.UltraButton();
            this.ButtonOK = new Infragistics.Win.Misc.UltraButton();
            this.CheckBoxPrintPreview = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraOptionSet1 = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.RadioDateSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).BeginInit();
            this.ultraGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox3)).BeginInit();
            this.ultraGroupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.EditBoxProviderTo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.EditBoxProviderFrom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox4)).BeginInit();
            this.ultraGroupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.EditBoxFeeSchedule)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox5)).BeginInit();
            this.ultraGroupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox6)).BeginInit();
            this.ultraGroupBox6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraOptionSet1)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.Controls.Add(this.label1);
            this.ultraGroupBox1.Controls.Add(this.groupBox1);
            this.ultraGroupBox1.Controls.Add(this.selectCodeDateAllTo);
            this.ultraGroupBox1.Controls.Add(this.selectCodeDateAllFrom);
            this.ultraGroupBox1.Controls.Add(this.RadioDateSet);
            this.ultraGroupBox1.Location = new System.Drawing.Point(8, 8);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(304, 112);
            this.ultraGroupBox1.SupportThemes = false;
            this.ultraGroupBox1.TabIndex = 0;
            this.ultraGroupBox1.Text = "&Procedure Code Date Range";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 88);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(28, 16);
            this.label1.TabIndex = 8;
            this.label1.Text = "By:";
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(16, 76);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(272, 8);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            // 
            // selectCodeDateAllTo
            // 
            this.selectCodeDateAllTo.AllDates = true;
            this.selectCodeDateAllTo.Date = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
            this.selectCodeDateAllTo.Location = new System.Drawing.Point(160, 24);
            this.selectCodeDateAllTo.Name = "selectCodeDateAllTo";
            this.selectCodeDateAllTo.Size = new System.Drawing.Size(140, 48);
            this.selectCodeDateAllTo.TabIndex = 6;
            this.selectCodeDateAllTo.ToFromLabel = "To:";
            this.selectCodeDateAllTo.UseMaxDate = true;
            // 
            // selectCodeDateAllFrom
            // 
            this.selectCodeDateAllFrom.AllDates = true;
            this.selectCodeDateAllFrom.Date = new System.DateTime(((long)(0)));
            this.selectCodeDateAllFrom.Location = new System.Drawing.Point(8, 24);
            this.selectCodeDateAllFrom.Name = "selectCodeDateAllFrom";
            this.selectCodeDateAllFrom.Size = new System.Drawing.Size(152, 48);
            this.selectCodeDateAllFrom.TabIndex = 5;
            this.selectCodeDateAllFrom.ToFromLabel = "From:";
            this.selectCodeDateAllFrom.UseMaxDate = false;
            // 
            // RadioDateSet
            // 
            this.RadioDateSet.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.RadioDateSet.ItemAppearance = appearance1;
            valueListItem1.DataValue = "EntryDate";
            valueListItem1.DisplayText = "Entry Date";
            valueListItem2.DataValue = "ProcedureDate";
            valueListItem2.DisplayText = "Procedure Date";
            this.RadioDateSet.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2});
            this.RadioDateSet.ItemSpacingHorizontal = 65;
            this.RadioDateSet.Location = new System.Drawing.Point(48, 88);
            this.RadioDateSet.Name = "RadioDateSet";
            this.RadioDateSet.Size = new System.Drawing.Size(248, 16);
            this.RadioDateSet.TabIndex = 4;
            this.RadioDateSet.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            // 
            // ultraGroupBox2
            // 
            this.ultraGroupBox2.Controls.Add(this.selectFeeDateAllTo);
            this.ultraGroupBox2.Controls.Add(this.selectFeeDateAllFrom);
            this.ultraGroupBox2.Location = new System.Drawing.Point(8, 120);
            this.ultraGroupBox2.Name = "ultraGroupBox2";
            this.ultraGroupBox2.Size = new System.Drawing.Size(304, 72);
            this.ultraGroupBox2.SupportThemes = false;
            this.ultraGroupBox2.TabIndex = 1;
            this.ultraGroupBox2.Text = "Case &Fee Expiration Date Range";
            // 
            // selectFeeDateAllTo
            // 
            this.selectFeeDateAllTo.AllDates = true;
            this.selectFeeDateAllTo.Date = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
            this.selectFeeDateAllTo.Location = new System.Drawing.Point(160, 16);
            this.selectFeeDateAllTo.Name = "selectFeeDateAllTo";
            this.selectFeeDateAllTo.Size = new System.Drawing.Size(140, 48);
            this.selectFeeDateAllTo.TabIndex = 1;
            this.selectFeeDateAllTo.ToFromLabel = "To:";
            this.selectFeeDateAllTo.UseMaxDate = true;
            // 
            // selectFeeDateAllFrom
            // 
            this.selectFeeDateAllFrom.AllDates = true;
            this.selectFeeDateAllFrom.Date = new System.DateTime(((long)(0)));
            this.selectFeeDateAllFrom.Location = new System.Drawing.Point(8, 16);
            this.selectFeeDateAllFrom.Name = "selectFeeDateAllFrom";
            this.selectFeeDateAllFrom.Size = new System.Drawing.Size(152, 48);
            this.selectFeeDateAllFrom.TabIndex = 0;
            this.selectFeeDateAllFrom.ToFromLabel = "From:";
            this.selectFeeDateAllFrom.UseMaxDate = false;
            // 
            // ultraGroupBox3
            // 
            this.ultraGroupBox3.Controls.Add(this.BtnSelectProvTo);
            this.ultraGroupBox3.Controls.Add(this.EditBoxProviderTo);
            this.ultraGroupBox3.Controls.Add(this.BtnSelectProvFrom);
            this.ultraGroupBox3.Controls.Add(this.EditBoxProviderFrom);
            this.ultraGroupBox3.Controls.Add(this.ultraLabel6);
            this.ultraGroupBox3.Controls.Add(this.ultraLabel5);
            this.ultraGroupBox3.Location = new System.Drawing.Point(8, 192);
            this.ultraGroupBox3.Name = "ultraGroupBox3";
            this.ultraGroupBox3.Size = new System.Drawing.Size(304, 56);
            this.ultraGroupBox3.SupportThemes = false;
            this.ultraGroupBox3.TabIndex = 2;
            this.ultraGroupBox3.Text = "Select Pro&vider";
            // 
            // BtnSelectProvTo
            // 
            this.BtnSelectProvTo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BtnSelectProvTo.Location = new System.Drawing.Point(248, 24);
            this.BtnSelectProvTo.Name = "BtnSelectProvTo";
            this.BtnSelectProvTo.Size = new System.Drawing.Size(32, 21);
            this.BtnSelectProvTo.TabIndex = 5;
            this.BtnSelectProvTo.Text = ">...";
            this.BtnSelectProvTo.Click += new System.EventHandler(this.BtnSelectProvTo_Click);
            // 
            // EditBoxProviderTo
            // 
            this.EditBoxProviderTo.Location = new System.Drawing.Point(192, 24);
            this.EditBoxProviderTo.Name = "EditBoxProviderTo";
            this.EditBoxProviderTo.Size = new System.Drawing.Size(48, 21);
            this.EditBoxProviderTo.TabIndex = 4;
            this.EditBoxProviderTo.Text = "<ALL>";
            // 
            // BtnSelectProvFrom
            // 
            this.BtnSelectProvFrom.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BtnSelectProvFrom.Location = new System.Drawing.Point(104, 24);
            this.BtnSelectProvFrom.Name = "BtnSelectProvFrom";
            this.BtnSelectProvFrom.Size = new System.Drawing.Size(32, 21);
            this.BtnSelectProvFrom.TabIndex = 2;
            this.BtnSelectProvFrom.Text = ">...";
            this.BtnSelectProvFrom.Click += new System.EventHandler(this.BtnSelectProvFrom_Click);
            // 
            // EditBoxProviderFrom
            // 
            this.EditBoxProviderFrom.Location = new System.Drawing.Point(48, 24);
            this.EditBoxProviderFrom.Name = "EditBoxProviderFrom";
            this.EditBoxProviderFrom.Size = new System.Drawing.Size(48, 21);
            this.EditBoxProviderFrom.TabIndex = 1;
            this.EditBoxProviderFrom.Text = "<ALL>";
            // 
            // ultraLabel6
            // 
            appearance8.TextVAlignAsString = "Middle";
            this.ultraLabel6.Appearance = appearance8;
            this.ultraLabel6.Location = new System.Drawing.Point(160, 24);
            this.ultraLabel6.Name = "ultraLabel6";
            this.ultraLabel6.Size = new System.Drawing.Size(24, 16);
            this.ultraLabel6.TabIndex = 3;
            this.ultraLabel6.Text = "To:";
            // 
            // ultraLabel5
            // 
            appearance11.TextVAlignAsString = "Middle";
            this.ultraLabel5.Appearance = appearance11;
            this.ultraLabel5.Location = new System.Drawing.Point(8, 24);
            this.ultraLabel5.Name = "ultraLabel5";
            this.ultraLabel5.Size = new System.Drawing.Size(40, 16);
            this.ultraLabel5.TabIndex = 0;
            this.ultraLabel5.Text = "From:";
            // 
            // ultraGroupBox4
            // 
            this.ultraGroupBox4.Controls.Add(this.CheckMaximums);
            this.ultraGroupBox4.Controls.Add(this.BtnSelectColumns);
            this.ultraGroupBox4.Controls.Add(this.EditBoxFeeSchedule);
            this.ultraGroupBox4.Controls.Add(this.BtnFeeSchedule);
            this.ultraGroupBox4.Controls.Add(this.CheckBoxFeeSchedule);
            this.ultraGroupBox4.Controls.Add(this.CheckBoxFamilyBalance);
            this.ultraGroupBox4.Controls.Add(this.CheckBoxPatientBalance);
            this.ultraGroupBox4.Controls.Add(this.CheckBoxExcludeCompleted);
            this.ultraGroupBox4.Controls.Add(this.CheckBoxAltDescriptions);
            this.ultraGroupBox4.Controls.Add(this.CheckBoxFinanceStatus);
            this.ultraGroupBox4.Controls.Add(this.CheckBoxSubtotals);
            this.ultraGroupBox4.Location = new System.Drawing.Point(8, 248);
            this.ultraGroupBox4.Name = "ultraGroupBox4";
            this.ultraGroupBox4.Size = new System.Drawing.Size(304, 248);
            this.ultraGroupBox4.SupportThemes = false;
            this.ultraGroupBox4.TabIndex = 3;
            this.ultraGroupBox4.Text = "&Report Options";
            // 
            // CheckMaximums
            // 
            this.CheckMaximums.Location = new System.Drawing.Point(16, 160);
            this.CheckMaximums.Name = "CheckMaximums";
            this.CheckMaximums.Size = new System.Drawing.Size(256, 20);
            this.CheckMaximums.TabIndex = 10;
            this.CheckMaximums.Text = "Use Dental Plan Maximums and Deductibles";
            // 
            // BtnSelectColumns
            // 
            this.BtnSelectColumns.Location = new System.Drawing.Point(24, 216);
            this.BtnSelectColumns.Name = "BtnSelectColumns";
            this.BtnSelectColumns.Size = new System.Drawing.Size(104, 23);
            this.BtnSelectColumns.TabIndex = 9;
            this.BtnSelectColumns.Text = "&Select Columns...";
            this.BtnSelectColumns.Click += new System.EventHandler(this.BtnSelectColumns_Click);
            // 
            // EditBoxFeeSchedule
            // 
            this.EditBoxFeeSchedule.Location = new System.Drawing.Point(176, 184);
            this.EditBoxFeeSchedule.Name = "EditBoxFeeSchedule";
            this.EditBoxFeeSchedule.ReadOnly = true;
            this.EditBoxFeeSchedule.Size = new System.Drawing.Size(72, 21);
            this.EditBoxFeeSchedule.TabIndex = 7;
            this.EditBoxFeeSchedule.Text = "10: FEE 10";
            // 
            // BtnFeeSchedule
            // 
            this.BtnFeeSchedule.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BtnFeeSchedule.Location = new System.Drawing.Point(256, 184);
            this.BtnFeeSchedule.Name = "BtnFeeSchedule";
            this.BtnFeeSchedule.Size = new System.Drawing.Size(32, 21);
            this.BtnFeeSchedule.TabIndex = 8;
            this.BtnFeeSchedule.Text = ">...";
            this.BtnFeeSchedule.Click += new System.EventHandler(this.BtnFeeSchedule_Click);
            // 
            // CheckBoxFeeSchedule
            // 
            this.CheckBoxFeeSchedule.Checked = true;
            this.CheckBoxFeeSchedule.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CheckBoxFeeSchedule.Location = new System.Drawing.Point(16, 184);
            this.CheckBoxFeeSchedule.Name = "CheckBoxFeeSchedule";
            this.CheckBoxFeeSchedule.Size = new System.Drawing.Size(160, 20);
            this.CheckBoxFeeSchedule.TabIndex = 6;
            this.CheckBoxFeeSchedule.Text = "Compare to Fee Schedule:";
            this.CheckBoxFeeSchedule.CheckedChanged += new System.EventHandler(this.CheckBoxFeeSchedule_CheckedChanged);
            // 
            // CheckBoxFamilyBalance
            // 
            this.CheckBoxFamilyBalance.Checked = true;
            this.CheckBoxFamilyBalance.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CheckBoxFamilyBalance.Location = new System.Drawing.Point(16, 136);
            this.CheckBoxFamilyBalance.Name = "CheckBoxFamilyBalance";
            this.CheckBoxFamilyBalance.Size = new System.Drawing.Size(232, 20);
            this.CheckBoxFamilyBalance.TabIndex = 5;
            this.CheckBoxFamilyBalance.Text = "Include Family Balance";
            // 
            // CheckBoxPatientBalance
            // 
            this.CheckBoxPatientBalance.Checked = true;
            this.CheckBoxPatientBalance.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CheckBoxPatientBalance.Location = new System.Drawing.Point(16, 112);
            this.CheckBoxPatientBalance.Name = "CheckBoxPatientBalance";
            this.CheckBoxPatientBalance.Size = new System.Drawing.Size(232, 20);
            this.CheckBoxPatientBalance.TabIndex = 4;
            this.CheckBoxPatientBalance.Text = "Include Patient Balance";
            // 
            // CheckBoxExcludeCompleted
            // 
            this.CheckBoxExcludeCompleted.Location = new System.Drawing.Point(16, 88);
            this.CheckBoxExcludeCompleted.Name = "CheckBoxExcludeCompleted";
            this.CheckBoxExcludeCompleted.Size = new System.Drawing.Size(240, 20);
            this.CheckBoxExcludeCompleted.TabIndex = 3;
            this.CheckBoxExcludeCompleted.Text = "Exclude Completed Procedures from Case";
            // 
            // CheckBoxAltDescriptions
            // 
            this.CheckBoxAltDescriptions.Location = new System.Drawing.Point(16, 64);
            this.CheckBoxAltDescriptions.Name = "CheckBoxAltDescriptions";
            this.CheckBoxAltDescriptions.Size = new System.Drawing.Size(216, 20);
            this.CheckBoxAltDescriptions.TabIndex = 2;
            this.CheckBoxAltDescriptions.Text = "Use Patient Friendly Descriptions";
            // 
            // CheckBoxFinanceStatus
            // 
            this.CheckBoxFinanceStatus.Checked = true;
            this.CheckBoxFinanceStatus.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CheckBoxFinanceStatus.Location = new System.Drawing.Point(16, 40);
            this.CheckBoxFinanceStatus.Name = "CheckBoxFinanceStatus";
            this.CheckBoxFinanceStatus.Size = new System.Drawing.Size(216, 20);
            this.CheckBoxFinanceStatus.TabIndex = 1;
            this.CheckBoxFinanceStatus.Text = "Include Finance Status";
            // 
            // CheckBoxSubtotals
            // 
            this.CheckBoxSubtotals.Checked = true;
            this.CheckBoxSubtotals.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CheckBoxSubtotals.Location = new System.Drawing.Point(16, 16);
            this.CheckBoxSubtotals.Name = "CheckBoxSubtotals";
            this.CheckBoxSubtotals.Size = new System.Drawing.Size(216, 20);
            this.CheckBoxSubtotals.TabIndex = 0;
            this.CheckBoxSubtotals.Text = "Print Subtotals by Visit";
            // 
            // ultraGroupBox5
            // 
            this.ultraGroupBox5.Controls.Add(this.listBoxCasePriority);
            this.ultraGroupBox5.Controls.Add(this.CheckBoxCasePriority);
            this.ultraGroupBox5.Controls.Add(this.ultraLabel8);
            this.ultraGroupBox5.Controls.Add(this.listBoxCaseStatus);
            this.ultraGroupBox5.Controls.Add(this.CheckBoxCaseStatusAll);
            this.ultraGroupBox5.Controls.Add(this.ultraLabel7);
            this.ultraGroupBox5.Location = new System.Drawing.Point(320, 8);
            this.ultraGroupBox5.Name = "ultraGroupBox5";
            this.ultraGroupBox5.Size = new System.Drawing.Size(192, 376);
            this.ultraGroupBox5.SupportThemes = false;
            this.ultraGroupBox5.TabIndex = 4;
            this.ultraGroupBox5.Text = "Include Cases With";
            // 
            // listBoxCasePriority
            // 
            this.listBoxCasePriority.Items.AddRange(new object[] {
            "Immediate",
            "Eventual (Future)",
            "Optional",
            "NONE"});
            this.listBoxCasePriority.Location = new System.Drawing.Point(16, 280);
            this.listBoxCasePriority.Name = "listBoxCasePriority";
            this.listBoxCasePriority.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.listBoxCasePriority.Size = new System.Drawing.Size(160, 56);
            this.listBoxCasePriority.TabIndex = 5;
            this.listBoxCasePriority.SelectedIndexChanged += new System.EventHandler(this.listBoxCasePriority_SelectedIndexChanged);
            // 
            // CheckBoxCasePriority
            // 
            this.CheckBoxCasePriority.Location = new System.Drawing.Point(16, 340);
            this.CheckBoxCasePriority.Name = "CheckBoxCasePriority";
            this.CheckBoxCasePriority.Size = new System.Drawing.Size(64, 20);
            this.CheckBoxCasePriority.TabIndex = 4;
            this.CheckBoxCasePriority.Text = "All";
            this.CheckBoxCasePriority.CheckedChanged += new System.EventHandler(this.CheckBoxCasePriority_CheckedChanged);
            // 
            // ultraLabel8
            // 
            appearance13.TextVAlignAsString = "Middle";
            this.ultraLabel8.Appearance = appearance13;
            this.ultraLabel8.Location = new System.Drawing.Point(16, 256);
            this.ultraLabel8.Name = "ultraLabel8";
            this.ultraLabel8.Size = new System.Drawing.Size(88, 16);
            this.ultraLabel8.TabIndex = 3;
            this.ultraLabel8.Text = "C&ase Severity:";
            // 
            // listBoxCaseStatus
            // 
            this.listBoxCaseStatus.Items.AddRange(new object[] {
            "Created",
            "Printed",
            "PreAuth (Prim)",
            "PreAuth (Sec)",
            "Follow-Up Made",
            "Referred",
            "Proposed",
            "Accepted",
            "Rejected",
            "Completed"});
            this.listBoxCaseStatus.Location = new System.Drawing.Point(16, 48);
            this.listBoxCaseStatus.Name = "listBoxCaseStatus";
            this.listBoxCaseStatus.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.listBoxCaseStatus.Size = new System.Drawing.Size(160, 134);
            this.listBoxCaseStatus.TabIndex = 2;
            this.listBoxCaseStatus.SelectedIndexChanged += new System.EventHandler(this.listBoxCaseStatus_SelectedIndexChanged);
            // 
            // CheckBoxCaseStatusAll
            // 
            this.CheckBoxCaseStatusAll.Location = new System.Drawing.Point(16, 186);
            this.CheckBoxCaseStatusAll.Name = "CheckBoxCaseStatusAll";
            this.CheckBoxCaseStatusAll.Size = new System.Drawing.Size(56, 20);
            this.CheckBoxCaseStatusAll.TabIndex = 1;
            this.CheckBoxCaseStatusAll.Text = "All";
            this.CheckBoxCaseStatusAll.CheckedChanged += new System.EventHandler(this.CheckBoxCaseStatusAll_CheckedChanged);
            // 
            // ultraLabel7
            // 
            appearance19.TextVAlignAsString = "Middle";
            this.ultraLabel7.Appearance = appearance19;
            this.ultraLabel7.Location = new System.Drawing.Point(16, 24);
            this.ultraLabel7.Name = "ultraLabel7";
            this.ultraLabel7.Size = new System.Drawing.Size(72, 16);
            this.ultraLabel7.TabIndex = 0;
            this.ultraLabel7.Text = "&Case Status:";
            // 
            // ultraGroupBox6
            // 
            this.ultraGroupBox6.Controls.Add(this.CheckBoxPatientBirthday);
            this.ultraGroupBox6.Controls.Add(this.CheckBoxPatChartNumber);
            this.ultraGroupBox6.Controls.Add(this.CheckBoxPatientSSN);
            this.ultraGroupBox6.Location = new System.Drawing.Point(320, 392);
            this.ultraGroupBox6.Name = "ultraGroupBox6";
            this.ultraGroupBox6.Size = new System.Drawing.Size(192, 104);
            this.ultraGroupBox6.SupportThemes = false;
            this.ultraGroupBox6.TabIndex = 5;
            this.ultraGroupBox6.Text = "Pa&tient Privacy";
            // 
            // CheckBoxPatientBirthday
            // 
            this.CheckBoxPatientBirthday.Location = new System.Drawing.Point(24, 72);
            this.CheckBoxPatientBirthday.Name = "CheckBoxPatientBirthday";
            this.CheckBoxPatientBirthday.Size = new System.Drawing.Size(160, 20);
            this.CheckBoxPatientBirthday.TabIndex = 2;
            this.CheckBoxPatientBirthday.Text = "Hide Patient Birthdate";
            // 
            // CheckBoxPatChartNumber
            // 
            this.CheckBoxPatChartNumber.Location = new System.Drawing.Point(24, 48);
            this.CheckBoxPatChartNumber.Name = "CheckBoxPatChartNumber";
            this.CheckBoxPatChartNumber.Size = new System.Drawing.Size(160, 20);
            this.CheckBoxPatChartNumber.TabIndex = 1;
            this.CheckBoxPatChartNumber.Text = "Hide Patient Chart Number";
            // 
            // CheckBoxPatientSSN
            // 
            this.CheckBoxPatientSSN.Location = new System.Drawing.Point(24, 24);
            this.CheckBoxPatientSSN.Name = "CheckBoxPatientSSN";
            this.CheckBoxPatientSSN.TabIndex = 0;
            this.CheckBoxPatientSSN.Text = "Hide Patient SSN";
            // 
            // CheckBoxSaveAsDefault
            // 
            this.CheckBoxSaveAsDefault.Location = new System.Drawing.Point(16, 504);
            this.CheckBoxSaveAsDefault.Name = "CheckBoxSaveAsDefault";
            this.CheckBoxSaveAsDefault.TabIndex = 6;
            this.CheckBoxSaveAsDefault.Text = "Save as &Default";
            this.CheckBoxSaveAsDefault.UseMnemonics = true;
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonCancel.Location = new System.Drawing.Point(435, 520);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.TabIndex = 7;
            this.ButtonCancel.Text = "Cancel";
            this.ButtonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
            // 
            // ButtonOK
            // 
            this.ButtonOK.Location = new System.Drawing.Point(352, 520);
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.TabIndex = 8;
            this.ButtonOK.Text = "OK";
            this.ButtonOK.Click += new System.EventHandler(this.ButtonOK_Click);
            // 
            // CheckBoxPrintPreview
            // 
            this.CheckBoxPrintPreview.Location = new System.Drawing.Point(16, 528);
            this.CheckBoxPrintPreview.Name = "CheckBoxPrintPreview";
            this.CheckBoxPrintPreview.TabIndex = 9;
            this.CheckBoxPrintPreview.Text = "Pri&nt Preview";
            this.CheckBoxPrintPreview.UseMnemonics = true;
            // 
            // ultraOptionSet1
            // 
            this.ultraOptionSet1.ItemAppearance = appearance27;
            this.ultraOptionSet1.Location = new System.Drawing.Point(200, 32);
            this.ultraOptionSet1.Name = "ultraOptionSet1";
            this.ultraOptionSet1.TabIndex = 0;
            // 
            // PatientCaseReport
            // 
            this.AcceptButton = this.ButtonOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.ButtonCancel;
            this.ClientSize = new System.Drawing.Size(522, 560);
            this.ControlBox = false;
            this.Controls.Add(this.CheckBoxPrintPreview);
            this.Controls.Add(this.ButtonOK);
            this.Controls.Add(this.ButtonCancel);
            this.Controls.Add(this.CheckBoxSaveAsDefault);
            this.Controls.Add(this.ultraGroupBox6);
            this.Controls.Add(this.ultraGroupBox5);
            this.Controls.Add(this.ultraGroupBox4);
            this.Controls.Add(this.ultraGroupBox3);
            this.Controls.Add(this.ultraGroupBox2);
            this.Controls.Add(this.ultraGroupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PatientCaseReport";
            this.ShowInTaskbar = false;
            this.Text = "Patient Treatment Case Report";
            this.Load += new System.EventHandler(this.PatientCaseReport_Load);
            this.Closed += new System.EventHandler(this.PatientCaseReport_Closed);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.RadioDateSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).EndInit();
            this.ultraGroupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox3)).EndInit();
            this.ultraGroupBox3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.EditBoxProviderTo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.EditBoxProviderFrom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox4)).EndInit();
            this.ultraGroupBox4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.EditBoxFeeSchedule)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox5)).EndInit();
            this.ultraGroupBox5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox6)).EndInit();
            this.ultraGroupBox6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraOptionSet1)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion


		/// <summary>
		/// Gets the name of the selected fee schedule
		/// </summary>
		public string FeeScheduleName
		{
			get
			{
				return _feeScheduleName;
			}
		}


		#region event callbacks
		private void ButtonOK_Click(object sender, EventArgs e)
		{
			// Both date pairs are checked in turn by VerifyDates.IsRangeValid; if either pair
			// fails, the form simply stays open.
			if (VerifyDates.IsRangeValid(selectCodeDateAllFrom, selectCodeDateAllTo, true))
				if (VerifyDates.IsRangeValid(selectFeeDateAllFrom, selectFeeDateAllTo, true))		
				{
					// The <ALL> placeholder becomes an empty string for From and a run of tildes
					// for To. Tildes sort after ASCII letters and digits, so an open end never
					// fails the comparison. Example: From <ALL> and To D2 compare an empty string
					// with D2; the empty string is lower, so the range passes.
					string from = EditBoxProviderFrom.Text.Replace("<ALL>", String.Empty);
					string to   = EditBoxProviderTo.Text.Replace("<ALL>", "~~~~");
					// The ordinal, case-ignoring comparison orders IDs as text, not numbers, so
					// D10 sorts before D9. A From greater than To keeps the dialog open and moves
					// focus back to the From box.
					if ( string.Compare( from, to, StringComparison.OrdinalIgnoreCase ) > 0 )
					{
						MessageBox.Show(StringManager.GetString("Invalid Range"), StringManager.GetString("ErrorMessageBoxTitle"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						EditBoxProviderFrom.Focus();
					}
					else
					{
						// DialogResult is set before Close so the Closed handler sees OK and can
						// save defaults.
						this.DialogResult = DialogResult.OK;
						this.Close();
					}
				}
		}

		// Handles the click of the cancel button
		private void ButtonCancel_Click(object sender, EventArgs e)
		{
			// ButtonCancel also carries DialogResult.Cancel from the designer; with Cancel set,
			// the Closed handler stores no defaults.
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		// Date keyboard editing interceptor
		private string Date_Leave(string strDate) 
		{		
			string tmpDate;

			// A new VerifyRallatoDate is built for each call and replaces the previous one.
			_verifyDate = new VerifyRallatoDate(strDate, strDate);
	
			// Verify Date and Replace Slashes with " "
			if (!_verifyDate.AddMissingSlashes(strDate, out tmpDate)) 
			{
				// When AddMissingSlashes cannot reshape the text, the input comes back unchanged
				// rather than as an empty or partial value.
				tmpDate = strDate;
			}
			return (tmpDate);
		}

		// 	Provider From: Call Choose Provider Prog on Click
		private void BtnSelectProvFrom_Click(object sender, EventArgs e) 
		{
            this.EditBoxProviderFrom.Text = GetProviderIdFormUser(this.EditBoxProviderFrom.Text);
        }


        
        // 'btnSelectProvTo_Click':  Call Choose Provider Prog. on Click
		private void BtnSelectProvTo_Click(object sender, EventArgs e) 
		{
            this.EditBoxProviderTo.Text = GetProviderIdFormUser(this.EditBoxProviderTo.Text);
		}
        
        //------
        // GetProviderIdFormUser
        //
        private string GetProviderIdFormUser(string currentProviderId)
        {
            // The current box text is one of the arguments passed to the chooser; a null, empty or
            // whitespace return keeps that text as the result.
            string selectProvId = SelectProviderStaffForm.Launch(EUserFilter.PrimaryAndSecondary, true, currentProviderId, false);
            if (!string.IsNullOrWhiteSpace(selectProvId))
            {
                // A non-blank return is looked up in the cached user list, and the box shows that
                // user's ProviderId rather than the returned value itself.
                return RallatoSysCache.Users.FindById(selectProvId).ProviderId;
            }

            return currentProviderId;
        }


        /// <summary>
        /// Keeps the fee schedule button and edit box enabled only while Compare to Fee Schedule is
        /// checked.
        /// </summary>
        private void CheckBoxFeeSchedule_CheckedChanged(object sender, EventArgs e) 
		{
			this.BtnFeeSchedule.Enabled = this.CheckBoxFeeSchedule.Checked;
			this.EditBoxFeeSchedule.Enabled = this.CheckBoxFeeSchedule.Checked;
		}

		private void BtnFeeSchedule_Click(object sender, EventArgs e)
		{
			// The field is null only after ClearMemory; recreating it here keeps the button
			// usable.
			if ( _feeScheduleDlg == null )
			{
				_feeScheduleDlg = new SelectFeeScheduleForm();
			}

			_feeScheduleDlg.ShowDialog();
			// A dialog closed without OK leaves both the stored name and the displayed text as
			// they were.
			if ( _feeScheduleDlg.DialogResult == DialogResult.OK )
			{
				_feeScheduleName = _feeScheduleDlg.SelectedItem;
				this.EditBoxFeeSchedule.Text = _feeScheduleDlg.SelectedItemString;
			}
		}

		private void BtnSelectColumns_Click(object sender, EventArgs e)
		{
			// The current layout goes into the dialog first so it opens on the latest choice,
			// including one restored from settings; only an OK result replaces the layout.
			_columnsDlg.MetaData = _columnMetaData;
			_columnsDlg.ShowDialog();

			if (_columnsDlg.DialogResult == DialogResult.OK)
			{
				_columnMetaData = _columnsDlg.MetaData;
			}
		}

        /// <summary>
        /// Checking All clears every status row, so All means no status filter; unchecking it
        /// selects the first row, Created, so the list never stands empty while All is off.
        /// </summary>
        private void CheckBoxCaseStatusAll_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!_listBoxChanging)
            {
                _listBoxChanging = true;
                if (this.CheckBoxCaseStatusAll.Checked)
                {
                    int i;
                    for (i = 0; i < this.listBoxCaseStatus.Items.Count; i++)
                    {
                        this.listBoxCaseStatus.SetSelected(i, false);
                    }
                }
                else
                {
                    this.listBoxCaseStatus.SetSelected(0, true);
                }
                _listBoxChanging = false;
            }
        }

        /// <summary>
        /// Clearing the last selected row turns All back on, and selecting any row turns it off,
        /// the inverse of CheckBoxCaseStatusAll_CheckedChanged.
        /// </summary>
        private void listBoxCaseStatus_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (!_listBoxChanging)
            {
                _listBoxChanging = true;
                if (this.listBoxCaseStatus.SelectedIndices.Count < 1)
                    this.CheckBoxCaseStatusAll.Checked = true;
                else
                    this.CheckBoxCaseStatusAll.Checked = false;
                _listBoxChanging = false;
            }
        }

        /// <summary>
        /// Same pairing as the status handlers, for the priority list: checking All clears every
        /// row, and unchecking it selects the first row, Immediate.
        /// </summary>
        private void CheckBoxCasePriority_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!_listBoxChanging)
            {
                _listBoxChanging = true;
                if (this.CheckBoxCasePriority.Checked)
                {
                    int i;
                    for (i = 0; i < this.listBoxCasePriority.Items.Count; i++)
                    {
                        this.listBoxCasePriority.SetSelected(i, false);
                    }
                }
                else
                {
                    this.listBoxCasePriority.SetSelected(0, true);
                }
                _listBoxChanging = false;
            }
        }

        /// <summary>
        /// No selected rows checks the priority All box; any selection unchecks it.
        /// </summary>
        private void listBoxCasePriority_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (!_listBoxChanging)
            {
                _listBoxChanging = true;
                if (this.listBoxCasePriority.SelectedIndices.Count < 1)
                    this.CheckBoxCasePriority.Checked = true;
                else
                    this.CheckBoxCasePriority.Checked = false;
                _listBoxChanging = false;
            }
        }

        /// <summary>
        /// Running on Load means the constructor's defaults are already in place, so any state
        /// restored from the setting file overrides them.
        /// </summary>
        private void PatientCaseReport_Load(object sender, EventArgs e)
        {
            SettingsEngine.ApplySettingFile(this, typeof(PatientCaseReport).Name, ESettingFileType.Startup, "");
        }

        /// <summary>
        /// Defaults are stored only when Save as Default is checked and the form closed with OK; a
        /// close with any other result stores nothing.
        /// </summary>
        private void PatientCaseReport_Closed(object sender, EventArgs e)
        {
            if (this.CheckBoxSaveAsDefault.Checked && this.DialogResult == DialogResult.OK)
            {
                SettingsEngine.GenerateSettingFile(this, typeof(PatientCaseReport).Name, ESettingFileType.Startup, "");
            }
        }

		#endregion

		#region ISettingEngineAware Members

		/// <summary>
		/// Lists every option control whose state goes into a saved setting file, plus the column
		/// layout as an XML node under COLUMNS. Save as Default itself is not listed, and a control
		/// round-trips only if it also appears in ApplySavedSettings.
		/// </summary>
		public SettingsArray GetSaveSettings()
		{
			SettingsArray retValue = new SettingsArray();
			retValue.AddControlState(RadioDateSet);
			retValue.AddControlState(EditBoxProviderFrom);
			retValue.AddControlState(EditBoxProviderTo);
			retValue.AddControlState(CheckBoxSubtotals);
			retValue.AddControlState(CheckBoxFinanceStatus);
			retValue.AddControlState(CheckBoxAltDescriptions);
			retValue.AddControlState(CheckBoxExcludeCompleted);
			retValue.AddControlState(CheckBoxPatientBalance);
			retValue.AddControlState(CheckBoxFamilyBalance);
			retValue.AddControlState(CheckMaximums);
			retValue.AddControlState(CheckBoxFeeSchedule);
			retValue.AddControlState(EditBoxFeeSchedule);
			retValue.AddControlState(CheckBoxCaseStatusAll);
			retValue.AddControlState(listBoxCaseStatus);
			retValue.AddControlState(CheckBoxCasePriority);
			retValue.AddControlState(listBoxCasePriority);
			retValue.AddControlState(CheckBoxPatientSSN);
			retValue.AddControlState(CheckBoxPatChartNumber);
			retValue.AddControlState(CheckBoxPatientBirthday);
			retValue.AddControlState(CheckBoxPrintPreview);
			retValue.AddItemAsXMLEngineNode("COLUMNS", _columnMetaData, false);

			return retValue;
		}

		/// <summary>
		/// Restores the same controls GetSaveSettings writes, then reloads the column layout and
		/// brings an older one up to date.
		/// </summary>
		public void ApplySavedSettings( SettingInfo info, SettingsArray settings )
		{
			settings.ApplyControlState(RadioDateSet);
			settings.ApplyControlState(EditBoxProviderFrom);
			settings.ApplyControlState(EditBoxProviderTo);
			settings.ApplyControlState(CheckBoxSubtotals);
			settings.ApplyControlState(CheckBoxFinanceStatus);
			settings.ApplyControlState(CheckBoxAltDescriptions);
			settings.ApplyControlState(CheckBoxExcludeCompleted);
			settings.ApplyControlState(CheckBoxPatientBalance);
			settings.ApplyControlState(CheckBoxFamilyBalance);
			settings.ApplyControlState(CheckMaximums);
			settings.ApplyControlState(CheckBoxFeeSchedule);
			settings.ApplyControlState(EditBoxFeeSchedule);
			settings.ApplyControlState(CheckBoxCaseStatusAll);
			settings.ApplyControlState(listBoxCaseStatus);
			settings.ApplyControlState(CheckBoxCasePriority);
			settings.ApplyControlState(listBoxCasePriority);
			settings.ApplyControlState(CheckBoxPatientSSN);
			settings.ApplyControlState(CheckBoxPatChartNumber);
			settings.ApplyControlState(CheckBoxPatientBirthday);
			settings.ApplyControlState(CheckBoxPrintPreview);

			// The current layout is added under COLUMNS first, and GetItem then takes whatever
			// COLUMNS holds as the new layout.
			settings.AddItem("COLUMNS", _columnMetaData, false);
			_columnMetaData = settings.GetItem<DUGMetaData>("COLUMNS");

            // Add hidden default fields missing from older saved settings
            if (_columnMetaData.Count < 12)
            {
                // Layouts with fewer than 12 elements go through AddApptDateToMetaData; a layout
                // with 12 or more is kept as read.
                AddApptDateToMetaData();
            }
            // Re-syncs the fee schedule controls with the restored check box state, following the
            // same rule as CheckBoxFeeSchedule_CheckedChanged.
            this.BtnFeeSchedule.Enabled = this.CheckBoxFeeSchedule.Checked;
			this.EditBoxFeeSchedule.Enabled = this.CheckBoxFeeSchedule.Checked;
		}

        /// <summary>
        /// Brings an older column layout up to date. With fewer than 11 elements, the layout is
        /// replaced by the dialog's full user-selectable set. Otherwise, if no ApptDate column
        /// exists, an Appointment Date column is inserted after Description. If one already exists,
        /// the layout is again replaced from the dialog.
        /// </summary>
        private void AddApptDateToMetaData() 
        {
            DUGMetaData tmpData = new DUGMetaData();
            // We have to add the element after the element named "Description"
            int DescriptionOrigin = 0;
            bool apptDateExists = false;

            // New add in case they didnt select all of the report columns
            if (_columnMetaData.Count < 11)
            {
                // Returns early, so none of the ApptDate logic below runs for such layouts.
                _columnMetaData = (DUGMetaData)_columnsDlg.QueryMetaData(EMetaDataType.UserSelectableRTF);
                return;
            }

            // Find out what the origin for the Description column is set to.
            foreach (DUGMetaDataElement columnMeta in _columnMetaData)
            {
                // String.Compare with two strings is case-sensitive, so only the exact names
                // Description and ApptDate match. If no Description element is found,
                // DescriptionOrigin stays 0.
                if (String.Compare(columnMeta.DataColumnName, "Description") == 0)
                {
                    DescriptionOrigin = columnMeta.OriginX;
                }
                if (String.Compare(columnMeta.DataColumnName, "ApptDate") == 0)
                {
                    apptDateExists = true;
                }
            }

            // Fix up all the Origin values to make space for the new column and insert the new column
            if (!apptDateExists)
            {
                foreach (DUGMetaDataElement columnMeta in _columnMetaData)
                {
                    // Columns to the right of Description shift one place. Example: with
                    // Description at OriginX 3, columns at 4 and 5 move to 5 and 6, and the new
                    // ApptDate element gets OriginX 4. With no Description element, every column
                    // above 0 shifts and no ApptDate element is added.
                    if (columnMeta.OriginX > DescriptionOrigin)
                    {
                        columnMeta.OriginX += 1;
                    }
                    // Elements keep their original order in tmpData, and the new element follows
                    // Description directly, so list order matches the shifted OriginX values.
                    tmpData.Add(columnMeta);
                    if (String.Compare(columnMeta.DataColumnName, "Description") == 0)
                    {
                        // Add our new column after the description column
                        tmpData.Add(new DUGMetaDataElement("ApptDate", "Appointment Date",
                            EDefaultColumnState.ReadOnly, DescriptionOrigin + 1, 90));
                    }
                }
            }
            else
            {
                // If apptDate column exists just show columns selection form.
                tmpData = (DUGMetaData)_columnsDlg.QueryMetaData(EMetaDataType.UserSelectableRTF);
            }
            // Every path that reaches this line replaces the layout, whether a column was inserted
            // or the dialog's set was taken.
            _columnMetaData = tmpData;
        }

		#endregion
	}
    #endregion PatientCaseReport class
}
