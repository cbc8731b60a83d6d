/*
 * Collects the filter ranges and report flags for a practice-wide treatment case report in a modal
 * dialog, and callers read its public properties once it closes with OK. Patient, provider and
 * billing-type ranges come from picker dialogs whose results are written into text boxes. Two date
 * ranges come from four date selector controls, and the status and priority filters come from
 * multi-select list boxes, each paired with an "All" check box. A shared _listBoxChanging flag
 * keeps each list box and its "All" box in step without their handlers re-triggering each other.
 * On Load, saved startup settings are applied through the settings engine, and on Closed they are
 * written back when the dialog ended with OK and "Save as Default" is checked.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Rallato.POAssist;
using Rallato.XMLEngine;
using Rallato.Shared.Forms.SelectBillingType;
using Rallato.Shared.Legacy;
using Rallato.Shared.Forms;
using Rallato.SettingsEngine;
using Infragistics.Win.UltraWinEditors;

namespace Rallato.RptArchitect.TxPlanner
{
	/// <summary>
	/// Summary description for PracticeCaseReport.
	/// </summary>
	public class PracticeCaseReport : System.Windows.Forms.Form, ISettingEngineAware
	{
		/// <summary>
		/// The designer starts this selector with AllDates on and the largest DateTime it can
		/// express, so an untouched "To" bound includes every expiration date.
		/// </summary>
		public System.DateTime ExpirationToDate
		{
			get{return selectFeeDateAllTo.Date;}
		}
		/// <summary>
		/// The designer starts this selector at zero ticks, which is DateTime.MinValue, so an
		/// untouched "From" bound excludes nothing.
		/// </summary>
		public System.DateTime ExpirationFromDate
		{
			get{return selectFeeDateAllFrom.Date;}
		}
        /// <summary>
        /// True means no individual status is selected, because checking the "All" box clears every
        /// selection in the list.
        /// </summary>
        public bool CaseStatusAll
        {
            get { return CheckBoxCaseStatusAll.Checked; }
        }
        public bool CasePriorityAll
        {
            get { return CheckBoxCasePriority.Checked; }
        }
        public bool PatientStatusAll
        {
            get {return CheckBoxPatientStatus.Checked;}
        }
        /// <summary>
        /// Only an empty box is replaced with the localized "AllString"; any other text is returned
        /// as typed or as picked.
        /// </summary>
        public string PatientNameFrom
        {
            get
            {
                string name=editPatientFrom.Text;
                if(name.Length<1)
                    name = StringManager.GetString("AllString");
                return name;
            }
        }
        public string PatientNameTo
        {
            get
            {
                string name=editPatientTo.Text;
                if(name.Length<1)
                    name = StringManager.GetString("AllString");
                return name;
            }
        }
        /// <summary>
        /// Enum value minus one is the list index, so value 1 maps to index 0 ("Patient") and value
        /// 3 maps to index 2 ("Inactive"). Values below 1 or past the last item return false rather
        /// than throwing.
        /// </summary>
        public bool IsPatientStatusSelected(Rallato.Common.Patient.EPatientStatus status)
        {
            int index=(int)status-1;
            if(index < 0)
                return false;
            if(index >= listBoxPatientStatus.Items.Count)
                return false;
            return listBoxPatientStatus.GetSelected(index);
        }
        /// <summary>
        /// Uses the same offset as the patient status list: value 1 maps to "Created" at index 0
        /// and value 10 maps to "Completed" at index 9.
        /// </summary>
        public bool IsCaseStatusSelected(Rallato.Common.TxPresenter.ECaseStatus status)
        {
            int index=(int)status-1;
            if(index < 0)
                return false;
            if(index >= listBoxCaseStatus.Items.Count)
                return false;
            return listBoxCaseStatus.GetSelected(index);
        }
        /// <summary>
        /// Returns 0 when "All" is checked, since the "All" handler deselects every item.
        /// </summary>
        public int NumberCaseStatusSelected()
        {
            return listBoxCaseStatus.SelectedItems.Count;
        }
        public bool IsCaseSeveritySelected(Rallato.Common.TxPresenter.ECasePriority priority)
        {
            // ECasePriority.Immediate == 1
            // ECasePriority.Eventual == 2
            // ECasePriority.Optional == 3
            // ECasePriority.NONE == 0
            // list box index for NONE is LAST item
            int index = (int)priority;
            // If the enum has exactly the four members listed above, NONE maps to 4 - 1 = 3, the
            // "NONE" item, and Immediate maps to 1 - 1 = 0.
            if(index==0)
                index = System.Enum.GetValues(priority.GetType()).Length-1;
            else
                index--;
            if(index < 0)
                return false;
            if(index >= listBoxCasePriority.Items.Count)
                return false;
            return listBoxCasePriority.GetSelected(index);
        }
        public int NumberCaseSeveritySelected()
        {
            return listBoxCasePriority.SelectedItems.Count;
        }
        /// <summary>
        /// These fields hold the last value picked for each end of the range, starting at 0, and
        /// they seed the picker dialog. The public properties parse the text boxes instead.
        /// </summary>
        private short _billingTypeFrom;
        private short _billingTypeTo;
		public short BillingTypeFrom
		{
			get
            {
                // A case-insensitive match with the localized "AllString" yields 0. Any other text
                // goes to Int16.Parse, which throws FormatException for non-numeric text and
                // OverflowException for numbers outside the short range.
                if(string.Compare(editBillingTypeFrom.Text,StringManager.GetString("AllString"),true)==0)
                    return 0;
                return Int16.Parse(editBillingTypeFrom.Text);
            }

		}
		public short BillingTypeTo
		{
			get
            {
                if(string.Compare(editBillingTypeTo.Text,StringManager.GetString("AllString"),true)==0)
                    return 0;
                return Int16.Parse(editBillingTypeTo.Text);
            }
		}
		public bool UseEntryDate
		{
			// Compares the DataValue of the checked option item. The constructor checks index 0,
			// whose DataValue is "EntryDate", so the default is true.
			get { return (string)RadioDateSet.CheckedItem.DataValue == "EntryDate"; }
		}
		public System.DateTime ProcDateFrom
		{
			get
			{
				return selectCodeDateAllFrom.Date;
			}
		}
		public System.DateTime ProcDateTo
		{
			get
			{
				return selectCodeDateAllTo.Date;
			}
		}
		/// <summary>
		/// As with the patient names, only an empty box becomes "AllString". ButtonOK_Click
		/// validates this range before the dialog can close with OK.
		/// </summary>
		public string ProviderFrom
		{
			get
			{
				string sProvFrom = EditBoxProviderFrom.Text;
				if( sProvFrom.Length < 1 )
					sProvFrom = StringManager.GetString("AllString");
				return sProvFrom;
			}
		}
		public string ProviderTo
		{
			get
			{
				string sProvTo = EditBoxProviderTo.Text;
				if( sProvTo.Length < 1 )
					sProvTo = StringManager.GetString("AllString");
				return sProvTo;
			}
		}
		/// <summary>
		/// These flags read the check boxes directly; GetReportOptionsText builds its summary from
		/// the same properties.
		/// </summary>
		public bool CondensedReport
		{
			get
			{
				return CheckBoxCondensedReport.Checked;
			}
		}
		public bool SubtotalsByVisit
		{
			get
			{
				return CheckBoxSubtotals.Checked;
			}
		}
		public bool FinanceStatus
		{
			get
			{
				return CheckBoxFinanceStatus.Checked;
			}
		}
		public bool IncludeProcsForTxCase
		{
			get
			{
				return CheckBoxIncludeProcsForTxCase.Checked;
			}
		}
		public bool AltDescriptions
		{
			get
			{
				return CheckBoxAltDescriptions.Checked;
			}
		}
		public bool UseDentalPlanMaximums
		{
			get
			{
				return this.CheckMaximums.Checked;
			}
		}
		public bool ExcludeCompleted
		{
			get
			{
				return this.CheckBoxExcludeCompleted.Checked;
			}
		}
		public bool IncludeStatusHistory
		{
			get
			{
				return this.CheckBoxIncludeStatusHistory.Checked;
			}
		}
		/// <summary>
		/// The constructor may relabel this box for the business region, but the property reads the
		/// same check box in every region.
		/// </summary>
		public bool HidePatientSSN
		{
			get
			{
				return this.CheckBoxPatientSSN.Checked;
			}
		}
		public bool HidePatChartNumber
		{
			
			get
			{
				return this.CheckBoxPatChartNumber.Checked;
			}
		}
		public bool HidePatientBirthday
		{
			get
			{
				return this.CheckBoxPatientBirthday.Checked;
			}

		}
		public bool PrintPreview
		{
			get
			{
				return this.CheckBoxPrintPreview.Checked;
			}
		}

		/// <summary>
		/// Replaced on each Date_Leave call.
		/// </summary>
		private VerifyRallatoDate _verifyDate;
		/// <summary>
		/// One picker instance is reused for both ends of the range and for definition lookups, so
		/// each button sets BillingTypeSelected before showing it.
		/// </summary>
		private Rallato.Shared.Forms.SelectBillingType.SelectBillingTypeForm _selectBillingTypeDlg;
		/// <summary>
		/// Shared by both patient buttons and passed by ref, so the picker can replace it; only its
		/// name is copied into the text boxes.
		/// </summary>
		private Rallato.POAssist.Patient _selectedPatient=new Rallato.POAssist.Patient();
		/// <summary>
		/// Reentrancy guard: while true, the list box and "All" handlers skip their work. This
		/// stops one handler's SetSelected or Checked change from bouncing back through the other.
		/// </summary>
		private bool _listBoxChanging;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor CheckBoxPrintPreview;
		private Infragistics.Win.Misc.UltraButton ButtonOK;
		private Infragistics.Win.Misc.UltraButton ButtonCancel;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor CheckBoxSaveAsDefault;
		private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox6;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor CheckBoxPatientBirthday;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor CheckBoxPatChartNumber;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor CheckBoxPatientSSN;
		private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox5;
		private System.Windows.Forms.ListBox listBoxCasePriority;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor CheckBoxCasePriority;
		private Infragistics.Win.Misc.UltraLabel ultraLabel8;
		private System.Windows.Forms.ListBox listBoxCaseStatus;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor CheckBoxCaseStatusAll;
		private Infragistics.Win.Misc.UltraLabel ultraLabel7;
		private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox4;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor CheckBoxExcludeCompleted;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor CheckBoxAltDescriptions;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor CheckBoxFinanceStatus;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor CheckBoxSubtotals;
		private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox3;
		private Infragistics.Win.Misc.UltraButton BtnSelectProvTo;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor EditBoxProviderTo;
		private Infragistics.Win.Misc.UltraButton BtnSelectProvFrom;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor EditBoxProviderFrom;
		private Infragistics.Win.Misc.UltraLabel ultraLabel6;
		private Infragistics.Win.Misc.UltraLabel ultraLabel5;
		private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox2;
		private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
		private Infragistics.Win.UltraWinEditors.UltraOptionSet RadioDateSet;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor CheckBoxIncludeProcsForTxCase;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor CheckBoxIncludeStatusHistory;
		private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox7;
		private Infragistics.Win.Misc.UltraLabel ultraLabel9;
		private Infragistics.Win.Misc.UltraLabel ultraLabel10;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor editPatientFrom;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor editPatientTo;
		private Infragistics.Win.Misc.UltraButton ButtonSelectPatFrom;
		private Infragistics.Win.Misc.UltraButton ButtonSelectPatTo;
		private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox8;
		private Infragistics.Win.Misc.UltraLabel ultraLabel11;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor editBillingTypeFrom;
		private Infragistics.Win.Misc.UltraButton btnBillingTypeFrom;
		private Infragistics.Win.Misc.UltraLabel ultraLabel12;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor editBillingTypeTo;
		private Infragistics.Win.Misc.UltraButton btnBillingTypeTo;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor CheckBoxCondensedReport;
		private Rallato.Controls.SelectDateAll selectCodeDateAllFrom;
		private Rallato.Controls.SelectDateAll selectCodeDateAllTo;
		private System.Windows.Forms.GroupBox groupBox1;
		private Rallato.Controls.SelectDateAll selectFeeDateAllFrom;
		private Rallato.Controls.SelectDateAll selectFeeDateAllTo;
		private System.Windows.Forms.Label label1;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor CheckMaximums;
        private System.Windows.Forms.ListBox listBoxPatientStatus;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor CheckBoxPatientStatus;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The region switch relabels only the SSN privacy box; the USA and any unlisted region
		/// keep the designer text.
		/// </summary>
		public PracticeCaseReport()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			//Initialize Variables
			switch(RallatoSysCache.Practice.BusinessRegion) 
			{
				case Common.EBusinessRuleRegion.Korea:
					CheckBoxPatientSSN.Text = "Hide Patient Vet";
					break;
				case Common.EBusinessRuleRegion.Canada:
					CheckBoxPatientSSN.Text = "Hide Patient SIN";
					break;
                case Common.EBusinessRuleRegion.USA:
                default:
                    break;
			}
			_billingTypeFrom = 0;
			_billingTypeTo = 0;
			RadioDateSet.CheckedIndex = 0;
			_verifyDate = null;
			_selectBillingTypeDlg = new SelectBillingTypeForm();
			// The guard is raised while the "All" boxes are set so their handlers do not touch the
			// list boxes during construction.
			_listBoxChanging = true;
            CheckBoxCasePriority.Checked = true;
            CheckBoxCaseStatusAll.Checked = true;
            CheckBoxPatientStatus.Checked = true;
			_listBoxChanging = false;

		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            this.CheckBoxPrintPreview = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ButtonOK = new Infragistics.Win.Misc.UltraButton();
            this.ButtonCancel = new Infragistics.Win.Misc.UltraButton();
            this.CheckBoxSaveAsDefault = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraGroupBox6 = new Infragistics.Win.Misc.UltraGroupBox();
            this.CheckBoxPatientBirthday = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.CheckBoxPatChartNumber = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.CheckBoxPatientSSN = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraGroupBox5 = new Infragistics.Win.Misc.UltraGroupBox();
            this.listBoxPatientStatus = new System.Windows.Forms.ListBox();
            this.CheckBoxPatientStatus = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.listBoxCasePriority = new System.Windows.Forms.ListBox();
            this.CheckBoxCasePriority = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraLabel8 = new Infragistics.Win.Misc.UltraLabel();
            this.listBoxCaseStatus = new System.Windows.Forms.ListBox();
            this.CheckBoxCaseStatusAll = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraLabel7 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraGroupBox4 = new Infragistics.Win.Misc.UltraGroupBox();
            this.CheckMaximums = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.CheckBoxCondensedReport = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.CheckBoxIncludeStatusHistory = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.CheckBoxIncludeProcsForTxCase = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.CheckBoxExcludeCompleted = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.CheckBoxAltDescriptions = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.CheckBoxFinanceStatus = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.CheckBoxSubtotals = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraGroupBox3 = new Infragistics.Win.Misc.UltraGroupBox();
            this.BtnSelectProvTo = new Infragistics.Win.Misc.UltraButton();
            this.EditBoxProviderTo = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.BtnSelectProvFrom = new Infragistics.Win.Misc.UltraButton();
            this.EditBoxProviderFrom = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel6 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraGroupBox2 = new Infragistics.Win.Misc.UltraGroupBox();
            this.selectFeeDateAllTo = new Rallato.Controls.SelectDateAll();
            this.selectFeeDateAllFrom = new Rallato.Controls.SelectDateAll();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.selectCodeDateAllTo = new Rallato.Controls.SelectDateAll();
            this.selectCodeDateAllFrom = new Rallato.Controls.SelectDateAll();
            this.RadioDateSet = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.ultraGroupBox7 = new Infragistics.Win.Misc.UltraGroupBox();
            this.ButtonSelectPatTo = new Infragistics.Win.Misc.UltraButton();
            this.ButtonSelectPatFrom = new Infragistics.Win.Misc.UltraButton();
            this.editPatientTo = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.editPatientFrom = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel10 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel9 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraGroupBox8 = new Infragistics.Win.Misc.UltraGroupBox();
            this.btnBillingTypeTo = new Infragistics.Win.Misc.UltraButton();
            this.editBillingTypeTo = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel12 = new Infragistics.Win.Misc.UltraLabel();
            this.btnBillingTypeFrom = new Infragistics.Win.Misc.UltraButton();
            this.editBillingTypeFrom = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel11 = new Infragistics.Win.Misc.UltraLabel();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox6)).BeginInit();
            this.ultraGroupBox6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox5)).BeginInit();
            this.ultraGroupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox4)).BeginInit();
            this.ultraGroupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox3)).BeginInit();
            this.ultraGroupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.EditBoxProviderTo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.EditBoxProviderFrom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).BeginInit();
            this.ultraGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.RadioDateSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox7)).BeginInit();
            this.ultraGroupBox7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.editPatientTo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editPatientFrom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox8)).BeginInit();
            this.ultraGroupBox8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.editBillingTypeTo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editBillingTypeFrom)).BeginInit();
            this.SuspendLayout();
            // 
            // CheckBoxPrintPreview
            // 
            this.CheckBoxPrintPreview.Location = new System.Drawing.Point(336, 560);
            this.CheckBoxPrintPreview.Name = "CheckBoxPrintPreview";
            this.CheckBoxPrintPreview.Size = new System.Drawing.Size(120, 20);
            this.CheckBoxPrintPreview.TabIndex = 8;
            this.CheckBoxPrintPreview.Text = "Pri&nt Preview";
            this.CheckBoxPrintPreview.UseMnemonics = true;
            // 
            // ButtonOK
            // 
            this.ButtonOK.Location = new System.Drawing.Point(336, 608);
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.Size = new System.Drawing.Size(75, 23);
            this.ButtonOK.TabIndex = 10;
            this.ButtonOK.Text = "OK";
            this.ButtonOK.Click += new System.EventHandler(this.ButtonOK_Click);
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonCancel.Location = new System.Drawing.Point(424, 608);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.ButtonCancel.TabIndex = 11;
            this.ButtonCancel.Text = "Cancel";
            this.ButtonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
            // 
            // CheckBoxSaveAsDefault
            // 
            this.CheckBoxSaveAsDefault.Location = new System.Drawing.Point(336, 536);
            this.CheckBoxSaveAsDefault.Name = "CheckBoxSaveAsDefault";
            this.CheckBoxSaveAsDefault.Size = new System.Drawing.Size(120, 20);
            this.CheckBoxSaveAsDefault.TabIndex = 9;
            this.CheckBoxSaveAsDefault.Text = "Save as &Default";
            this.CheckBoxSaveAsDefault.UseMnemonics = true;
            // 
            // ultraGroupBox6
            // 
            this.ultraGroupBox6.Controls.Add(this.CheckBoxPatientBirthday);
            this.ultraGroupBox6.Controls.Add(this.CheckBoxPatChartNumber);
            this.ultraGroupBox6.Controls.Add(this.CheckBoxPatientSSN);
            this.ultraGroupBox6.Location = new System.Drawing.Point(320, 424);
            this.ultraGroupBox6.Name = "ultraGroupBox6";
            this.ultraGroupBox6.Size = new System.Drawing.Size(192, 104);
            this.ultraGroupBox6.TabIndex = 7;
            this.ultraGroupBox6.Text = "Pa&tient Privacy";
            // 
            // CheckBoxPatientBirthday
            // 
            this.CheckBoxPatientBirthday.Location = new System.Drawing.Point(16, 72);
            this.CheckBoxPatientBirthday.Name = "CheckBoxPatientBirthday";
            this.CheckBoxPatientBirthday.Size = new System.Drawing.Size(160, 20);
            this.CheckBoxPatientBirthday.TabIndex = 2;
            this.CheckBoxPatientBirthday.Text = "Hide Patient Birthday";
            // 
            // CheckBoxPatChartNumber
            // 
            this.CheckBoxPatChartNumber.Location = new System.Drawing.Point(16, 48);
            this.CheckBoxPatChartNumber.Name = "CheckBoxPatChartNumber";
            this.CheckBoxPatChartNumber.Size = new System.Drawing.Size(160, 20);
            this.CheckBoxPatChartNumber.TabIndex = 1;
            this.CheckBoxPatChartNumber.Text = "Hide Patient Chart Number";
            // 
            // CheckBoxPatientSSN
            // 
            this.CheckBoxPatientSSN.Location = new System.Drawing.Point(16, 24);
            this.CheckBoxPatientSSN.Name = "CheckBoxPatientSSN";
            this.CheckBoxPatientSSN.Size = new System.Drawing.Size(120, 20);
            this.CheckBoxPatientSSN.TabIndex = 0;
            this.CheckBoxPatientSSN.Text = "Hide Patient SSN";
            // 
            // ultraGroupBox5
            // 
            this.ultraGroupBox5.Controls.Add(this.listBoxPatientStatus);
            this.ultraGroupBox5.Controls.Add(this.CheckBoxPatientStatus);
            this.ultraGroupBox5.Controls.Add(this.ultraLabel1);
            this.ultraGroupBox5.Controls.Add(this.listBoxCasePriority);
            this.ultraGroupBox5.Controls.Add(this.CheckBoxCasePriority);
            this.ultraGroupBox5.Controls.Add(this.ultraLabel8);
            this.ultraGroupBox5.Controls.Add(this.listBoxCaseStatus);
            this.ultraGroupBox5.Controls.Add(this.CheckBoxCaseStatusAll);
            this.ultraGroupBox5.Controls.Add(this.ultraLabel7);
            this.ultraGroupBox5.Location = new System.Drawing.Point(320, 7);
            this.ultraGroupBox5.Name = "ultraGroupBox5";
            this.ultraGroupBox5.Size = new System.Drawing.Size(192, 409);
            this.ultraGroupBox5.TabIndex = 6;
            this.ultraGroupBox5.Text = "Include Cases With:";
            // 
            // listBoxPatientStatus
            // 
            this.listBoxPatientStatus.Items.AddRange(new object[] {
            "Patient",
            "Non-Patient",
            "Inactive"});
            this.listBoxPatientStatus.Location = new System.Drawing.Point(16, 340);
            this.listBoxPatientStatus.Name = "listBoxPatientStatus";
            this.listBoxPatientStatus.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.listBoxPatientStatus.Size = new System.Drawing.Size(160, 43);
            this.listBoxPatientStatus.TabIndex = 8;
            this.listBoxPatientStatus.SelectedIndexChanged += new System.EventHandler(this.listBoxPatientStatus_SelectedIndexChanged);
            // 
            // CheckBoxPatientStatus
            // 
            this.CheckBoxPatientStatus.Checked = true;
            this.CheckBoxPatientStatus.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CheckBoxPatientStatus.Location = new System.Drawing.Point(16, 385);
            this.CheckBoxPatientStatus.Name = "CheckBoxPatientStatus";
            this.CheckBoxPatientStatus.Size = new System.Drawing.Size(64, 20);
            this.CheckBoxPatientStatus.TabIndex = 7;
            this.CheckBoxPatientStatus.Text = "All";
            this.CheckBoxPatientStatus.CheckedChanged += new System.EventHandler(this.CheckBoxPatientStatus_CheckedChanged);
            // 
            // ultraLabel1
            // 
            appearance3.TextVAlignAsString = "Bottom";
            this.ultraLabel1.Appearance = appearance3;
            this.ultraLabel1.Location = new System.Drawing.Point(16, 320);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(88, 16);
            this.ultraLabel1.TabIndex = 6;
            this.ultraLabel1.Text = "Patient Status:";
            // 
            // listBoxCasePriority
            // 
            this.listBoxCasePriority.Items.AddRange(new object[] {
            "Immediate",
            "Eventual (Future)",
            "Optional",
            "NONE"});
            this.listBoxCasePriority.Location = new System.Drawing.Point(16, 232);
            this.listBoxCasePriority.Name = "listBoxCasePriority";
            this.listBoxCasePriority.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.listBoxCasePriority.Size = new System.Drawing.Size(160, 56);
            this.listBoxCasePriority.TabIndex = 5;
            this.listBoxCasePriority.SelectedIndexChanged += new System.EventHandler(this.listBoxCasePriority_SelectedIndexChanged);
            // 
            // CheckBoxCasePriority
            // 
            this.CheckBoxCasePriority.Checked = true;
            this.CheckBoxCasePriority.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CheckBoxCasePriority.Location = new System.Drawing.Point(16, 290);
            this.CheckBoxCasePriority.Name = "CheckBoxCasePriority";
            this.CheckBoxCasePriority.Size = new System.Drawing.Size(64, 20);
            this.CheckBoxCasePriority.TabIndex = 4;
            this.CheckBoxCasePriority.Text = "All";
            this.CheckBoxCasePriority.CheckedChanged += new System.EventHandler(this.CheckBoxCasePriority_CheckedChanged);
            // 
            // ultraLabel8
            // 
            appearance5.TextVAlignAsString = "Bottom";
            this.ultraLabel8.Appearance = appearance5;
            this.ultraLabel8.Location = new System.Drawing.Point(16, 212);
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
            this.listBoxCaseStatus.Location = new System.Drawing.Point(16, 44);
            this.listBoxCaseStatus.Name = "listBoxCaseStatus";
            this.listBoxCaseStatus.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.listBoxCaseStatus.Size = new System.Drawing.Size(160, 134);
            this.listBoxCaseStatus.TabIndex = 2;
            this.listBoxCaseStatus.SelectedIndexChanged += new System.EventHandler(this.listBoxCaseStatus_SelectedIndexChanged);
            // 
            // CheckBoxCaseStatusAll
            // 
            this.CheckBoxCaseStatusAll.Checked = true;
            this.CheckBoxCaseStatusAll.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CheckBoxCaseStatusAll.Location = new System.Drawing.Point(16, 180);
            this.CheckBoxCaseStatusAll.Name = "CheckBoxCaseStatusAll";
            this.CheckBoxCaseStatusAll.Size = new System.Drawing.Size(56, 20);
            this.CheckBoxCaseStatusAll.TabIndex = 1;
            this.CheckBoxCaseStatusAll.Text = "All";
            this.CheckBoxCaseStatusAll.CheckedChanged += new System.EventHandler(this.CheckBoxCaseStatusAll_CheckedChanged);
            // 
            // ultraLabel7
            // 
            appearance6.TextVAlignAsString = "Bottom";
            this.ultraLabel7.Appearance = appearance6;
            this.ultraLabel7.Location = new System.Drawing.Point(16, 24);
            this.ultraLabel7.Name = "ultraLabel7";
            this.ultraLabel7.Size = new System.Drawing.Size(72, 16);
            this.ultraLabel7.TabIndex = 0;
            this.ultraLabel7.Text = "&Case Status:";
            // 
            // ultraGroupBox4
            // 
            this.ultraGroupBox4.Controls.Add(this.CheckMaximums);
            this.ultraGroupBox4.Controls.Add(this.CheckBoxCondensedReport);
            this.ultraGroupBox4.Controls.Add(this.CheckBoxIncludeStatusHistory);
            this.ultraGroupBox4.Controls.Add(this.CheckBoxIncludeProcsForTxCase);
            this.ultraGroupBox4.Controls.Add(this.CheckBoxExcludeCompleted);
            this.ultraGroupBox4.Controls.Add(this.CheckBoxAltDescriptions);
            this.ultraGroupBox4.Controls.Add(this.CheckBoxFinanceStatus);
            this.ultraGroupBox4.Controls.Add(this.CheckBoxSubtotals);
            this.ultraGroupBox4.Location = new System.Drawing.Point(7, 424);
            this.ultraGroupBox4.Name = "ultraGroupBox4";
            this.ultraGroupBox4.Size = new System.Drawing.Size(305, 208);
            this.ultraGroupBox4.TabIndex = 5;
            this.ultraGroupBox4.Text = "&Report Options";
            // 
            // CheckMaximums
            // 
            this.CheckMaximums.Location = new System.Drawing.Point(16, 160);
            this.CheckMaximums.Name = "CheckMaximums";
            this.CheckMaximums.Size = new System.Drawing.Size(256, 20);
            this.CheckMaximums.TabIndex = 5;
            this.CheckMaximums.Text = "Use Dental Plan Maximums and Deductibles";
            // 
            // CheckBoxCondensedReport
            // 
            this.CheckBoxCondensedReport.Location = new System.Drawing.Point(16, 16);
            this.CheckBoxCondensedReport.Name = "CheckBoxCondensedReport";
            this.CheckBoxCondensedReport.Size = new System.Drawing.Size(216, 20);
            this.CheckBoxCondensedReport.TabIndex = 0;
            this.CheckBoxCondensedReport.Text = "Print Condensed Report";
            // 
            // CheckBoxIncludeStatusHistory
            // 
            this.CheckBoxIncludeStatusHistory.Location = new System.Drawing.Point(16, 184);
            this.CheckBoxIncludeStatusHistory.Name = "CheckBoxIncludeStatusHistory";
            this.CheckBoxIncludeStatusHistory.Size = new System.Drawing.Size(224, 20);
            this.CheckBoxIncludeStatusHistory.TabIndex = 7;
            this.CheckBoxIncludeStatusHistory.Text = "Include Case Status History";
            // 
            // CheckBoxIncludeProcsForTxCase
            // 
            this.CheckBoxIncludeProcsForTxCase.Location = new System.Drawing.Point(16, 88);
            this.CheckBoxIncludeProcsForTxCase.Name = "CheckBoxIncludeProcsForTxCase";
            this.CheckBoxIncludeProcsForTxCase.Size = new System.Drawing.Size(232, 20);
            this.CheckBoxIncludeProcsForTxCase.TabIndex = 3;
            this.CheckBoxIncludeProcsForTxCase.Text = "Include Procedures for Treatment Case";
            this.CheckBoxIncludeProcsForTxCase.CheckedChanged += new System.EventHandler(this.CheckBoxIncludeProcsForTxCase_CheckedChanged);
            // 
            // CheckBoxExcludeCompleted
            // 
            this.CheckBoxExcludeCompleted.Location = new System.Drawing.Point(32, 136);
            this.CheckBoxExcludeCompleted.Name = "CheckBoxExcludeCompleted";
            this.CheckBoxExcludeCompleted.Size = new System.Drawing.Size(240, 20);
            this.CheckBoxExcludeCompleted.TabIndex = 6;
            this.CheckBoxExcludeCompleted.Text = "Exclude Completed Procedures from Case";
            // 
            // CheckBoxAltDescriptions
            // 
            this.CheckBoxAltDescriptions.Enabled = false;
            this.CheckBoxAltDescriptions.Location = new System.Drawing.Point(32, 112);
            this.CheckBoxAltDescriptions.Name = "CheckBoxAltDescriptions";
            this.CheckBoxAltDescriptions.Size = new System.Drawing.Size(216, 20);
            this.CheckBoxAltDescriptions.TabIndex = 4;
            this.CheckBoxAltDescriptions.Text = "Use Patient Friendly Descriptions";
            // 
            // CheckBoxFinanceStatus
            // 
            this.CheckBoxFinanceStatus.Location = new System.Drawing.Point(16, 64);
            this.CheckBoxFinanceStatus.Name = "CheckBoxFinanceStatus";
            this.CheckBoxFinanceStatus.Size = new System.Drawing.Size(216, 20);
            this.CheckBoxFinanceStatus.TabIndex = 2;
            this.CheckBoxFinanceStatus.Text = "Include Finance Status";
            // 
            // CheckBoxSubtotals
            // 
            this.CheckBoxSubtotals.Location = new System.Drawing.Point(16, 40);
            this.CheckBoxSubtotals.Name = "CheckBoxSubtotals";
            this.CheckBoxSubtotals.Size = new System.Drawing.Size(216, 20);
            this.CheckBoxSubtotals.TabIndex = 1;
            this.CheckBoxSubtotals.Text = "Print Subtotals by Visit";
            // 
            // ultraGroupBox3
            // 
            this.ultraGroupBox3.Controls.Add(this.BtnSelectProvTo);
            this.ultraGroupBox3.Controls.Add(this.EditBoxProviderTo);
            this.ultraGroupBox3.Controls.Add(this.BtnSelectProvFrom);
            this.ultraGroupBox3.Controls.Add(this.EditBoxProviderFrom);
            this.ultraGroupBox3.Controls.Add(this.ultraLabel6);
            this.ultraGroupBox3.Controls.Add(this.ultraLabel5);
            this.ultraGroupBox3.Location = new System.Drawing.Point(7, 296);
            this.ultraGroupBox3.Name = "ultraGroupBox3";
            this.ultraGroupBox3.Size = new System.Drawing.Size(305, 56);
            this.ultraGroupBox3.TabIndex = 3;
            this.ultraGroupBox3.Text = "Select Pro&vider";
            // 
            // BtnSelectProvTo
            // 
            this.BtnSelectProvTo.Location = new System.Drawing.Point(256, 24);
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
            this.EditBoxProviderTo.Size = new System.Drawing.Size(56, 21);
            this.EditBoxProviderTo.TabIndex = 4;
            this.EditBoxProviderTo.Text = "<ALL>";
            // 
            // BtnSelectProvFrom
            // 
            this.BtnSelectProvFrom.Location = new System.Drawing.Point(112, 24);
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
            this.EditBoxProviderFrom.Size = new System.Drawing.Size(56, 21);
            this.EditBoxProviderFrom.TabIndex = 1;
            this.EditBoxProviderFrom.Text = "<ALL>";
            // 
            // ultraLabel6
            // 
            appearance9.TextVAlignAsString = "Bottom";
            this.ultraLabel6.Appearance = appearance9;
            this.ultraLabel6.Location = new System.Drawing.Point(160, 24);
            this.ultraLabel6.Name = "ultraLabel6";
            this.ultraLabel6.Size = new System.Drawing.Size(24, 16);
            this.ultraLabel6.TabIndex = 3;
            this.ultraLabel6.Text = "To:";
            // 
            // ultraLabel5
            // 
            appearance10.TextVAlignAsString = "Bottom";
            this.ultraLabel5.Appearance = appearance10;
            this.ultraLabel5.Location = new System.Drawing.Point(8, 24);
            this.ultraLabel5.Name = "ultraLabel5";
            this.ultraLabel5.Size = new System.Drawing.Size(40, 16);
            this.ultraLabel5.TabIndex = 0;
            this.ultraLabel5.Text = "From:";
            // 
            // ultraGroupBox2
            // 
            this.ultraGroupBox2.Controls.Add(this.selectFeeDateAllTo);
            this.ultraGroupBox2.Controls.Add(this.selectFeeDateAllFrom);
            this.ultraGroupBox2.Location = new System.Drawing.Point(7, 208);
            this.ultraGroupBox2.Name = "ultraGroupBox2";
            this.ultraGroupBox2.Size = new System.Drawing.Size(305, 80);
            this.ultraGroupBox2.TabIndex = 2;
            this.ultraGroupBox2.Text = "Case &Fee Expiration Date Range";
            // 
            // selectFeeDateAllTo
            // 
            this.selectFeeDateAllTo.AllDates = true;
            this.selectFeeDateAllTo.Date = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
            this.selectFeeDateAllTo.Location = new System.Drawing.Point(160, 24);
            this.selectFeeDateAllTo.MinimumSize = new System.Drawing.Size(145, 48);
            this.selectFeeDateAllTo.Name = "selectFeeDateAllTo";
            this.selectFeeDateAllTo.Size = new System.Drawing.Size(145, 48);
            this.selectFeeDateAllTo.TabIndex = 1;
            this.selectFeeDateAllTo.ToFromLabel = "To:";
            this.selectFeeDateAllTo.UseMaxDate = true;
            // 
            // selectFeeDateAllFrom
            // 
            this.selectFeeDateAllFrom.AllDates = true;
            this.selectFeeDateAllFrom.Date = new System.DateTime(((long)(0)));
            this.selectFeeDateAllFrom.Location = new System.Drawing.Point(8, 24);
            this.selectFeeDateAllFrom.MinimumSize = new System.Drawing.Size(145, 48);
            this.selectFeeDateAllFrom.Name = "selectFeeDateAllFrom";
            this.selectFeeDateAllFrom.Size = new System.Drawing.Size(152, 48);
            this.selectFeeDateAllFrom.TabIndex = 0;
            this.selectFeeDateAllFrom.ToFromLabel = "From:";
            this.selectFeeDateAllFrom.UseMaxDate = false;
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.Controls.Add(this.label1);
            this.ultraGroupBox1.Controls.Add(this.groupBox1);
            this.ultraGroupBox1.Controls.Add(this.selectCodeDateAllTo);
            this.ultraGroupBox1.Controls.Add(this.selectCodeDateAllFrom);
            this.ultraGroupBox1.Controls.Add(this.RadioDateSet);
            this.ultraGroupBox1.Location = new System.Drawing.Point(7, 88);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(305, 112);
            this.ultraGroupBox1.TabIndex = 1;
            this.ultraGroupBox1.Text = "&Procedure Code Date Range";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 88);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(32, 16);
            this.label1.TabIndex = 9;
            this.label1.Text = "By:";
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(16, 72);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(272, 8);
            this.groupBox1.TabIndex = 8;
            this.groupBox1.TabStop = false;
            // 
            // selectCodeDateAllTo
            // 
            this.selectCodeDateAllTo.AllDates = true;
            this.selectCodeDateAllTo.Date = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
            this.selectCodeDateAllTo.Location = new System.Drawing.Point(160, 24);
            this.selectCodeDateAllTo.MinimumSize = new System.Drawing.Size(145, 48);
            this.selectCodeDateAllTo.Name = "selectCodeDateAllTo";
            this.selectCodeDateAllTo.Size = new System.Drawing.Size(145, 48);
            this.selectCodeDateAllTo.TabIndex = 6;
            this.selectCodeDateAllTo.ToFromLabel = "To:";
            this.selectCodeDateAllTo.UseMaxDate = true;
            // 
            // selectCodeDateAllFrom
            // 
            this.selectCodeDateAllFrom.AllDates = true;
            this.selectCodeDateAllFrom.Date = new System.DateTime(((long)(0)));
            this.selectCodeDateAllFrom.Location = new System.Drawing.Point(8, 24);
            this.selectCodeDateAllFrom.MinimumSize = new System.Drawing.Size(145, 48);
            this.selectCodeDateAllFrom.Name = "selectCodeDateAllFrom";
            this.selectCodeDateAllFrom.Size = new System.Drawing.Size(152, 48);
            this.selectCodeDateAllFrom.TabIndex = 5;
            this.selectCodeDateAllFrom.ToFromLabel = "From:";
            this.selectCodeDateAllFrom.UseMaxDate = false;
            // 
            // RadioDateSet
            // 
            this.RadioDateSet.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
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
            this.RadioDateSet.Size = new System.Drawing.Size(240, 16);
            this.RadioDateSet.TabIndex = 4;
            // 
            // ultraGroupBox7
            // 
            this.ultraGroupBox7.Controls.Add(this.ButtonSelectPatTo);
            this.ultraGroupBox7.Controls.Add(this.ButtonSelectPatFrom);
            this.ultraGroupBox7.Controls.Add(this.editPatientTo);
            this.ultraGroupBox7.Controls.Add(this.editPatientFrom);
            this.ultraGroupBox7.Controls.Add(this.ultraLabel10);
            this.ultraGroupBox7.Controls.Add(this.ultraLabel9);
            this.ultraGroupBox7.Location = new System.Drawing.Point(8, 8);
            this.ultraGroupBox7.Name = "ultraGroupBox7";
            this.ultraGroupBox7.Size = new System.Drawing.Size(304, 72);
            this.ultraGroupBox7.TabIndex = 0;
            this.ultraGroupBox7.Text = "&Select Patient";
            // 
            // ButtonSelectPatTo
            // 
            this.ButtonSelectPatTo.Location = new System.Drawing.Point(256, 40);
            this.ButtonSelectPatTo.Name = "ButtonSelectPatTo";
            this.ButtonSelectPatTo.Size = new System.Drawing.Size(32, 21);
            this.ButtonSelectPatTo.TabIndex = 5;
            this.ButtonSelectPatTo.Text = ">...";
            this.ButtonSelectPatTo.Click += new System.EventHandler(this.ButtonSelectPatTo_Click);
            // 
            // ButtonSelectPatFrom
            // 
            this.ButtonSelectPatFrom.Location = new System.Drawing.Point(256, 16);
            this.ButtonSelectPatFrom.Name = "ButtonSelectPatFrom";
            this.ButtonSelectPatFrom.Size = new System.Drawing.Size(32, 21);
            this.ButtonSelectPatFrom.TabIndex = 2;
            this.ButtonSelectPatFrom.Text = ">...";
            this.ButtonSelectPatFrom.Click += new System.EventHandler(this.ButtonSelectPatFrom_Click);
            // 
            // editPatientTo
            // 
            this.editPatientTo.Location = new System.Drawing.Point(56, 40);
            this.editPatientTo.Name = "editPatientTo";
            this.editPatientTo.Size = new System.Drawing.Size(192, 21);
            this.editPatientTo.TabIndex = 4;
            this.editPatientTo.Text = "<ALL>";
            // 
            // editPatientFrom
            // 
            this.editPatientFrom.Location = new System.Drawing.Point(56, 16);
            this.editPatientFrom.Name = "editPatientFrom";
            this.editPatientFrom.Size = new System.Drawing.Size(192, 21);
            this.editPatientFrom.TabIndex = 1;
            this.editPatientFrom.Text = "<ALL>";
            // 
            // ultraLabel10
            // 
            appearance14.TextHAlignAsString = "Left";
            appearance14.TextVAlignAsString = "Bottom";
            this.ultraLabel10.Appearance = appearance14;
            this.ultraLabel10.Location = new System.Drawing.Point(16, 40);
            this.ultraLabel10.Name = "ultraLabel10";
            this.ultraLabel10.Size = new System.Drawing.Size(40, 16);
            this.ultraLabel10.TabIndex = 3;
            this.ultraLabel10.Text = "To:";
            // 
            // ultraLabel9
            // 
            appearance17.TextHAlignAsString = "Left";
            appearance17.TextVAlignAsString = "Bottom";
            this.ultraLabel9.Appearance = appearance17;
            this.ultraLabel9.Location = new System.Drawing.Point(16, 16);
            this.ultraLabel9.Name = "ultraLabel9";
            this.ultraLabel9.Size = new System.Drawing.Size(40, 16);
            this.ultraLabel9.TabIndex = 0;
            this.ultraLabel9.Text = "From:";
            // 
            // ultraGroupBox8
            // 
            this.ultraGroupBox8.Controls.Add(this.btnBillingTypeTo);
            this.ultraGroupBox8.Controls.Add(this.editBillingTypeTo);
            this.ultraGroupBox8.Controls.Add(this.ultraLabel12);
            this.ultraGroupBox8.Controls.Add(this.btnBillingTypeFrom);
            this.ultraGroupBox8.Controls.Add(this.editBillingTypeFrom);
            this.ultraGroupBox8.Controls.Add(this.ultraLabel11);
            this.ultraGroupBox8.Location = new System.Drawing.Point(8, 360);
            this.ultraGroupBox8.Name = "ultraGroupBox8";
            this.ultraGroupBox8.Size = new System.Drawing.Size(304, 56);
            this.ultraGroupBox8.TabIndex = 4;
            this.ultraGroupBox8.Text = "Select &Billing Type";
            // 
            // btnBillingTypeTo
            // 
            this.btnBillingTypeTo.Location = new System.Drawing.Point(256, 24);
            this.btnBillingTypeTo.Name = "btnBillingTypeTo";
            this.btnBillingTypeTo.Size = new System.Drawing.Size(32, 21);
            this.btnBillingTypeTo.TabIndex = 5;
            this.btnBillingTypeTo.Text = ">...";
            this.btnBillingTypeTo.Click += new System.EventHandler(this.btnBillingTypeTo_Click);
            // 
            // editBillingTypeTo
            // 
            this.editBillingTypeTo.Location = new System.Drawing.Point(192, 24);
            this.editBillingTypeTo.Name = "editBillingTypeTo";
            this.editBillingTypeTo.ReadOnly = true;
            this.editBillingTypeTo.Size = new System.Drawing.Size(56, 21);
            this.editBillingTypeTo.TabIndex = 4;
            this.editBillingTypeTo.Text = "<ALL>";
            // 
            // ultraLabel12
            // 
            appearance19.TextVAlignAsString = "Bottom";
            this.ultraLabel12.Appearance = appearance19;
            this.ultraLabel12.Location = new System.Drawing.Point(160, 24);
            this.ultraLabel12.Name = "ultraLabel12";
            this.ultraLabel12.Size = new System.Drawing.Size(24, 16);
            this.ultraLabel12.TabIndex = 3;
            this.ultraLabel12.Text = "To:";
            // 
            // btnBillingTypeFrom
            // 
            this.btnBillingTypeFrom.Location = new System.Drawing.Point(112, 24);
            this.btnBillingTypeFrom.Name = "btnBillingTypeFrom";
            this.btnBillingTypeFrom.Size = new System.Drawing.Size(32, 21);
            this.btnBillingTypeFrom.TabIndex = 2;
            this.btnBillingTypeFrom.Text = ">...";
            this.btnBillingTypeFrom.Click += new System.EventHandler(this.btnBillingTypeFrom_Click);
            // 
            // editBillingTypeFrom
            // 
            this.editBillingTypeFrom.Location = new System.Drawing.Point(48, 24);
            this.editBillingTypeFrom.Name = "editBillingTypeFrom";
            this.editBillingTypeFrom.ReadOnly = true;
            this.editBillingTypeFrom.Size = new System.Drawing.Size(56, 21);
            this.editBillingTypeFrom.TabIndex = 1;
            this.editBillingTypeFrom.Text = "<ALL>";
            // 
            // ultraLabel11
            // 
            appearance21.TextVAlignAsString = "Bottom";
            this.ultraLabel11.Appearance = appearance21;
            this.ultraLabel11.Location = new System.Drawing.Point(8, 24);
            this.ultraLabel11.Name = "ultraLabel11";
            this.ultraLabel11.Size = new System.Drawing.Size(40, 16);
            this.ultraLabel11.TabIndex = 0;
            this.ultraLabel11.Text = "From:";
            // 
            // PracticeCaseReport
            // 
            this.AcceptButton = this.ButtonOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.ButtonCancel;
            this.ClientSize = new System.Drawing.Size(522, 640);
            this.ControlBox = false;
            this.Controls.Add(this.ultraGroupBox8);
            this.Controls.Add(this.ultraGroupBox7);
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
            this.Name = "PracticeCaseReport";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Practice Treatment Case Report";
            this.Closed += new System.EventHandler(this.PracticeCaseReport_Closed);
            this.Load += new System.EventHandler(this.PracticeCaseReport_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox6)).EndInit();
            this.ultraGroupBox6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox5)).EndInit();
            this.ultraGroupBox5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox4)).EndInit();
            this.ultraGroupBox4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox3)).EndInit();
            this.ultraGroupBox3.ResumeLayout(false);
            this.ultraGroupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.EditBoxProviderTo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.EditBoxProviderFrom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).EndInit();
            this.ultraGroupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.RadioDateSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox7)).EndInit();
            this.ultraGroupBox7.ResumeLayout(false);
            this.ultraGroupBox7.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.editPatientTo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editPatientFrom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox8)).EndInit();
            this.ultraGroupBox8.ResumeLayout(false);
            this.ultraGroupBox8.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.editBillingTypeTo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editBillingTypeFrom)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

		private void SaveDefaultDlgSettings()
		{
		}

		/// <summary>
		/// Checking "All" deselects every priority. Unchecking it selects the first item
		/// ("Immediate"), because an empty list would be read back as "All". The guard keeps
		/// listBoxCasePriority_SelectedIndexChanged from reacting to these SetSelected calls.
		/// </summary>
		private void CheckBoxCasePriority_CheckedChanged(object sender, System.EventArgs e)
		{
			if(_listBoxChanging==false)
			{
				_listBoxChanging=true;

				if(CheckBoxCasePriority.Checked)
				{
					for(int i=0;i<listBoxCasePriority.Items.Count;i++)
						listBoxCasePriority.SetSelected(i,false);
				}
				else
					listBoxCasePriority.SetSelected(0,true);
				_listBoxChanging=false;
			}
		}
		private void BtnSelectProvFrom_Click(object sender, System.EventArgs e)
		{
			EditBoxProviderFrom.Text = GetProviderIdFormUser( EditBoxProviderFrom.Text);			
		}

		private void BtnSelectProvTo_Click(object sender, System.EventArgs e)
		{
			EditBoxProviderTo.Text = GetProviderIdFormUser( EditBoxProviderTo.Text);					
		}
		/// <summary>
		/// Opens the provider/staff picker preselected with the current id. A non-blank login is
		/// looked up in the user cache and its ProviderId is returned. A cancelled or blank pick
		/// returns the current id, so the text box keeps its value.
		/// </summary>
		private string GetProviderIdFormUser(string currentProviderId)
		{
			string userLogin = Rallato.Shared.Forms.SelectProvider.SelectProviderStaffForm.Launch(Rallato.Common.Progress.EUserFilter.PrimaryAndSecondary, true, currentProviderId, false);

			if(!string.IsNullOrWhiteSpace(userLogin))
			{
				return RallatoSysCache.Users.FindById(userLogin).ProviderId;
			}
			return currentProviderId;
		}
		/// <summary>
		/// Returns the input with slashes inserted when AddMissingSlashes succeeds, and the input
		/// unchanged when it does not.
		/// </summary>
		private string Date_Leave(string strDate)
		{
			string str = strDate;
			_verifyDate = new VerifyRallatoDate(strDate, strDate);
			if (!_verifyDate.AddMissingSlashes(strDate, out str))
			{
				str = strDate;
			}
			return str;
		}

		/// <summary>
		/// Each check that fails returns early, so the dialog stays open with its current values.
		/// </summary>
		private void ButtonOK_Click(object sender, System.EventArgs e)
		{
			if(CheckBoxSaveAsDefault.Checked==true)
				SaveDefaultDlgSettings();
			if(!Rallato.Controls.VerifyDates.IsRangeValid(selectCodeDateAllFrom,selectCodeDateAllTo,true))
            {
				return;
			}
            if (!Rallato.Controls.VerifyDates.IsRangeValid(selectFeeDateAllFrom,selectFeeDateAllTo,true))
            {
                return;
            }
            // "<ALL>" in From becomes empty, which sorts first, and in To becomes "~~~~", which
            // sorts after letters and digits in an ordinal comparison. For example, From "B" with
            // To "<ALL>" passes, while From "B" with To "A" compares greater than 0, so the error
            // is shown and focus returns to From.
            if(string.Compare(EditBoxProviderFrom.Text.Replace("<ALL>",string.Empty),EditBoxProviderTo.Text.Replace("<ALL>","~~~~"),StringComparison.OrdinalIgnoreCase)>0)
			{
				MessageBox.Show(StringManager.GetString("Invalid Range"),StringManager.GetString("ErrorMessageBoxTitle"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				EditBoxProviderFrom.Focus();
				return;
			}
			// DialogResult is set before Close so that PracticeCaseReport_Closed sees OK and can
			// save the defaults.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void ButtonCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		/// <summary>
		/// A cancelled pick leaves the text box unchanged. The shared _selectedPatient still
		/// carries whatever the picker left in it.
		/// </summary>
		private void ButtonSelectPatFrom_Click(object sender, System.EventArgs e)
		{
			bool selected=false;
            SelectPatientForm.Launch(this,ref this._selectedPatient,ref selected,Password.GetLoggedUserId(),Common.EPelneroModule.TxPlanManager);
			if(selected==true)
			{
				editPatientFrom.Text = _selectedPatient.Name_LFM;
			}
		}

		private void ButtonSelectPatTo_Click(object sender, System.EventArgs e)
		{
			bool selected=false;
            SelectPatientForm.Launch(this,ref this._selectedPatient,ref selected,Password.GetLoggedUserId(),Common.EPelneroModule.TxPlanManager);
			if(selected==true)
			{
				editPatientTo.Text = _selectedPatient.Name_LFM;
			}
		}

		/// <summary>
		/// The picker is preselected with the last "From" choice. On OK, a positive type is shown
		/// as its number; otherwise the picker's SelectedBillingTypeString is shown, and
		/// BillingTypeFrom returns 0 for it only if it matches "AllString".
		/// </summary>
		private void btnBillingTypeFrom_Click(object sender, System.EventArgs e)
		{
			_selectBillingTypeDlg.BillingTypeSelected= _billingTypeFrom;
			_selectBillingTypeDlg.ShowDialog();
			
			if(_selectBillingTypeDlg.DialogResult == DialogResult.OK)
			{
				_billingTypeFrom = _selectBillingTypeDlg.BillingTypeSelected;
				if(_billingTypeFrom > 0)
					editBillingTypeFrom.Text =  string.Format("{0}", _billingTypeFrom);
			else
					editBillingTypeFrom.Text = _selectBillingTypeDlg.SelectedBillingTypeString;
			}
		}
		/// <summary>
		/// Goes through BillingTypeFrom, so the same parse exceptions apply before the picker is
		/// asked for the definition.
		/// </summary>
		public string BillingTypeDefinitionFrom
		{
			get{return  _selectBillingTypeDlg.GetBillingTypeDefinition(this.BillingTypeFrom);}
		}
		/// <summary>
		/// Gets the billing type definition.
		/// </summary>
		/// <param name="billingType">Type of the billing.</param>
		public string GetBillingTypeDefinition(short billingType)
		{
		    return _selectBillingTypeDlg.GetBillingTypeDefinition(billingType);
		}

		/// <summary>
		/// Mirrors btnBillingTypeFrom_Click, but keeps its own _billingTypeTo so the two ends of
		/// the range do not overwrite each other.
		/// </summary>
		private void btnBillingTypeTo_Click(object sender, System.EventArgs e)
		{
			_selectBillingTypeDlg.BillingTypeSelected= _billingTypeTo;
			_selectBillingTypeDlg.ShowDialog();
			
			if(_selectBillingTypeDlg.DialogResult == DialogResult.OK)
			{
				_billingTypeTo = _selectBillingTypeDlg.BillingTypeSelected;
				if(_billingTypeTo > 0)
					editBillingTypeTo.Text =  string.Format("{0}", _billingTypeTo);
				else
					editBillingTypeTo.Text = _selectBillingTypeDlg.SelectedBillingTypeString;
			}
		}
		public string BillingTypeDefinitionTo
		{
			get{return _selectBillingTypeDlg.GetBillingTypeDefinition(this.BillingTypeTo);}
		}
		/// <summary>
		/// Joins the labels of the checked options in a fixed order, separated by ", ". The Length
		/// check keeps a separator from leading the string. For example, with Condensed and Finance
		/// Status checked the result is "Print Condensed Report, Include Finance Status"; with none
		/// checked it is empty. The dental plan, privacy and preview flags are not included.
		/// </summary>
		public string GetReportOptionsText()
		{
			string optionText=string.Empty;
			if(CondensedReport)
			{
				if(optionText.Length>1)
					optionText += ", ";
				optionText += CheckBoxCondensedReport.Text;
			}
			if(SubtotalsByVisit)
			{
				if(optionText.Length>1)
					optionText += ", ";
				optionText += CheckBoxSubtotals.Text;
			}
			if(FinanceStatus)
			{
				if(optionText.Length>1)
					optionText += ", ";
				optionText += CheckBoxFinanceStatus.Text;
			}
			if(IncludeProcsForTxCase)
			{
				if(optionText.Length>1)
					optionText += ", ";
				optionText += CheckBoxIncludeProcsForTxCase.Text;
			}
			if(AltDescriptions)
			{
				if(optionText.Length>1)
					optionText += ", ";
				optionText += CheckBoxAltDescriptions.Text;
			}

			if(ExcludeCompleted)
			{
				if(optionText.Length>1)
					optionText += ", ";
				optionText += CheckBoxExcludeCompleted.Text;
			}

			if(IncludeStatusHistory)
			{
				if(optionText.Length>1)
					optionText += ", ";
				optionText += CheckBoxIncludeStatusHistory.Text;
			}
			return optionText;
		}

        /// <summary>
        /// The control list mirrors ApplySavedSettings control for control, so a control added here
        /// should be added there as well. Each "All" box is listed just before its list box.
        /// </summary>
        Rallato.SettingsEngine.SettingsArray ISettingEngineAware.GetSaveSettings()
		{
			SettingsArray settings=new SettingsArray();
			settings.AddControlState(RadioDateSet);
			settings.AddControlState(EditBoxProviderFrom);			
			settings.AddControlState(EditBoxProviderTo);
			settings.AddControlState(editBillingTypeFrom);
			settings.AddControlState(editBillingTypeTo);
			settings.AddControlState(CheckBoxCondensedReport);
			settings.AddControlState(CheckBoxSubtotals);
			settings.AddControlState(CheckBoxFinanceStatus);
			settings.AddControlState(CheckBoxIncludeProcsForTxCase);
			settings.AddControlState(CheckBoxAltDescriptions);
			settings.AddControlState(CheckBoxExcludeCompleted);
			settings.AddControlState(CheckBoxIncludeStatusHistory);
			settings.AddControlState(CheckMaximums);
			settings.AddControlState(CheckBoxCaseStatusAll);
			settings.AddControlState(listBoxCaseStatus);
			settings.AddControlState(CheckBoxCasePriority);
			settings.AddControlState(listBoxCasePriority);
			settings.AddControlState(CheckBoxPatientStatus);
			settings.AddControlState(listBoxPatientStatus);
			settings.AddControlState(CheckBoxPatientSSN);
			settings.AddControlState(CheckBoxPatChartNumber);
			settings.AddControlState(CheckBoxPatientBirthday);
			settings.AddControlState(CheckBoxPrintPreview);
			return settings;
		}
        /// <summary>
        /// Each "All" box is applied immediately before its list box, matching the order used by
        /// GetSaveSettings.
        /// </summary>
        void ISettingEngineAware.ApplySavedSettings(Rallato.SettingsEngine.SettingInfo info, Rallato.SettingsEngine.SettingsArray settings)
		{
			settings.ApplyControlState(RadioDateSet);
			settings.ApplyControlState(EditBoxProviderFrom);			
			settings.ApplyControlState(EditBoxProviderTo);
			settings.ApplyControlState(editBillingTypeFrom);
			settings.ApplyControlState(editBillingTypeTo);
			settings.ApplyControlState(CheckBoxCondensedReport);
			settings.ApplyControlState(CheckBoxSubtotals);
			settings.ApplyControlState(CheckBoxFinanceStatus);
			settings.ApplyControlState(CheckBoxIncludeProcsForTxCase);
			settings.ApplyControlState(CheckBoxAltDescriptions);
			settings.ApplyControlState(CheckBoxExcludeCompleted);
			settings.ApplyControlState(CheckBoxIncludeStatusHistory);
			settings.ApplyControlState(CheckMaximums);
			settings.ApplyControlState(CheckBoxCaseStatusAll);
			settings.ApplyControlState(listBoxCaseStatus);
			settings.ApplyControlState(CheckBoxCasePriority);
			settings.ApplyControlState(listBoxCasePriority);
			settings.ApplyControlState(CheckBoxPatientStatus);
			settings.ApplyControlState(listBoxPatientStatus);
			settings.ApplyControlState(CheckBoxPatientSSN);
			settings.ApplyControlState(CheckBoxPatChartNumber);
			settings.ApplyControlState(CheckBoxPatientBirthday);
			settings.ApplyControlState(CheckBoxPrintPreview);
		}

		/// <summary>
		/// Settings are written only when "Save as Default" is checked and the dialog closed with
		/// OK; Cancel discards changes to the defaults.
		/// </summary>
		private void PracticeCaseReport_Closed(object sender, System.EventArgs e)
		{
			if(CheckBoxSaveAsDefault.Checked)
			{
				if (DialogResult == System.Windows.Forms.DialogResult.OK)
				{
					SettingsEngine.SettingsEngine.GenerateSettingFile(this,"PracticeCaseReport",ESettingFileType.Startup, "");
				}
			} 
		}

		/// <summary>
		/// Runs after the constructor's defaults, so any saved startup settings override them.
		/// </summary>
		private void PracticeCaseReport_Load(object sender, System.EventArgs e)
		{
			SettingsEngine.SettingsEngine.ApplySettingFile(this, "PracticeCaseReport", ESettingFileType.Startup, "");	
		}

		/// <summary>
		/// The two sub-options depend on procedures being included. Unchecking the parent clears
		/// both and disables them, and checking it re-enables both without restoring their previous
		/// values.
		/// </summary>
		private void CheckBoxIncludeProcsForTxCase_CheckedChanged(object sender, System.EventArgs e)
		{
			if(CheckBoxIncludeProcsForTxCase.CheckState == CheckState.Checked)
			{
				CheckBoxAltDescriptions.Enabled = true;
				CheckBoxExcludeCompleted.Enabled = true;
			}
			else
			{
				CheckBoxAltDescriptions.CheckedValue = false;
				CheckBoxAltDescriptions.Enabled = false;
				CheckBoxExcludeCompleted.CheckedValue = false;
				CheckBoxExcludeCompleted.Enabled = false;
			}
		}

		/// <summary>
		/// No selection means "All", so the box is checked; any selection unchecks it. The guard
		/// stops CheckBoxCaseStatusAll_CheckedChanged from then clearing or seeding the list.
		/// </summary>
		private void listBoxCaseStatus_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(_listBoxChanging==false)
			{
				_listBoxChanging=true;
				if(listBoxCaseStatus.SelectedIndices.Count<1)//none selected so ALL
				{
					CheckBoxCaseStatusAll.Checked = true;
				}
				else
					CheckBoxCaseStatusAll.Checked = false;
				_listBoxChanging=false;
			}
		}

		/// <summary>
		/// Unchecking "All" selects "Created" at index 0, so the list never sits empty while "All"
		/// is unchecked.
		/// </summary>
		private void CheckBoxCaseStatusAll_CheckedChanged(object sender, System.EventArgs e)
		{
			if(_listBoxChanging==false)
			{
				_listBoxChanging=true;

				if(CheckBoxCaseStatusAll.Checked)
				{
					for(int i=0;i<listBoxCaseStatus.Items.Count;i++)
						listBoxCaseStatus.SetSelected(i,false);
				}
				else
					listBoxCaseStatus.SetSelected(0,true);
				_listBoxChanging=false;
			}
		}

		/// <summary>
		/// Keeps the priority "All" box in step with the list, in the same way as the case status
		/// handler.
		/// </summary>
		private void listBoxCasePriority_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(_listBoxChanging==false)
			{
				_listBoxChanging=true;
				if(listBoxCasePriority.SelectedIndices.Count<1)
				{
					CheckBoxCasePriority.Checked = true;
				}
				else
					CheckBoxCasePriority.Checked = false;
				_listBoxChanging=false;
			}
		}

		/// <summary>
		/// An empty patient status selection checks "All"; any selection unchecks it.
		/// </summary>
		private void listBoxPatientStatus_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(_listBoxChanging==false)
			{
				_listBoxChanging=true;
				if(listBoxPatientStatus.SelectedIndices.Count<1)
				{
					CheckBoxPatientStatus.Checked = true;
				}
				else
					CheckBoxPatientStatus.Checked = false;
				_listBoxChanging=false;
			}
		}

		/// <summary>
		/// Unchecking "All" selects "Patient" at index 0; checking it deselects all three items.
		/// </summary>
		private void CheckBoxPatientStatus_CheckedChanged(object sender, System.EventArgs e)
		{
			if(_listBoxChanging==false)
			{
				_listBoxChanging=true;

				if(CheckBoxPatientStatus.Checked)
				{
					for(int i=0;i<listBoxPatientStatus.Items.Count;i++)
						listBoxPatientStatus.SetSelected(i,false);
				}
				else
					listBoxPatientStatus.SetSelected(0,true);
				_listBoxChanging=false;
			}
		}

	} // end class
}// end namespace
