/*
 * Collects filter ranges and content options for a patient visit report, writes them into a report
 * record, and either leaves that record for batch processing or asks a native print routine to
 * preview or print it at once. The constructor loads the appointment's patient and date, the
 * operatory list and the recall types, fills the CC combos and applies stored settings; the Load
 * handler then restores saved defaults and sets which controls are enabled. Preview, Print and
 * Batch each run RunErrorChecking, then SaveDefaults, then PopulateReportRecord, and preview and
 * print also call CallDxPrint. Radio and checkbox events all lead into EnableControls, which
 * decides which controls are enabled and resets or restores the primary provider range. Defaults
 * are stored as one comma-separated string of 32 fields, which LoadDefaults and SaveDefaults read
 * and write in the same order.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Rallato.PORep.Misc;
using Rallato.PORep.Production;
using Rallato.POAssist;
using Rallato.Persist;
using Rallato.Shared.Legacy;
using Rallato.Common;
using Rallato.Shared.Forms.SelectOperatory;
using Rallato.Shared.Nondb;

namespace Rallato.Controls.PatientVisit
{
    /// <summary>
    /// A caller may set the public fields after construction and before the form is shown; the Load
    /// handler and PopulateReportRecord read them.
    /// </summary>
    public class PatientVisitForm : Form
    {
        /// <summary>
        /// Status code for the low byte of the report status when preview or print asks for an
        /// immediate run; PopulateReportRecord adds the station ID times 256 on top of it.
        /// </summary>
        private const int REPORTSTATUS_SCHEDULED = 7;
        /// <summary>
        /// Appointment the dialog was opened for; the constructor resets it to 0 when no record
        /// with a nonzero ID loads, and 0 disables the appointment-patient choice.
        /// </summary>
        private int m_appointmentID;
        /// <summary>
        /// Patient taken from the loaded appointment; it reaches the report only while the
        /// appointment-patient radio is checked.
        /// </summary>
        private int m_patientID_FromApptBook;
        /// <summary>
        /// Patient chosen in the select-patient dialog; it is sent only when a name is set and the
        /// appointment-patient radio is not checked.
        /// </summary>
        private int m_selectedPatientID;
        /// <summary>
        /// Date of the loaded appointment, or today when none loads or its date reads as
        /// DateTime.MinValue; in appointment-patient mode it is both ends of the date range.
        /// </summary>
        private DateTime m_apptDate;
        /// <summary>
        /// Primary provider range to restore when the user switches back to all patients; it is set
        /// from saved defaults and from the primary-provider select buttons, but not from typing in
        /// the boxes.
        /// </summary>
        private string m_oldProvFrom;
        private string m_oldProvTo;
        private string m_previousTextBoxPatient;
        private ApptRecord m_appointmentRecord;
        /// <summary>
        /// Recall types loaded for patient ID 0 and sorted in FillCCDropdowns; entry i matches
        /// combo item i + 1 because item 0 of each combo is &lt;NONE&gt;.
        /// </summary>
        private EntityCollection<RecallTypeRec> m_defaultRecallTypes;
        /// <summary>
        /// Full operatory list, loaded once and passed to the operatory checks in RunErrorChecking.
        /// </summary>
        private EntityCollection<RscOpRecord> m_operatoryRecords;
        /// <summary>
        /// Created anew on each PopulateReportRecord call, so no value from an earlier run carries
        /// into the next record.
        /// </summary>
        private ReportBuilder _reportBuilder;
        /// <summary>
        /// When a caller sets this true before the form loads, the Load handler runs the batch path
        /// and closes the form without waiting for the user.
        /// </summary>
        public bool _closeAfterLoad = false;
        /// <summary>
        /// When false, PopulateReportRecord replaces both ends of a user-entered date range with
        /// _tomorrowsDate.
        /// </summary>
        public bool _printTodaysVisitsOnly = true;
        /// <summary>
        /// Read only while _printTodaysVisitsOnly is true; it then moves just the end of the range
        /// to _tomorrowsDate, so a range of today to today becomes today to tomorrow.
        /// </summary>
        public bool _printTomorrowsVisits = false;
        /// <summary>
        /// Set to tomorrow by the constructor; it is public, so a caller can change it before the
        /// report record is built.
        /// </summary>
        public DateTime _tomorrowsDate;
        internal const string DXPRNT32 = "Dxprnt32.dll";
        /// <summary>
        /// Native entry called with 0 by the preview handler and 1 by the print handler; any result
        /// other than 0 or 2 makes them start the external print program instead. Declared with
        /// ANSI strings and stdcall.
        /// </summary>
        [DllImport(DXPRNT32, CharSet = CharSet.Ansi, SetLastError = false, ExactSpelling = false, CallingConvention = CallingConvention.StdCall)]
            private static extern Int32 CallDxPrint(Int32 PrintFlag);
        private System.ComponentModel.IContainer components = null;
        private GroupBox groupBoxSelectPatient;
        private RadioButton radioUseApptPatient;
        private RadioButton radioUseSelectedPatient;
        private Button btnSelectPatient;
        private TextBox textBoxPatient;
        private GroupBox groupBoxPrimaryProv;
        private Label labelPrimProvFrom;
        private Button btnSelectPrimProvTo;
        private TextBox textBoxPrimProvTo;
        private Label labelPrimProvTo;
        private Button btnSelectPrimProvFrom;
        private TextBox textBoxPrimProvFrom;
        private GroupBox groupBox1;
        private TextBox textBoxApptProviderTo;
        private Button btnSelectApptProvFrom;
        private TextBox textBoxApptProviderFrom;
        private Label label3;
        private Label label4;
        private Button btnSelectApptProvTo;
        private GroupBox groupBox2;
        private Button btnSelectOperatoryTo;
        private TextBox textBoxOperatoryTo;
        private Button btnSelectOperatoryFrom;
        private TextBox textBoxOperatoryFrom;
        private Label label5;
        private Label label6;
        private GroupBox groupBoxApptDate;
        private GroupBox groupBox4;
        private Label labelApptDateTo;
        private Label labelApptDateFrom;
        private CheckBox cbFamilyAlerts;
        private CheckBox cbPatientAlerts;
        private CheckBox cbPatientsContinuingCare;
        private CheckBox cbDetailedPatInfo;
        private CheckBox cbReferralInformation;
        private CheckBox cbPatientFirstLineOnly;
        private CheckBox cbPatientNotes;
        private CheckBox cbAccountInformation;
        private CheckBox cbGuarFirstLineOnly;
        private CheckBox cbGuarAccountNote;
        private CheckBox cbPrimaryDental;
        private CheckBox cbInsuranceInfo;
        private RadioButton radioAllForPatient;
        private RadioButton radioSchedForThisAppt;
        private CheckBox cbTreatmentPlanProcedures;
        private Panel panel1;
        private RadioButton radioPrimDentalBrief;
        private RadioButton radioPrimDentalDetailed;
        private Panel panel2;
        private CheckBox cbSecondaryDental;
        private CheckBox cbSecondaryMedical;
        private Panel panel3;
        private RadioButton radioPrimMedicalBrief;
        private RadioButton radioPrimMedicalDetailed;
        private CheckBox cbPrimaryMedical;
        private RadioButton radioSecDentalBrief;
        private RadioButton radioSecDentalDetailed;
        private CheckBox cbFamilyInformation;
        private Panel panel4;
        private RadioButton radioSecMedicalBrief;
        private RadioButton radioSecMedicalDetailed;
        private Label labelSelectFirstCC;
        private ComboBox comboBoxSelectSecondCC;
        private Label labelSelectSecondCC;
        private ComboBox comboBoxSelectFirstCC;
        private CheckBox cbFutureAppointments;
        private ComboBox comboBoxSelectThirdCC;
        private Label labelSelectThirdCC;
        private CheckBox cbSaveAsDefault;
        private Button btnPreview;
        private Button btnBatch;
        private Button btnPrint;
        private Button btnCancel;
        private DateTimePicker datePickerApptDateTo;
        private DateTimePicker datePickerApptDateFrom;
        private CheckBox checkBoxDoNotClose;
        private RadioButton radioAllPatients;

        /// <summary>
        /// Pass 0 for no appointment. Order matters here: controls must exist before the region
        /// code touches them, and the recall types must load before FillCCDropdowns mirrors them
        /// into the combos.
        /// </summary>
        public PatientVisitForm(int AppointmentID)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Region-Specific Code
            if (RallatoSysCache.Practice.BusinessRegion == EBusinessRuleRegion.UnitedKingdom)
            {
                // In the United Kingdom business region the medical insurance options are hidden
                // and the dental checkboxes are relabelled as plain insurance; the hidden controls
                // keep their designer or saved checked state and still go into the report record.
                radioSecMedicalBrief.Visible = false;
                radioSecMedicalDetailed.Visible = false;
                radioPrimMedicalBrief.Visible = false;
                radioPrimMedicalDetailed.Visible = false;
                cbSecondaryMedical.Visible = false;
                cbPrimaryMedical.Visible = false;
                cbSecondaryDental.Text = "Secondary Insurance";
                cbPrimaryDental.Text = "Primary Insurance";
            }

            m_appointmentID = AppointmentID;
            m_appointmentRecord = null;
            m_patientID_FromApptBook = 0;
            m_selectedPatientID = 0;
            m_apptDate = System.DateTime.Today;
            m_oldProvFrom = "<ALL>";
            m_oldProvTo = "<ALL>";
            m_previousTextBoxPatient = "<ALL>";

            // Needs m_appointmentID set just above; it fills m_appointmentRecord, the
            // appointment's patient and m_apptDate.
            GetPatientInfo();

            // A missing record, or one whose ID reads back as 0, counts as no appointment; the
            // patient-radio setup below depends on this.
            if (m_appointmentRecord == null || m_appointmentRecord.AppointmentId == 0)
                m_appointmentID = 0;

            _tomorrowsDate = System.DateTime.Today.AddDays(1);
            // RunErrorChecking validates both operatory boxes against this list.
            m_operatoryRecords = EntityCollection<RscOpRecord>.LoadAll();
            m_defaultRecallTypes = RecallTypeRec.LoadByPatientId(0);
            // Must follow the recall-type load because it sorts that collection and copies its
            // names into the combos. It must also run before LoadDefaults, which selects combo
            // items by index.
            FillCCDropdowns();

            _reportBuilder = null;

            // A ShowSelectPatient setting of 1 hides the appointment-patient choice and starts in
            // all-patients mode. The setting is written back to 0 at once, so it affects only this
            // one opening.
            if (1 == RegFuncs.GetAppSettingsInt("REPORT", "ShowSelectPatient", 0))
            {
                radioUseApptPatient.Enabled = false;
                radioUseApptPatient.Visible = false;
                // Checking this radio fires RadioUseApptPatient_CheckedChanged, so
                // EnableControls(true) runs here, before the defaults load.
                radioAllPatients.Checked = true;
                RegFuncs.WriteAppSettings("REPORT", "ShowSelectPatient", 0, false);
            }
            else if (m_appointmentID == 0)
            {
                // With no appointment, the appointment-patient radio is disabled but stays
                // visible, and the form opens in all-patients mode.
                radioUseApptPatient.Enabled = false;
                radioAllPatients.Checked = true;
            }

            // Restores the keep-open choice that the last preview, print or batch run saved.
            if (1 == RegFuncs.GetAppSettingsInt("REPORT", "PVFDoNotClose", 0))
            {
                this.checkBoxDoNotClose.Checked = true;
            }
            else
            {
                this.checkBoxDoNotClose.Checked = false;
            }
        }

        /// <summary>
        /// Static entry that shows the dialog modally. Visual styles are enabled first so they
        /// apply to the controls the constructor creates.
        /// </summary>
        public static void Launch(int AppointmentID)
        {
            Application.EnableVisualStyles();
            PatientVisitForm dlg = new PatientVisitForm(AppointmentID);
            dlg.ShowDialog();
        }

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only when disposing is true; the base call runs in
            // both cases.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBoxSelectPatient = new System.Windows.Forms.GroupBox();
            this.radioAllPatients = new System.Windows.Forms.RadioButton();
            this.btnSelectPatient = new System.Windows.Forms.Button();
            this.textBoxPatient = new System.Windows.Forms.TextBox();
            this.radioUseSelectedPatient = new System.Windows.Forms.RadioButton();
            this.radioUseApptPatient = new System.Windows.Forms.RadioButton();
            this.groupBoxPrimaryProv = new System.Windows.Forms.GroupBox();
            this.btnSelectPrimProvTo = new System.Windows.Forms.Button();
            this.textBoxPrimProvTo = new System.Windows.Forms.TextBox();
            this.labelPrimProvTo = new System.Windows.Forms.Label();
            this.btnSelectPrimProvFrom = new System.Windows.Forms.Button();
            this.textBoxPrimProvFrom = new System.Windows.Forms.TextBox();
            this.labelPrimProvFrom = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnSelectApptProvTo = new System.Windows.Forms.Button();
            this.textBoxApptProviderTo = new System.Windows.Forms.TextBox();
            this.btnSelectApptProvFrom = new System.Windows.Forms.Button();
            this.textBoxApptProviderFrom = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnSelectOperatoryTo = new System.Windows.Forms.Button();
            this.textBoxOperatoryTo = new System.Windows.Forms.TextBox();
            this.btnSelectOperatoryFrom = new System.Windows.Forms.Button();
            this.textBoxOperatoryFrom = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.groupBoxApptDate = new System.Windows.Forms.GroupBox();
            this.datePickerApptDateTo = new System.Windows.Forms.DateTimePicker();
            this.datePickerApptDateFrom = new System.Windows.Forms.DateTimePicker();
            this.labelApptDateTo = new System.Windows.Forms.Label();
            this.labelApptDateFrom = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.cbFutureAppointments = new System.Windows.Forms.CheckBox();
            this.comboBoxSelectThirdCC = new System.Windows.Forms.ComboBox();
            this.labelSelectThirdCC = new System.Windows.Forms.Label();
            this.comboBoxSelectSecondCC = new System.Windows.Forms.ComboBox();
            this.labelSelectSecondCC = new System.Windows.Forms.Label();
            this.comboBoxSelectFirstCC = new System.Windows.Forms.ComboBox();
            this.labelSelectFirstCC = new System.Windows.Forms.Label();
            this.cbFamilyInformation = new System.Windows.Forms.CheckBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.radioSecMedicalBrief = new System.Windows.Forms.RadioButton();
            this.radioSecMedicalDetailed = new System.Windows.Forms.RadioButton();
            this.cbSecondaryMedical = new System.Windows.Forms.CheckBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.radioPrimMedicalBrief = new System.Windows.Forms.RadioButton();
            this.radioPrimMedicalDetailed = new System.Windows.Forms.RadioButton();
            this.cbPrimaryMedical = new System.Windows.Forms.CheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.radioSecDentalBrief = new System.Windows.Forms.RadioButton();
            this.radioSecDentalDetailed = new System.Windows.Forms.RadioButton();
            this.cbSecondaryDental = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.radioPrimDentalBrief = new System.Windows.Forms.RadioButton();
            this.radioPrimDentalDetailed = new System.Windows.Forms.RadioButton();
            this.cbPrimaryDental = new System.Windows.Forms.CheckBox();
            this.cbInsuranceInfo = new System.Windows.Forms.CheckBox();
            this.radioAllForPatient = new System.Windows.Forms.RadioButton();
            this.radioSchedForThisAppt = new System.Windows.Forms.RadioButton();
            this.cbTreatmentPlanProcedures = new System.Windows.Forms.CheckBox();
            this.cbGuarFirstLineOnly = new System.Windows.Forms.CheckBox();
            this.cbGuarAccountNote = new System.Windows.Forms.CheckBox();
            this.cbAccountInformation = new System.Windows.Forms.CheckBox();
            this.cbReferralInformation = new System.Windows.Forms.CheckBox();
            this.cbPatientFirstLineOnly = new System.Windows.Forms.CheckBox();
            this.cbPatientNotes = new System.Windows.Forms.CheckBox();
            this.cbFamilyAlerts = new System.Windows.Forms.CheckBox();
            this.cbPatientAlerts = new System.Windows.Forms.CheckBox();
            this.cbPatientsContinuingCare = new System.Windows.Forms.CheckBox();
            this.cbDetailedPatInfo = new System.Windows.Forms.CheckBox();
            this.cbSaveAsDefault = new System.Windows.Forms.CheckBox();
            this.btnPreview = new System.Windows.Forms.Button();
            this.btnBatch = new System.Windows.Forms.Button();
            this.btnPrint = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.checkBoxDoNotClose = new System.Windows.Forms.CheckBox();
            this.groupBoxSelectPatient.SuspendLayout();
            this.groupBoxPrimaryProv.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBoxApptDate.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            //
            // groupBoxSelectPatient
            //
            this.groupBoxSelectPatient.Controls.Add(this.radioAllPatients);
            this.groupBoxSelectPatient.Controls.Add(this.btnSelectPatient);
            this.groupBoxSelectPatient.Controls.Add(this.textBoxPatient);
            this.groupBoxSelectPatient.Controls.Add(this.radioUseSelectedPatient);
            this.groupBoxSelectPatient.Controls.Add(this.radioUseApptPatient);
            this.groupBoxSelectPatient.Location = new System.Drawing.Point(13, 13);
            this.groupBoxSelectPatient.Name = "groupBoxSelectPatient";
            this.groupBoxSelectPatient.Size = new System.Drawing.Size(232, 90);
            this.groupBoxSelectPatient.TabIndex = 0;
            this.groupBoxSelectPatient.TabStop = false;
            this.groupBoxSelectPatient.Text = "Select Pa&tient";
            //
            // radioAllPatients
            //
            this.radioAllPatients.AutoSize = true;
            this.radioAllPatients.Location = new System.Drawing.Point(8, 40);
            this.radioAllPatients.Name = "radioAllPatients";
            this.radioAllPatients.Size = new System.Drawing.Size(77, 17);
            this.radioAllPatients.TabIndex = 4;
            this.radioAllPatients.TabStop = true;
            this.radioAllPatients.Text = "All Patients";
            this.radioAllPatients.UseVisualStyleBackColor = true;
            this.radioAllPatients.CheckedChanged += new System.EventHandler(this.RadioUseApptPatient_CheckedChanged);
            //
            // btnSelectPatient
            //
            this.btnSelectPatient.Location = new System.Drawing.Point(189, 59);
            this.btnSelectPatient.Name = "btnSelectPatient";
            this.btnSelectPatient.Size = new System.Drawing.Size(33, 23);
            this.btnSelectPatient.TabIndex = 3;
            this.btnSelectPatient.Text = ">...";
            this.btnSelectPatient.UseVisualStyleBackColor = true;
            this.btnSelectPatient.Click += new System.EventHandler(this.btnSelectPatient_Click);
            //
            // textBoxPatient
            //
            this.textBoxPatient.Location = new System.Drawing.Point(25, 61);
            this.textBoxPatient.MaxLength = 40;
            this.textBoxPatient.Name = "textBoxPatient";
            this.textBoxPatient.ReadOnly = true;
            this.textBoxPatient.Size = new System.Drawing.Size(160, 20);
            this.textBoxPatient.TabIndex = 2;
            //
            // radioUseSelectedPatient
            //
            this.radioUseSelectedPatient.AutoSize = true;
            this.radioUseSelectedPatient.Location = new System.Drawing.Point(8, 63);
            this.radioUseSelectedPatient.Name = "radioUseSelectedPatient";
            this.radioUseSelectedPatient.Size = new System.Drawing.Size(14, 13);
            this.radioUseSelectedPatient.TabIndex = 1;
            this.radioUseSelectedPatient.TabStop = true;
            this.radioUseSelectedPatient.UseVisualStyleBackColor = true;
            this.radioUseSelectedPatient.CheckedChanged += new System.EventHandler(this.RadioUseApptPatient_CheckedChanged);
            //
            // radioUseApptPatient
            //
            this.radioUseApptPatient.AutoSize = true;
            this.radioUseApptPatient.Location = new System.Drawing.Point(8, 19);
            this.radioUseApptPatient.Name = "radioUseApptPatient";
            this.radioUseApptPatient.Size = new System.Drawing.Size(180, 17);
            this.radioUseApptPatient.TabIndex = 0;
            this.radioUseApptPatient.TabStop = true;
            this.radioUseApptPatient.Text = "Patient for Selected Appointment";
            this.radioUseApptPatient.UseVisualStyleBackColor = true;
            this.radioUseApptPatient.CheckedChanged += new System.EventHandler(this.RadioUseApptPatient_CheckedChanged);
            //
            // groupBoxPrimaryProv
            //
            this.groupBoxPrimaryProv.Controls.Add(this.btnSelectPrimProvTo);
            this.groupBoxPrimaryProv.Controls.Add(this.textBoxPrimProvTo);
            this.groupBoxPrimaryProv.Controls.Add(this.labelPrimProvTo);
            this.groupBoxPrimaryProv.Controls.Add(this.btnSelectPrimProvFrom);
            this.groupBoxPrimaryProv.Controls.Add(this.textBoxPrimProvFrom);
            this.groupBoxPrimaryProv.Controls.Add(this.labelPrimProvFrom);
            this.groupBoxPrimaryProv.Location = new System.Drawing.Point(13, 110);
            this.groupBoxPrimaryProv.Name = "groupBoxPrimaryProv";
            this.groupBoxPrimaryProv.Size = new System.Drawing.Size(232, 56);
            this.groupBoxPrimaryProv.TabIndex = 1;
            this.groupBoxPrimaryProv.TabStop = false;
            this.groupBoxPrimaryProv.Text = "Select Primary P&rovider";
            //
            // btnSelectPrimProvTo
            //
            this.btnSelectPrimProvTo.Location = new System.Drawing.Point(195, 23);
            this.btnSelectPrimProvTo.Name = "btnSelectPrimProvTo";
            this.btnSelectPrimProvTo.Size = new System.Drawing.Size(33, 23);
            this.btnSelectPrimProvTo.TabIndex = 5;
            this.btnSelectPrimProvTo.Text = ">...";
            this.btnSelectPrimProvTo.UseVisualStyleBackColor = true;
            this.btnSelectPrimProvTo.Click += new System.EventHandler(this.BtnSelectPrimProvTo_Click);
            //
            // textBoxPrimProvTo
            //
            this.textBoxPrimProvTo.Location = new System.Drawing.Point(147, 24);
            this.textBoxPrimProvTo.MaxLength = 5;
            this.textBoxPrimProvTo.Name = "textBoxPrimProvTo";
            this.textBoxPrimProvTo.Size = new System.Drawing.Size(43, 20);
            this.textBoxPrimProvTo.TabIndex = 4;
            this.textBoxPrimProvTo.Text = "<ALL>";
            this.textBoxPrimProvTo.Leave += new System.EventHandler(this.TextBoxPrimProvTo_Leave);
            //
            // labelPrimProvTo
            //
            this.labelPrimProvTo.AutoSize = true;
            this.labelPrimProvTo.Location = new System.Drawing.Point(123, 26);
            this.labelPrimProvTo.Name = "labelPrimProvTo";
            this.labelPrimProvTo.Size = new System.Drawing.Size(23, 13);
            this.labelPrimProvTo.TabIndex = 3;
            this.labelPrimProvTo.Text = "To:";
            //
            // btnSelectPrimProvFrom
            //
            this.btnSelectPrimProvFrom.Location = new System.Drawing.Point(84, 22);
            this.btnSelectPrimProvFrom.Name = "btnSelectPrimProvFrom";
            this.btnSelectPrimProvFrom.Size = new System.Drawing.Size(33, 23);
            this.btnSelectPrimProvFrom.TabIndex = 2;
            this.btnSelectPrimProvFrom.Text = ">...";
            this.btnSelectPrimProvFrom.UseVisualStyleBackColor = true;
            this.btnSelectPrimProvFrom.Click += new System.EventHandler(this.BtnSelectPrimProvFrom_Click);
            //
            // textBoxPrimProvFrom
            //
            this.textBoxPrimProvFrom.Location = new System.Drawing.Point(39, 23);
            this.textBoxPrimProvFrom.MaxLength = 5;
            this.textBoxPrimProvFrom.Name = "textBoxPrimProvFrom";
            this.textBoxPrimProvFrom.Size = new System.Drawing.Size(43, 20);
            this.textBoxPrimProvFrom.TabIndex = 1;
            this.textBoxPrimProvFrom.Text = "<ALL>";
            this.textBoxPrimProvFrom.Leave += new System.EventHandler(this.TextBoxPrimProvFrom_Leave);
            //
            // labelPrimProvFrom
            //
            this.labelPrimProvFrom.AutoSize = true;
            this.labelPrimProvFrom.Location = new System.Drawing.Point(6, 26);
            this.labelPrimProvFrom.Name = "labelPrimProvFrom";
            this.labelPrimProvFrom.Size = new System.Drawing.Size(33, 13);
            this.labelPrimProvFrom.TabIndex = 0;
            this.labelPrimProvFrom.Text = "From:";
            //
            // groupBox1
            //
            this.groupBox1.Controls.Add(this.btnSelectApptProvTo);
            this.groupBox1.Controls.Add(this.textBoxApptProviderTo);
            this.groupBox1.Controls.Add(this.btnSelectApptProvFrom);
            this.groupBox1.Controls.Add(this.textBoxApptProviderFrom);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Location = new System.Drawing.Point(13, 173);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(232, 56);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Select Appointment &Provider";
            //
            // btnSelectApptProvTo
            //
            this.btnSelectApptProvTo.Location = new System.Drawing.Point(195, 25);
            this.btnSelectApptProvTo.Name = "btnSelectApptProvTo";
            this.btnSelectApptProvTo.Size = new System.Drawing.Size(33, 23);
            this.btnSelectApptProvTo.TabIndex = 9;
            this.btnSelectApptProvTo.Text = ">...";
            this.btnSelectApptProvTo.UseVisualStyleBackColor = true;
            this.btnSelectApptProvTo.Click += new System.EventHandler(this.BtnSelectApptProvTo_Click);
            //
            // textBoxApptProviderTo
            //
            this.textBoxApptProviderTo.Location = new System.Drawing.Point(147, 26);
            this.textBoxApptProviderTo.MaxLength = 5;
            this.textBoxApptProviderTo.Name = "textBoxApptProviderTo";
            this.textBoxApptProviderTo.Size = new System.Drawing.Size(43, 20);
            this.textBoxApptProviderTo.TabIndex = 8;
            this.textBoxApptProviderTo.Text = "<ALL>";
            this.textBoxApptProviderTo.Leave += new System.EventHandler(this.TextBoxApptProviderTo_Leave);
            //
            // btnSelectApptProvFrom
            //
            this.btnSelectApptProvFrom.Location = new System.Drawing.Point(84, 25);
            this.btnSelectApptProvFrom.Name = "btnSelectApptProvFrom";
            this.btnSelectApptProvFrom.Size = new System.Drawing.Size(33, 23);
            this.btnSelectApptProvFrom.TabIndex = 7;
            this.btnSelectApptProvFrom.Text = ">...";
            this.btnSelectApptProvFrom.UseVisualStyleBackColor = true;
            this.btnSelectApptProvFrom.Click += new System.EventHandler(this.BtnSelectApptProvFrom_Click);
            //
            // textBoxApptProviderFrom
            //
            this.textBoxApptProviderFrom.Location = new System.Drawing.Point(39, 26);
            this.textBoxApptProviderFrom.MaxLength = 5;
            this.textBoxApptProviderFrom.Name = "textBoxApptProviderFrom";
            this.textBoxApptProviderFrom.Size = new System.Drawing.Size(43, 20);
            this.textBoxApptProviderFrom.TabIndex = 6;
            this.textBoxApptProviderFrom.Text = "<ALL>";
            this.textBoxApptProviderFrom.Leave += new System.EventHandler(this.TextBoxApptProviderFrom_Leave);
            //
            // label3
            //
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(123, 27);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(23, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "To:";
            //
            // label4
            //
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 27);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(33, 13);
            this.label4.TabIndex = 4;
            this.label4.Text = "From:";
            //
            // groupBox2
            //
            this.groupBox2.Controls.Add(this.btnSelectOperatoryTo);
            this.groupBox2.Controls.Add(this.textBoxOperatoryTo);
            this.groupBox2.Controls.Add(this.btnSelectOperatoryFrom);
            this.groupBox2.Controls.Add(this.textBoxOperatoryFrom);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Location = new System.Drawing.Point(13, 235);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(232, 56);
            this.groupBox2.TabIndex = 3;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Select &Operatory";
            //
            // btnSelectOperatoryTo
            //
            this.btnSelectOperatoryTo.Location = new System.Drawing.Point(193, 23);
            this.btnSelectOperatoryTo.Name = "btnSelectOperatoryTo";
            this.btnSelectOperatoryTo.Size = new System.Drawing.Size(33, 23);
            this.btnSelectOperatoryTo.TabIndex = 11;
            this.btnSelectOperatoryTo.Text = ">...";
            this.btnSelectOperatoryTo.UseVisualStyleBackColor = true;
            this.btnSelectOperatoryTo.Click += new System.EventHandler(this.BtnSelectOperatoryTo_Click);
            //
            // textBoxOperatoryTo
            //
            this.textBoxOperatoryTo.Location = new System.Drawing.Point(147, 25);
            this.textBoxOperatoryTo.MaxLength = 5;
            this.textBoxOperatoryTo.Name = "textBoxOperatoryTo";
            this.textBoxOperatoryTo.Size = new System.Drawing.Size(43, 20);
            this.textBoxOperatoryTo.TabIndex = 10;
            this.textBoxOperatoryTo.Text = "<ALL>";
            this.textBoxOperatoryTo.Leave += new System.EventHandler(this.TextBoxOperatoryTo_Leave);
            //
            // btnSelectOperatoryFrom
            //
            this.btnSelectOperatoryFrom.Location = new System.Drawing.Point(84, 23);
            this.btnSelectOperatoryFrom.Name = "btnSelectOperatoryFrom";
            this.btnSelectOperatoryFrom.Size = new System.Drawing.Size(33, 23);
            this.btnSelectOperatoryFrom.TabIndex = 9;
            this.btnSelectOperatoryFrom.Text = ">...";
            this.btnSelectOperatoryFrom.UseVisualStyleBackColor = true;
            this.btnSelectOperatoryFrom.Click += new System.EventHandler(this.BtnSelectOperatoryFrom_Click);
            //
            // textBoxOperatoryFrom
            //
            this.textBoxOperatoryFrom.Location = new System.Drawing.Point(39, 24);
            this.textBoxOperatoryFrom.MaxLength = 5;
            this.textBoxOperatoryFrom.Name = "textBoxOperatoryFrom";
            this.textBoxOperatoryFrom.Size = new System.Drawing.Size(43, 20);
            this.textBoxOperatoryFrom.TabIndex = 8;
            this.textBoxOperatoryFrom.Text = "<ALL>";
            this.textBoxOperatoryFrom.Leave += new System.EventHandler(this.TextBoxOperatoryFrom_Leave);
            //
            // label5
            //
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(123, 24);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(23, 13);
            this.label5.TabIndex = 7;
            this.label5.Text = "To:";
            //
            // label6
            //
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 24);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(33, 13);
            this.label6.TabIndex = 6;
            this.label6.Text = "From:";
            //
            // groupBoxApptDate
            //
            this.groupBoxApptDate.Controls.Add(this.datePickerApptDateTo);
            this.groupBoxApptDate.Controls.Add(this.datePickerApptDateFrom);
            this.groupBoxApptDate.Controls.Add(this.labelApptDateTo);
            this.groupBoxApptDate.Controls.Add(this.labelApptDateFrom);
            this.groupBoxApptDate.Location = new System.Drawing.Point(13, 297);
            this.groupBoxApptDate.Name = "groupBoxApptDate";
            this.groupBoxApptDate.Size = new System.Drawing.Size(232, 56);
            this.groupBoxApptDate.TabIndex = 4;
            this.groupBoxApptDate.TabStop = false;
            this.groupBoxApptDate.Text = "&Appointment Date";
            //
            // datePickerApptDateTo
            //
            this.datePickerApptDateTo.CustomFormat = "";
            this.datePickerApptDateTo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.datePickerApptDateTo.Location = new System.Drawing.Point(145, 22);
            this.datePickerApptDateTo.Name = "datePickerApptDateTo";
            this.datePickerApptDateTo.Size = new System.Drawing.Size(82, 20);
            this.datePickerApptDateTo.TabIndex = 13;
            //
            // datePickerApptDateFrom
            //
            this.datePickerApptDateFrom.CustomFormat = "";
            this.datePickerApptDateFrom.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.datePickerApptDateFrom.Location = new System.Drawing.Point(39, 22);
            this.datePickerApptDateFrom.Name = "datePickerApptDateFrom";
            this.datePickerApptDateFrom.Size = new System.Drawing.Size(82, 20);
            this.datePickerApptDateFrom.TabIndex = 12;
            //
            // labelApptDateTo
            //
            this.labelApptDateTo.AutoSize = true;
            this.labelApptDateTo.Location = new System.Drawing.Point(123, 25);
            this.labelApptDateTo.Name = "labelApptDateTo";
            this.labelApptDateTo.Size = new System.Drawing.Size(23, 13);
            this.labelApptDateTo.TabIndex = 9;
            this.labelApptDateTo.Text = "To:";
            //
            // labelApptDateFrom
            //
            this.labelApptDateFrom.AutoSize = true;
            this.labelApptDateFrom.Location = new System.Drawing.Point(6, 25);
            this.labelApptDateFrom.Name = "labelApptDateFrom";
            this.labelApptDateFrom.Size = new System.Drawing.Size(33, 13);
            this.labelApptDateFrom.TabIndex = 8;
            this.labelApptDateFrom.Text = "From:";
            //
            // groupBox4
            //
            this.groupBox4.Controls.Add(this.cbFutureAppointments);
            this.groupBox4.Controls.Add(this.comboBoxSelectThirdCC);
            this.groupBox4.Controls.Add(this.labelSelectThirdCC);
            this.groupBox4.Controls.Add(this.comboBoxSelectSecondCC);
            this.groupBox4.Controls.Add(this.labelSelectSecondCC);
            this.groupBox4.Controls.Add(this.comboBoxSelectFirstCC);
            this.groupBox4.Controls.Add(this.labelSelectFirstCC);
            this.groupBox4.Controls.Add(this.cbFamilyInformation);
            this.groupBox4.Controls.Add(this.panel4);
            this.groupBox4.Controls.Add(this.cbSecondaryMedical);
            this.groupBox4.Controls.Add(this.panel3);
            this.groupBox4.Controls.Add(this.cbPrimaryMedical);
            this.groupBox4.Controls.Add(this.panel2);
            this.groupBox4.Controls.Add(this.cbSecondaryDental);
            this.groupBox4.Controls.Add(this.panel1);
            this.groupBox4.Controls.Add(this.cbPrimaryDental);
            this.groupBox4.Controls.Add(this.cbInsuranceInfo);
            this.groupBox4.Controls.Add(this.radioAllForPatient);
            this.groupBox4.Controls.Add(this.radioSchedForThisAppt);
            this.groupBox4.Controls.Add(this.cbTreatmentPlanProcedures);
            this.groupBox4.Controls.Add(this.cbGuarFirstLineOnly);
            this.groupBox4.Controls.Add(this.cbGuarAccountNote);
            this.groupBox4.Controls.Add(this.cbAccountInformation);
            this.groupBox4.Controls.Add(this.cbReferralInformation);
            this.groupBox4.Controls.Add(this.cbPatientFirstLineOnly);
            this.groupBox4.Controls.Add(this.cbPatientNotes);
            this.groupBox4.Controls.Add(this.cbFamilyAlerts);
            this.groupBox4.Controls.Add(this.cbPatientAlerts);
            this.groupBox4.Controls.Add(this.cbPatientsContinuingCare);
            this.groupBox4.Controls.Add(this.cbDetailedPatInfo);
            this.groupBox4.Location = new System.Drawing.Point(252, 13);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(489, 340);
            this.groupBox4.TabIndex = 5;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "&Select Report Options";
            //
            // cbFutureAppointments
            //
            this.cbFutureAppointments.AutoSize = true;
            this.cbFutureAppointments.Checked = true;
            this.cbFutureAppointments.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbFutureAppointments.Location = new System.Drawing.Point(225, 317);
            this.cbFutureAppointments.Name = "cbFutureAppointments";
            this.cbFutureAppointments.Size = new System.Drawing.Size(205, 17);
            this.cbFutureAppointments.TabIndex = 29;
            this.cbFutureAppointments.Text = "Include Patient’s Future Appointments";
            this.cbFutureAppointments.UseVisualStyleBackColor = true;
            //
            // comboBoxSelectThirdCC
            //
            this.comboBoxSelectThirdCC.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSelectThirdCC.FormattingEnabled = true;
            this.comboBoxSelectThirdCC.Location = new System.Drawing.Point(250, 290);
            this.comboBoxSelectThirdCC.Name = "comboBoxSelectThirdCC";
            this.comboBoxSelectThirdCC.Size = new System.Drawing.Size(205, 21);
            this.comboBoxSelectThirdCC.TabIndex = 28;
            //
            // labelSelectThirdCC
            //
            this.labelSelectThirdCC.AutoSize = true;
            this.labelSelectThirdCC.Location = new System.Drawing.Point(250, 274);
            this.labelSelectThirdCC.Name = "labelSelectThirdCC";
            this.labelSelectThirdCC.Size = new System.Drawing.Size(185, 13);
            this.labelSelectThirdCC.TabIndex = 27;
            this.labelSelectThirdCC.Text = "Select Third CC To Include For Family";
            //
            // comboBoxSelectSecondCC
            //
            this.comboBoxSelectSecondCC.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSelectSecondCC.FormattingEnabled = true;
            this.comboBoxSelectSecondCC.Location = new System.Drawing.Point(250, 249);
            this.comboBoxSelectSecondCC.Name = "comboBoxSelectSecondCC";
            this.comboBoxSelectSecondCC.Size = new System.Drawing.Size(205, 21);
            this.comboBoxSelectSecondCC.TabIndex = 26;
            //
            // labelSelectSecondCC
            //
            this.labelSelectSecondCC.AutoSize = true;
            this.labelSelectSecondCC.Location = new System.Drawing.Point(247, 233);
            this.labelSelectSecondCC.Name = "labelSelectSecondCC";
            this.labelSelectSecondCC.Size = new System.Drawing.Size(198, 13);
            this.labelSelectSecondCC.TabIndex = 25;
            this.labelSelectSecondCC.Text = "Select Second CC To Include For Family";
            //
            // comboBoxSelectFirstCC
            //
            this.comboBoxSelectFirstCC.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSelectFirstCC.FormattingEnabled = true;
            this.comboBoxSelectFirstCC.Location = new System.Drawing.Point(250, 210);
            this.comboBoxSelectFirstCC.Name = "comboBoxSelectFirstCC";
            this.comboBoxSelectFirstCC.Size = new System.Drawing.Size(205, 21);
            this.comboBoxSelectFirstCC.TabIndex = 24;
            //
            // labelSelectFirstCC
            //
            this.labelSelectFirstCC.AutoSize = true;
            this.labelSelectFirstCC.Location = new System.Drawing.Point(247, 193);
            this.labelSelectFirstCC.Name = "labelSelectFirstCC";
            this.labelSelectFirstCC.Size = new System.Drawing.Size(180, 13);
            this.labelSelectFirstCC.TabIndex = 23;
            this.labelSelectFirstCC.Text = "Select First CC To Include For Family";
            //
            // cbFamilyInformation
            //
            this.cbFamilyInformation.AutoSize = true;
            this.cbFamilyInformation.Checked = true;
            this.cbFamilyInformation.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbFamilyInformation.Location = new System.Drawing.Point(225, 173);
            this.cbFamilyInformation.Name = "cbFamilyInformation";
            this.cbFamilyInformation.Size = new System.Drawing.Size(148, 17);
            this.cbFamilyInformation.TabIndex = 22;
            this.cbFamilyInformation.Text = "Include Family Information";
            this.cbFamilyInformation.UseVisualStyleBackColor = true;
            this.cbFamilyInformation.CheckedChanged += new System.EventHandler(this.EnableControls_CheckedChanged);
            //
            // panel4
            //
            this.panel4.Controls.Add(this.radioSecMedicalBrief);
            this.panel4.Controls.Add(this.radioSecMedicalDetailed);
            this.panel4.Location = new System.Drawing.Point(377, 123);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(88, 47);
            this.panel4.TabIndex = 21;
            //
            // radioSecMedicalBrief
            //
            this.radioSecMedicalBrief.AutoSize = true;
            this.radioSecMedicalBrief.Location = new System.Drawing.Point(4, 24);
            this.radioSecMedicalBrief.Name = "radioSecMedicalBrief";
            this.radioSecMedicalBrief.Size = new System.Drawing.Size(46, 17);
            this.radioSecMedicalBrief.TabIndex = 1;
            this.radioSecMedicalBrief.TabStop = true;
            this.radioSecMedicalBrief.Text = "Brief";
            this.radioSecMedicalBrief.UseVisualStyleBackColor = true;
            //
            // radioSecMedicalDetailed
            //
            this.radioSecMedicalDetailed.AutoSize = true;
            this.radioSecMedicalDetailed.Checked = true;
            this.radioSecMedicalDetailed.Location = new System.Drawing.Point(4, 4);
            this.radioSecMedicalDetailed.Name = "radioSecMedicalDetailed";
            this.radioSecMedicalDetailed.Size = new System.Drawing.Size(64, 17);
            this.radioSecMedicalDetailed.TabIndex = 0;
            this.radioSecMedicalDetailed.TabStop = true;
            this.radioSecMedicalDetailed.Text = "Detailed";
            this.radioSecMedicalDetailed.UseVisualStyleBackColor = true;
            //
            // cbSecondaryMedical
            //
            this.cbSecondaryMedical.AutoSize = true;
            this.cbSecondaryMedical.Checked = true;
            this.cbSecondaryMedical.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbSecondaryMedical.Location = new System.Drawing.Point(361, 107);
            this.cbSecondaryMedical.Name = "cbSecondaryMedical";
            this.cbSecondaryMedical.Size = new System.Drawing.Size(117, 17);
            this.cbSecondaryMedical.TabIndex = 20;
            this.cbSecondaryMedical.Text = "Secondary Medical";
            this.cbSecondaryMedical.UseVisualStyleBackColor = true;
            this.cbSecondaryMedical.CheckedChanged += new System.EventHandler(this.EnableControls_CheckedChanged);
            //
            // panel3
            //
            this.panel3.Controls.Add(this.radioPrimMedicalBrief);
            this.panel3.Controls.Add(this.radioPrimMedicalDetailed);
            this.panel3.Location = new System.Drawing.Point(377, 55);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(88, 50);
            this.panel3.TabIndex = 19;
            //
            // radioPrimMedicalBrief
            //
            this.radioPrimMedicalBrief.AutoSize = true;
            this.radioPrimMedicalBrief.Location = new System.Drawing.Point(4, 24);
            this.radioPrimMedicalBrief.Name = "radioPrimMedicalBrief";
            this.radioPrimMedicalBrief.Size = new System.Drawing.Size(46, 17);
            this.radioPrimMedicalBrief.TabIndex = 1;
            this.radioPrimMedicalBrief.TabStop = true;
            this.radioPrimMedicalBrief.Text = "Brief";
            this.radioPrimMedicalBrief.UseVisualStyleBackColor = true;
            //
            // radioPrimMedicalDetailed
            //
            this.radioPrimMedicalDetailed.AutoSize = true;
            this.radioPrimMedicalDetailed.Checked = true;
            this.radioPrimMedicalDetailed.Location = new System.Drawing.Point(4, 4);
            this.radioPrimMedicalDetailed.Name = "radioPrimMedicalDetailed";
            this.radioPrimMedicalDetailed.Size = new System.Drawing.Size(64, 17);
            this.radioPrimMedicalDetailed.TabIndex = 0;
            this.radioPrimMedicalDetailed.TabStop = true;
            this.radioPrimMedicalDetailed.Text = "Detailed";
            this.radioPrimMedicalDetailed.UseVisualStyleBackColor = true;
            //
            // cbPrimaryMedical
            //
            this.cbPrimaryMedical.AutoSize = true;
            this.cbPrimaryMedical.Checked = true;
            this.cbPrimaryMedical.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbPrimaryMedical.Location = new System.Drawing.Point(361, 40);
            this.cbPrimaryMedical.Name = "cbPrimaryMedical";
            this.cbPrimaryMedical.Size = new System.Drawing.Size(100, 17);
            this.cbPrimaryMedical.TabIndex = 18;
            this.cbPrimaryMedical.Text = "Primary Medical";
            this.cbPrimaryMedical.UseVisualStyleBackColor = true;
            this.cbPrimaryMedical.CheckedChanged += new System.EventHandler(this.EnableControls_CheckedChanged);
            //
            // panel2
            //
            this.panel2.Controls.Add(this.radioSecDentalBrief);
            this.panel2.Controls.Add(this.radioSecDentalDetailed);
            this.panel2.Location = new System.Drawing.Point(255, 123);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(92, 47);
            this.panel2.TabIndex = 17;
            //
            // radioSecDentalBrief
            //
            this.radioSecDentalBrief.AutoSize = true;
            this.radioSecDentalBrief.Location = new System.Drawing.Point(4, 24);
            this.radioSecDentalBrief.Name = "radioSecDentalBrief";
            this.radioSecDentalBrief.Size = new System.Drawing.Size(46, 17);
            this.radioSecDentalBrief.TabIndex = 1;
            this.radioSecDentalBrief.TabStop = true;
            this.radioSecDentalBrief.Text = "Brief";
            this.radioSecDentalBrief.UseVisualStyleBackColor = true;
            //
            // radioSecDentalDetailed
            //
            this.radioSecDentalDetailed.AutoSize = true;
            this.radioSecDentalDetailed.Checked = true;
            this.radioSecDentalDetailed.Location = new System.Drawing.Point(4, 4);
            this.radioSecDentalDetailed.Name = "radioSecDentalDetailed";
            this.radioSecDentalDetailed.Size = new System.Drawing.Size(64, 17);
            this.radioSecDentalDetailed.TabIndex = 0;
            this.radioSecDentalDetailed.TabStop = true;
            this.radioSecDentalDetailed.Text = "Detailed";
            this.radioSecDentalDetailed.UseVisualStyleBackColor = true;
            //
            // cbSecondaryDental
            //
            this.cbSecondaryDental.AutoSize = true;
            this.cbSecondaryDental.Checked = true;
            this.cbSecondaryDental.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbSecondaryDental.Location = new System.Drawing.Point(239, 107);
            this.cbSecondaryDental.Name = "cbSecondaryDental";
            this.cbSecondaryDental.Size = new System.Drawing.Size(111, 17);
            this.cbSecondaryDental.TabIndex = 16;
            this.cbSecondaryDental.Text = "Secondary Dental";
            this.cbSecondaryDental.UseVisualStyleBackColor = true;
            this.cbSecondaryDental.CheckedChanged += new System.EventHandler(this.EnableControls_CheckedChanged);
            //
            // panel1
            //
            this.panel1.Controls.Add(this.radioPrimDentalBrief);
            this.panel1.Controls.Add(this.radioPrimDentalDetailed);
            this.panel1.Location = new System.Drawing.Point(255, 55);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(92, 50);
            this.panel1.TabIndex = 15;
            //
            // radioPrimDentalBrief
            //
            this.radioPrimDentalBrief.AutoSize = true;
            this.radioPrimDentalBrief.Location = new System.Drawing.Point(4, 24);
            this.radioPrimDentalBrief.Name = "radioPrimDentalBrief";
            this.radioPrimDentalBrief.Size = new System.Drawing.Size(46, 17);
            this.radioPrimDentalBrief.TabIndex = 1;
            this.radioPrimDentalBrief.TabStop = true;
            this.radioPrimDentalBrief.Text = "Brief";
            this.radioPrimDentalBrief.UseVisualStyleBackColor = true;
            //
            // radioPrimDentalDetailed
            //
            this.radioPrimDentalDetailed.AutoSize = true;
            this.radioPrimDentalDetailed.Checked = true;
            this.radioPrimDentalDetailed.Location = new System.Drawing.Point(4, 4);
            this.radioPrimDentalDetailed.Name = "radioPrimDentalDetailed";
            this.radioPrimDentalDetailed.Size = new System.Drawing.Size(64, 17);
            this.radioPrimDentalDetailed.TabIndex = 0;
            this.radioPrimDentalDetailed.TabStop = true;
            this.radioPrimDentalDetailed.Text = "Detailed";
            this.radioPrimDentalDetailed.UseVisualStyleBackColor = true;
            //
            // cbPrimaryDental
            //
            this.cbPrimaryDental.AutoSize = true;
            this.cbPrimaryDental.Checked = true;
            this.cbPrimaryDental.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbPrimaryDental.Location = new System.Drawing.Point(239, 40);
            this.cbPrimaryDental.Name = "cbPrimaryDental";
            this.cbPrimaryDental.Size = new System.Drawing.Size(94, 17);
            this.cbPrimaryDental.TabIndex = 14;
            this.cbPrimaryDental.Text = "Primary Dental";
            this.cbPrimaryDental.UseVisualStyleBackColor = true;
            this.cbPrimaryDental.CheckedChanged += new System.EventHandler(this.EnableControls_CheckedChanged);
            //
            // cbInsuranceInfo
            //
            this.cbInsuranceInfo.AutoSize = true;
            this.cbInsuranceInfo.Checked = true;
            this.cbInsuranceInfo.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbInsuranceInfo.Location = new System.Drawing.Point(225, 20);
            this.cbInsuranceInfo.Name = "cbInsuranceInfo";
            this.cbInsuranceInfo.Size = new System.Drawing.Size(166, 17);
            this.cbInsuranceInfo.TabIndex = 13;
            this.cbInsuranceInfo.Text = "Include Insurance Information";
            this.cbInsuranceInfo.UseVisualStyleBackColor = true;
            this.cbInsuranceInfo.CheckedChanged += new System.EventHandler(this.EnableControls_CheckedChanged);
            //
            // radioAllForPatient
            //
            this.radioAllForPatient.AutoSize = true;
            this.radioAllForPatient.Location = new System.Drawing.Point(23, 296);
            this.radioAllForPatient.Name = "radioAllForPatient";
            this.radioAllForPatient.Size = new System.Drawing.Size(87, 17);
            this.radioAllForPatient.TabIndex = 12;
            this.radioAllForPatient.TabStop = true;
            this.radioAllForPatient.Text = "All for Patient";
            this.radioAllForPatient.UseVisualStyleBackColor = true;
            //
            // radioSchedForThisAppt
            //
            this.radioSchedForThisAppt.AutoSize = true;
            this.radioSchedForThisAppt.Checked = true;
            this.radioSchedForThisAppt.Location = new System.Drawing.Point(23, 273);
            this.radioSchedForThisAppt.Name = "radioSchedForThisAppt";
            this.radioSchedForThisAppt.Size = new System.Drawing.Size(172, 17);
            this.radioSchedForThisAppt.TabIndex = 11;
            this.radioSchedForThisAppt.TabStop = true;
            this.radioSchedForThisAppt.Text = "Scheduled for this Appointment";
            this.radioSchedForThisAppt.UseVisualStyleBackColor = true;
            //
            // cbTreatmentPlanProcedures
            //
            this.cbTreatmentPlanProcedures.AutoSize = true;
            this.cbTreatmentPlanProcedures.Checked = true;
            this.cbTreatmentPlanProcedures.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbTreatmentPlanProcedures.Location = new System.Drawing.Point(7, 250);
            this.cbTreatmentPlanProcedures.Name = "cbTreatmentPlanProcedures";
            this.cbTreatmentPlanProcedures.Size = new System.Drawing.Size(193, 17);
            this.cbTreatmentPlanProcedures.TabIndex = 10;
            this.cbTreatmentPlanProcedures.Text = "Include Treatment Plan Procedures";
            this.cbTreatmentPlanProcedures.UseVisualStyleBackColor = true;
            this.cbTreatmentPlanProcedures.CheckedChanged += new System.EventHandler(this.EnableControls_CheckedChanged);
            //
            // cbGuarFirstLineOnly
            //
            this.cbGuarFirstLineOnly.AutoSize = true;
            this.cbGuarFirstLineOnly.Location = new System.Drawing.Point(23, 227);
            this.cbGuarFirstLineOnly.Name = "cbGuarFirstLineOnly";
            this.cbGuarFirstLineOnly.Size = new System.Drawing.Size(92, 17);
            this.cbGuarFirstLineOnly.TabIndex = 9;
            this.cbGuarFirstLineOnly.Text = "First Line Only";
            this.cbGuarFirstLineOnly.UseVisualStyleBackColor = true;
            //
            // cbGuarAccountNote
            //
            this.cbGuarAccountNote.AutoSize = true;
            this.cbGuarAccountNote.Checked = true;
            this.cbGuarAccountNote.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbGuarAccountNote.Location = new System.Drawing.Point(7, 204);
            this.cbGuarAccountNote.Name = "cbGuarAccountNote";
            this.cbGuarAccountNote.Size = new System.Drawing.Size(180, 17);
            this.cbGuarAccountNote.TabIndex = 8;
            this.cbGuarAccountNote.Text = "Include Guarantor Account Note";
            this.cbGuarAccountNote.UseVisualStyleBackColor = true;
            this.cbGuarAccountNote.CheckedChanged += new System.EventHandler(this.EnableControls_CheckedChanged);
            //
            // cbAccountInformation
            //
            this.cbAccountInformation.AutoSize = true;
            this.cbAccountInformation.Checked = true;
            this.cbAccountInformation.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbAccountInformation.Location = new System.Drawing.Point(7, 181);
            this.cbAccountInformation.Name = "cbAccountInformation";
            this.cbAccountInformation.Size = new System.Drawing.Size(159, 17);
            this.cbAccountInformation.TabIndex = 7;
            this.cbAccountInformation.Text = "Include Account Information";
            this.cbAccountInformation.UseVisualStyleBackColor = true;
            //
            // cbReferralInformation
            //
            this.cbReferralInformation.AutoSize = true;
            this.cbReferralInformation.Checked = true;
            this.cbReferralInformation.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbReferralInformation.Location = new System.Drawing.Point(7, 158);
            this.cbReferralInformation.Name = "cbReferralInformation";
            this.cbReferralInformation.Size = new System.Drawing.Size(156, 17);
            this.cbReferralInformation.TabIndex = 6;
            this.cbReferralInformation.Text = "Include Referral Information";
            this.cbReferralInformation.UseVisualStyleBackColor = true;
            //
            // cbPatientFirstLineOnly
            //
            this.cbPatientFirstLineOnly.AutoSize = true;
            this.cbPatientFirstLineOnly.Location = new System.Drawing.Point(23, 135);
            this.cbPatientFirstLineOnly.Name = "cbPatientFirstLineOnly";
            this.cbPatientFirstLineOnly.Size = new System.Drawing.Size(92, 17);
            this.cbPatientFirstLineOnly.TabIndex = 5;
            this.cbPatientFirstLineOnly.Text = "First Line Only";
            this.cbPatientFirstLineOnly.UseVisualStyleBackColor = true;
            //
            // cbPatientNotes
            //
            this.cbPatientNotes.AutoSize = true;
            this.cbPatientNotes.Checked = true;
            this.cbPatientNotes.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbPatientNotes.Location = new System.Drawing.Point(7, 112);
            this.cbPatientNotes.Name = "cbPatientNotes";
            this.cbPatientNotes.Size = new System.Drawing.Size(128, 17);
            this.cbPatientNotes.TabIndex = 4;
            this.cbPatientNotes.Text = "Include Patient Notes";
            this.cbPatientNotes.UseVisualStyleBackColor = true;
            this.cbPatientNotes.CheckedChanged += new System.EventHandler(this.EnableControls_CheckedChanged);
            //
            // cbFamilyAlerts
            //
            this.cbFamilyAlerts.AutoSize = true;
            this.cbFamilyAlerts.Checked = true;
            this.cbFamilyAlerts.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbFamilyAlerts.Location = new System.Drawing.Point(7, 89);
            this.cbFamilyAlerts.Name = "cbFamilyAlerts";
            this.cbFamilyAlerts.Size = new System.Drawing.Size(122, 17);
            this.cbFamilyAlerts.TabIndex = 3;
            this.cbFamilyAlerts.Text = "Include Family Alerts";
            this.cbFamilyAlerts.UseVisualStyleBackColor = true;
            //
            // cbPatientAlerts
            //
            this.cbPatientAlerts.AutoSize = true;
            this.cbPatientAlerts.Checked = true;
            this.cbPatientAlerts.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbPatientAlerts.Location = new System.Drawing.Point(7, 66);
            this.cbPatientAlerts.Name = "cbPatientAlerts";
            this.cbPatientAlerts.Size = new System.Drawing.Size(126, 17);
            this.cbPatientAlerts.TabIndex = 2;
            this.cbPatientAlerts.Text = "Include Patient Alerts";
            this.cbPatientAlerts.UseVisualStyleBackColor = true;
            //
            // cbPatientsContinuingCare
            //
            this.cbPatientsContinuingCare.AutoSize = true;
            this.cbPatientsContinuingCare.Checked = true;
            this.cbPatientsContinuingCare.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbPatientsContinuingCare.Location = new System.Drawing.Point(7, 43);
            this.cbPatientsContinuingCare.Name = "cbPatientsContinuingCare";
            this.cbPatientsContinuingCare.Size = new System.Drawing.Size(183, 17);
            this.cbPatientsContinuingCare.TabIndex = 1;
            this.cbPatientsContinuingCare.Text = "Include Patient’s Continuing Care";
            this.cbPatientsContinuingCare.UseVisualStyleBackColor = true;
            //
            // cbDetailedPatInfo
            //
            this.cbDetailedPatInfo.AutoSize = true;
            this.cbDetailedPatInfo.Checked = true;
            this.cbDetailedPatInfo.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbDetailedPatInfo.Location = new System.Drawing.Point(7, 20);
            this.cbDetailedPatInfo.Name = "cbDetailedPatInfo";
            this.cbDetailedPatInfo.Size = new System.Drawing.Size(194, 17);
            this.cbDetailedPatInfo.TabIndex = 0;
            this.cbDetailedPatInfo.Text = "Include Detailed Patient Information";
            this.cbDetailedPatInfo.UseVisualStyleBackColor = true;
            //
            // cbSaveAsDefault
            //
            this.cbSaveAsDefault.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbSaveAsDefault.AutoSize = true;
            this.cbSaveAsDefault.Location = new System.Drawing.Point(12, 367);
            this.cbSaveAsDefault.Name = "cbSaveAsDefault";
            this.cbSaveAsDefault.Size = new System.Drawing.Size(103, 17);
            this.cbSaveAsDefault.TabIndex = 6;
            this.cbSaveAsDefault.Text = "Sav&e As Default";
            this.cbSaveAsDefault.UseVisualStyleBackColor = true;
            //
            // btnPreview
            //
            this.btnPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPreview.Location = new System.Drawing.Point(355, 363);
            this.btnPreview.Name = "btnPreview";
            this.btnPreview.Size = new System.Drawing.Size(90, 23);
            this.btnPreview.TabIndex = 7;
            this.btnPreview.Text = "Pre&view";
            this.btnPreview.UseVisualStyleBackColor = true;
            this.btnPreview.Click += new System.EventHandler(this.BtnPreview_Click);
            //
            // btnBatch
            //
            this.btnBatch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBatch.Location = new System.Drawing.Point(454, 363);
            this.btnBatch.Name = "btnBatch";
            this.btnBatch.Size = new System.Drawing.Size(90, 23);
            this.btnBatch.TabIndex = 8;
            this.btnBatch.Text = "Send To &Batch";
            this.btnBatch.UseVisualStyleBackColor = true;
            this.btnBatch.Click += new System.EventHandler(this.BtnBatch_Click);
            //
            // btnPrint
            //
            this.btnPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPrint.Location = new System.Drawing.Point(553, 363);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(90, 23);
            this.btnPrint.TabIndex = 9;
            this.btnPrint.Text = "Pri&nt";
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Click += new System.EventHandler(this.BtnPrint_Click);
            //
            // btnCancel
            //
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(652, 363);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(90, 23);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "Close";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            //
            // checkBoxDoNotClose
            //
            this.checkBoxDoNotClose.AutoSize = true;
            this.checkBoxDoNotClose.Location = new System.Drawing.Point(126, 367);
            this.checkBoxDoNotClose.Name = "checkBoxDoNotClose";
            this.checkBoxDoNotClose.Size = new System.Drawing.Size(221, 17);
            this.checkBoxDoNotClose.TabIndex = 11;
            this.checkBoxDoNotClose.Text = "Do Not Close When Preview/Print/Batch";
            this.checkBoxDoNotClose.UseVisualStyleBackColor = true;
            //
            // PatientVisitForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(750, 398);
            this.ControlBox = false;
            this.Controls.Add(this.checkBoxDoNotClose);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnPrint);
            this.Controls.Add(this.btnBatch);
            this.Controls.Add(this.btnPreview);
            this.Controls.Add(this.cbSaveAsDefault);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBoxApptDate);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBoxPrimaryProv);
            this.Controls.Add(this.groupBoxSelectPatient);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PatientVisitForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Patient Visit Form";
            this.Load += new System.EventHandler(this.PatientVisitForm_Load);
            this.groupBoxSelectPatient.ResumeLayout(false);
            this.groupBoxSelectPatient.PerformLayout();
            this.groupBoxPrimaryProv.ResumeLayout(false);
            this.groupBoxPrimaryProv.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBoxApptDate.ResumeLayout(false);
            this.groupBoxApptDate.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Defaults load here, not in the constructor, so the combos already hold the recall types.
        /// EnableControls runs after them so the enabled state matches the restored checkboxes.
        /// </summary>
        private void PatientVisitForm_Load(object sender, System.EventArgs e)
        {
            LoadDefaults();
            EnableControls();
            // Unattended mode: run the batch path and close. If validation fails inside
            // BtnBatch_Click, its message box still appears before the form closes.
            if (_closeAfterLoad)
            {
                // Null sender and arguments are acceptable because BtnBatch_Click reads neither.
                this.BtnBatch_Click(null, null);
                this.Close();
                return;
            }
        }

        #region private methods
        /// <summary>
        /// Preview: validate, save defaults if asked, write a record marked for an immediate run,
        /// then call the native entry with 0.
        /// </summary>
        private void BtnPreview_Click(object sender, System.EventArgs e)
        {
            if (!RunErrorChecking())
                return;

            SaveDefaults();
            PopulateReportRecord(true);
            Int32 err = CallDxPrint(0);
            // A result of 0 or 2 needs nothing more; any other value starts the external print
            // program with "scr" as its argument.
            if (0 != err && 2 != err)
                RallatoLauncherFuncs.LaunchPelneroApp("Dxprint.exe", "scr");

            // Closing is skipped while keep-open is checked. Either way the choice is stored as 0
            // or 1 so the constructor can restore it next time.
            if (!this.checkBoxDoNotClose.Checked)
            {
                //Set to 0 to always close, Set to 1 and never close until it is unchecked
                RegFuncs.WriteAppSettings("REPORT", "PVFDoNotClose", 0, false);
                this.Close();
            }
            else
            {
                RegFuncs.WriteAppSettings("REPORT", "PVFDoNotClose", 1, false);
            }
        }

        /// <summary>
        /// Batch differs from preview and print: the record is written with status 0 and no native
        /// call is made.
        /// </summary>
        private void BtnBatch_Click(object sender, System.EventArgs e)
        {
            if (!RunErrorChecking())
                return;

            SaveDefaults();
            PopulateReportRecord(false);
            if (!this.checkBoxDoNotClose.Checked)
            {
                //Set to 0 to always close, Set to 1 and never close until it is unchecked
                RegFuncs.WriteAppSettings("REPORT", "PVFDoNotClose", 0, false);
                this.Close();
            }
            else
            {
                RegFuncs.WriteAppSettings("REPORT", "PVFDoNotClose", 1, false);
            }
        }

        /// <summary>
        /// Print follows the preview path but passes 1 to the native entry and starts the external
        /// program with an empty argument.
        /// </summary>
        private void BtnPrint_Click(object sender, System.EventArgs e)
        {
            if (!RunErrorChecking())
                return;

            SaveDefaults();
            PopulateReportRecord(true);
            Int32 err = CallDxPrint(1);
            if (0 != err && 2 != err)
                RallatoLauncherFuncs.LaunchPelneroApp("Dxprint.exe", string.Empty);

            if (!this.checkBoxDoNotClose.Checked)
            {
                //Set to 0 to always close, Set to 1 and never close until it is unchecked
                RegFuncs.WriteAppSettings("REPORT", "PVFDoNotClose", 0, false);
                this.Close();
            }
            else
            {
                RegFuncs.WriteAppSettings("REPORT", "PVFDoNotClose", 1, false);
            }
        }

        /// <summary>
        /// Builds a fresh report record from the controls and form fields and saves it.
        /// setToScheduled is true for preview and print and false for batch, which leaves the
        /// status at 0.
        /// </summary>
        private void PopulateReportRecord(bool setToScheduled)
        {
            this._reportBuilder = new ReportBuilder();

            short status = 0;
            if (setToScheduled)
            {
                int stationID = LegacyFuncs.GetStationID(EStationIDType.StationIDForProgram);
                // Puts the station ID in the high byte above the status code: station 3 with code
                // 7 gives 3 * 256 + 7 = 775.
                int multMe = 1 * 256;
                status = REPORTSTATUS_SCHEDULED;
                status = (short)(status + (short)(stationID * multMe));
            }
            this._reportBuilder.m_ReportRec.Rptstatus = status;

            // A value of 1 marks appointment-patient mode; in other modes Bill_Code_Start keeps
            // the value a new ReportBuilder gives it.
            if (radioUseApptPatient.Checked)
                this._reportBuilder.m_dodaRec.Bill_Code_Start = 1;

            //Set patient name
            if (radioAllPatients.Checked || textBoxPatient.Text.Length == 0)
                this._reportBuilder.m_dodaRec.SetPatient_Start("<ALL>");
            else
                this._reportBuilder.m_dodaRec.SetPatient_Start(textBoxPatient.Text);

            //Set patient ID
            this._reportBuilder.m_dodaRec.Min_Past_Due_Bal = 0;
            // The patient ID goes in Min_Past_Due_Date and, in appointment-patient mode, the
            // appointment ID goes in Min_Past_Due_Bal. Both start at 0, so all-patients mode sends
            // zeros.
            this._reportBuilder.m_dodaRec.Min_Past_Due_Date = 0;
            if (radioUseApptPatient.Checked)
            {
                this._reportBuilder.m_dodaRec.Min_Past_Due_Date = m_patientID_FromApptBook;
                this._reportBuilder.m_dodaRec.Min_Past_Due_Bal = m_appointmentID;
            }
            else
            {
                // A chosen patient's ID is sent only when the stored name is not <ALL>; an empty
                // name box was also turned into <ALL> above, so it sends 0.
                if (string.Compare("<ALL>", this._reportBuilder.m_dodaRec.GetPatient_Start()) != 0)
                {
                    this._reportBuilder.m_dodaRec.Min_Past_Due_Date = m_selectedPatientID;
                }
            }

            //Set Provider First,Last
            if (textBoxPrimProvFrom.Text.Length > 4)
                this._reportBuilder.m_dodaRec.SetProvider_Start(textBoxPrimProvFrom.Text.Substring(0, 4));
            else
                this._reportBuilder.m_dodaRec.SetProvider_Start(textBoxPrimProvFrom.Text);
            // Each range bound is cut to at most four characters before it goes into the record;
            // shorter values pass unchanged.
            if (textBoxPrimProvTo.Text.Length > 4)
                this._reportBuilder.m_dodaRec.SetProvider_End(textBoxPrimProvTo.Text.Substring(0, 4));
            else
                this._reportBuilder.m_dodaRec.SetProvider_End(textBoxPrimProvTo.Text);

            //Set Operatories First,Last
            if (textBoxOperatoryFrom.Text.Length > 4)
                _reportBuilder.m_dodaRec.SetOperatory_Start(textBoxOperatoryFrom.Text.Substring(0, 4));
            else
                _reportBuilder.m_dodaRec.SetOperatory_Start(textBoxOperatoryFrom.Text);

            // Operatory bounds use the same four-character cut as the provider bounds.
            if (textBoxOperatoryTo.Text.Length > 4)
                _reportBuilder.m_dodaRec.SetOperatory_End(textBoxOperatoryTo.Text.Substring(0, 4));
            else
                _reportBuilder.m_dodaRec.SetOperatory_End(textBoxOperatoryTo.Text);

            //Set Appointment Provider First,Last
            if (textBoxApptProviderFrom.Text.Length > 4)
                this._reportBuilder.m_dodaRec.SetProc_Start(textBoxApptProviderFrom.Text.Substring(0, 4));
            else
                this._reportBuilder.m_dodaRec.SetProc_Start(textBoxApptProviderFrom.Text);
            // Appointment-provider bounds are stored through SetProc_Start and SetProc_End.
            if (textBoxApptProviderTo.Text.Length > 4)
                this._reportBuilder.m_dodaRec.SetProc_End(textBoxApptProviderTo.Text.Substring(0, 4));
            else
                this._reportBuilder.m_dodaRec.SetProc_End(textBoxApptProviderTo.Text);

            //Set appointment date range
            if (datePickerApptDateFrom.Enabled)
            {
                // EnableControls enables the pickers in every mode except appointment-patient, so
                // this branch uses the user's range.
                DateTime dateStart = datePickerApptDateFrom.Value;
                DateTime dateEnd = datePickerApptDateTo.Value;

                // Caller overrides: with _printTodaysVisitsOnly false both ends become
                // _tomorrowsDate. With it true and _printTomorrowsVisits true, only the end moves,
                // so a range of today to today becomes today to tomorrow.
                if (!_printTodaysVisitsOnly)
                {
                    dateStart = _tomorrowsDate;
                    dateEnd = _tomorrowsDate;
                }
                else
                {
                    if (_printTomorrowsVisits)
                    {
                        dateEnd = _tomorrowsDate;
                    }
                }

                // Dates are converted with the library date converter before they are stored.
                this._reportBuilder.m_dodaRec.Date_Start = PORep.RALLATODateConverter.ToRallatoDate(dateStart);
                this._reportBuilder.m_dodaRec.Date_End = PORep.RALLATODateConverter.ToRallatoDate(dateEnd);
            }
            else
            {
                // In appointment-patient mode the range is just the appointment's own day.
                this._reportBuilder.m_dodaRec.Date_Start = PORep.RALLATODateConverter.ToRallatoDate(m_apptDate);
                this._reportBuilder.m_dodaRec.Date_End = PORep.RALLATODateConverter.ToRallatoDate(m_apptDate);
            }

            // Each option is stored as 0 or 1 in a record field whose name does not describe it;
            // any reader of the record depends on this exact mapping, so keep it in step when you
            // edit it.
            this._reportBuilder.m_dodaRec.CovTabStart = (Int16)BoolToInt(this.cbDetailedPatInfo.Checked);
            this._reportBuilder.m_dodaRec.Min_Fin_Charge = this.BoolToInt(this.cbPatientsContinuingCare.Checked);
            _reportBuilder.m_dodaRec.CovTabEnd = (Int16)BoolToInt(this.cbPatientAlerts.Checked);
            this._reportBuilder.m_dodaRec.Fin_Charge_Percent = (byte)BoolToInt(this.cbFamilyAlerts.Checked);
            this._reportBuilder.m_dodaRec.flag1 = (byte)BoolToInt(this.cbPatientNotes.Checked);
            this._reportBuilder.m_dodaRec.Last_Pay_Start = BoolToInt(this.cbPatientFirstLineOnly.Checked);
            this._reportBuilder.m_dodaRec.Last_Pay_End = BoolToInt(this.cbReferralInformation.Checked);
            this._reportBuilder.m_dodaRec.Last_Visit_Start = BoolToInt(this.cbAccountInformation.Checked);
            this._reportBuilder.m_dodaRec.Last_Visit_End = BoolToInt(this.cbGuarAccountNote.Checked);
            this._reportBuilder.m_dodaRec.First_Visit_Start = BoolToInt(this.cbGuarFirstLineOnly.Checked);
            this._reportBuilder.m_dodaRec.First_Visit_End = BoolToInt(this.cbTreatmentPlanProcedures.Checked);
            // Stores 1 for "Scheduled for this Appointment" and 0 for "All for Patient", since the
            // two radios always differ after LoadDefaults.
            this._reportBuilder.m_dodaRec.Audit_Trans_Start = BoolToInt(this.radioSchedForThisAppt.Checked);
            this._reportBuilder.m_dodaRec.Audit_Trans_End = BoolToInt(this.cbInsuranceInfo.Checked);

            this._reportBuilder.m_dodaRec.ASAP_Appointment = (byte)this.BoolToInt(this.cbPrimaryDental.Checked);
            // For each insurance line, the checkbox sets whether it appears and the Detailed radio
            // sets Detailed (1) or Brief (0).
            this._reportBuilder.m_dodaRec.Recall_Appointment = (byte)this.BoolToInt(this.radioPrimDentalDetailed.Checked);

            this._reportBuilder.m_dodaRec.Recall_Start = this.BoolToInt(this.cbSecondaryDental.Checked);
            this._reportBuilder.m_dodaRec.Recall_End = this.BoolToInt(this.radioSecDentalDetailed.Checked);

            this._reportBuilder.m_dodaRec.Referral_Start = (byte)this.BoolToInt(this.cbPrimaryMedical.Checked);
            this._reportBuilder.m_dodaRec.Referral_End = (byte)this.BoolToInt(this.radioPrimMedicalDetailed.Checked);
            this._reportBuilder.m_dodaRec.Med_Alerts_Start = (byte)this.BoolToInt(this.cbSecondaryMedical.Checked);
            this._reportBuilder.m_dodaRec.Med_Alerts_End = (byte)BoolToInt(this.radioSecMedicalDetailed.Checked);
            this._reportBuilder.m_dodaRec.Transactions_Start = this.BoolToInt(this.cbFamilyInformation.Checked);

            // SelectedIndex minus one skips the <NONE> item to reach the sorted recall list. Item
            // 0 or no selection (-1) gives a negative index and ID 0; item 3 gives list entry 2.
            Int32 index = comboBoxSelectFirstCC.SelectedIndex - 1;
            int recallId;
            if (index < 0)
                recallId = 0;
            else
                recallId = ((RecallTypeRec)this.m_defaultRecallTypes[index]).Recallid;
            this._reportBuilder.m_dodaRec.Transactions_End = recallId;

            index = comboBoxSelectSecondCC.SelectedIndex - 1;
            if (index < 0)
                recallId = 0;
            else
                recallId = ((RecallTypeRec)this.m_defaultRecallTypes[index]).Recallid;
            this._reportBuilder.m_dodaRec.Balance_Due_Start = recallId;

            index = comboBoxSelectThirdCC.SelectedIndex - 1;
            if (index < 0)
                recallId = 0;
            else
                recallId = ((RecallTypeRec)this.m_defaultRecallTypes[index]).Recallid;
            this._reportBuilder.m_dodaRec.Balance_Due_End = recallId;

            this._reportBuilder.m_dodaRec.Missed_Appointment = (byte)this.BoolToInt(this.cbFutureAppointments.Checked);

            // This persists the record; preview and print make the native call only after it
            // returns.
            _reportBuilder.SaveReportRecord();
        }

        /// <summary>
        /// Loads the appointment only when an ID was given; otherwise the patient and date fields
        /// keep the constructor's starting values.
        /// </summary>
        private void GetPatientInfo()
        {
            if (m_appointmentID != 0)
            {
                m_appointmentRecord = new ApptRecord(m_appointmentID);
            }

            //Set our patient and date
            if ((m_appointmentRecord != null) && (m_appointmentRecord.AppointmentId != 0))
            {
                m_patientID_FromApptBook = m_appointmentRecord.PatientId;

                DateTime recDate = m_appointmentRecord.Date;
                // A DateTime.MinValue date counts as no date, and today is used instead.
                if (recDate == DateTime.MinValue)
                    recDate = DateTime.Today;
                m_apptDate = recDate;
            }
        }

        /// <summary>
        /// Produces the 0/1 values PopulateReportRecord stores for each option.
        /// </summary>
        private Int32 BoolToInt(bool myBool)
        {
            if (myBool)
                return 1;
            else
                return 0;
        }

        /// <summary>
        /// Overload used by the checkbox handlers, the Load handler and patient selection; it never
        /// changes the provider text.
        /// </summary>
        private void EnableControls()
        {
            EnableControls(false);
        }

        /// <summary>
        /// Sets the enabled state of the whole form from the patient radios and the option
        /// checkboxes. With useOldProv true, which happens on patient-radio changes, it also resets
        /// or restores the primary provider range.
        /// </summary>
        private void EnableControls(bool useOldProv)
        {
            //patient selection box
            if (radioUseApptPatient.Checked)
            {
                // Appointment-patient mode fixes both dates to the appointment day and locks the
                // primary provider range, so the report covers that one appointment.
                btnSelectPatient.Enabled = false;

                //appointment date
                groupBoxApptDate.Enabled = false;
                labelApptDateFrom.Enabled = false;
                labelApptDateTo.Enabled = false;
                datePickerApptDateFrom.Enabled = false;
                datePickerApptDateTo.Enabled = false;
                datePickerApptDateFrom.Value = m_apptDate;
                datePickerApptDateTo.Value = m_apptDate;

                //primary providers
                groupBoxPrimaryProv.Enabled = false;
                labelPrimProvFrom.Enabled = false;
                labelPrimProvTo.Enabled = false;
                // radioAllPatients is unchecked in this branch, so on a radio change both primary
                // boxes reset to <ALL>.
                if (useOldProv && !radioAllPatients.Checked)
                    textBoxPrimProvFrom.Text = "<ALL>";
                textBoxPrimProvFrom.Enabled = false;
                if (useOldProv && !radioAllPatients.Checked)
                    textBoxPrimProvTo.Text = "<ALL>";
                textBoxPrimProvTo.Enabled = false;
                btnSelectPrimProvFrom.Enabled = false;
                btnSelectPrimProvTo.Enabled = false;
            }
            else
            {
                groupBoxApptDate.Enabled = true;
                labelApptDateFrom.Enabled = true;
                labelApptDateTo.Enabled = true;
                datePickerApptDateFrom.Enabled = true;
                datePickerApptDateTo.Enabled = true;
                // All-patients mode is the only mode in which the primary provider range can be
                // edited.
                if (radioAllPatients.Checked)
                {
                    btnSelectPatient.Enabled = false;

                    //primary providers
                    groupBoxPrimaryProv.Enabled = true;
                    labelPrimProvFrom.Enabled = true;
                    labelPrimProvTo.Enabled = true;
                    textBoxPrimProvFrom.Enabled = true;
                    textBoxPrimProvTo.Enabled = true;
                    btnSelectPrimProvFrom.Enabled = true;
                    btnSelectPrimProvTo.Enabled = true;

                    // Restores the remembered range. For example, picking provider ranges,
                    // switching to one patient (which resets them to <ALL>) and then back to all
                    // patients brings the picked range back; typed values are not remembered.
                    if (useOldProv && radioAllPatients.Checked)
                    {
                        textBoxPrimProvFrom.Text = this.m_oldProvFrom;
                        textBoxPrimProvTo.Text = this.m_oldProvTo;
                    }
                }
                else
                {
                    // Single-patient mode: the patient picker is enabled and, on radio changes,
                    // the primary range is locked at <ALL>.
                    btnSelectPatient.Enabled = true;
                    groupBoxPrimaryProv.Enabled = false;
                    labelPrimProvFrom.Enabled = false;
                    labelPrimProvTo.Enabled = false;
                    if (useOldProv && !radioAllPatients.Checked)
                        textBoxPrimProvFrom.Text = "<ALL>";
                    textBoxPrimProvFrom.Enabled = false;
                    if (useOldProv && !radioAllPatients.Checked)
                        textBoxPrimProvTo.Text = "<ALL>";
                    textBoxPrimProvTo.Enabled = false;
                    btnSelectPrimProvFrom.Enabled = false;
                    btnSelectPrimProvTo.Enabled = false;

                }
            }

            // Sub-options are enabled only while their parent checkbox is checked.
            this.cbPatientFirstLineOnly.Enabled = this.cbPatientNotes.Checked;
            this.cbGuarFirstLineOnly.Enabled = this.cbGuarAccountNote.Checked;
            this.radioSchedForThisAppt.Enabled = this.cbTreatmentPlanProcedures.Checked;
            this.radioAllForPatient.Enabled = this.cbTreatmentPlanProcedures.Checked;

            // Runs on every call, so the insurance and family sub-controls always follow their
            // parent checkboxes after any change.
            EnableInsuranceInfo(this.cbInsuranceInfo.Checked);
            EnableFamilyInfo(this.cbFamilyInformation.Checked);
        }

        /// <summary>
        /// Works in two passes. First every insurance control follows enable; when enabled, each
        /// Detailed/Brief pair is then narrowed to its own checkbox. With insurance on and Primary
        /// Dental off, that checkbox stays enabled but its two radios are disabled.
        /// </summary>
        private void EnableInsuranceInfo(bool enable)
        {
            this.cbPrimaryDental.Enabled = enable;
            this.radioPrimDentalDetailed.Enabled = enable;
            this.radioPrimDentalBrief.Enabled = enable;

            this.cbSecondaryDental.Enabled = enable;
            this.radioSecDentalDetailed.Enabled = enable;
            this.radioSecDentalBrief.Enabled = enable;

            this.cbPrimaryMedical.Enabled = enable;
            this.radioPrimMedicalDetailed.Enabled = enable;
            this.radioPrimMedicalBrief.Enabled = enable;

            this.cbSecondaryMedical.Enabled = enable;
            this.radioSecMedicalDetailed.Enabled = enable;
            this.radioSecMedicalBrief.Enabled = enable;

            if (enable)
            {
                this.radioPrimDentalDetailed.Enabled = this.cbPrimaryDental.Checked;
                this.radioPrimDentalBrief.Enabled = this.cbPrimaryDental.Checked;
                this.radioSecDentalDetailed.Enabled = this.cbSecondaryDental.Checked;
                this.radioSecDentalBrief.Enabled = this.cbSecondaryDental.Checked;
                this.radioPrimMedicalDetailed.Enabled = this.cbPrimaryMedical.Checked;
                this.radioPrimMedicalBrief.Enabled = this.cbPrimaryMedical.Checked;
                this.radioSecMedicalDetailed.Enabled = this.cbSecondaryMedical.Checked;
                this.radioSecMedicalBrief.Enabled = this.cbSecondaryMedical.Checked;
            }
        }

        /// <summary>
        /// The three CC pickers and their labels are enabled only while family information is
        /// included.
        /// </summary>
        private void EnableFamilyInfo(bool enable)
        {
            this.labelSelectFirstCC.Enabled = enable;
            this.comboBoxSelectFirstCC.Enabled = enable;
            this.labelSelectSecondCC.Enabled = enable;
            this.comboBoxSelectSecondCC.Enabled = enable;
            this.labelSelectThirdCC.Enabled = enable;
            this.comboBoxSelectThirdCC.Enabled = enable;
        }
        #endregion

        #region controls (radio, button)
        /// <summary>
        /// Restores the 32-field defaults string; when nothing is stored, the built-in default
        /// string is used.
        /// </summary>
        private void LoadDefaults()
        {
            try
            {
                System.String strDefaults = string.Empty;

                strDefaults = RegFuncs.GetAppSettingsString("APPTBOOK", "PatVisitForm",
                    "<ALL>,<ALL>,<ALL>,<ALL>,<ALL>,<ALL>," //provider, operatory
                    + "T,T,T,T,T,F,"//left column selctions
                    + "T,T,T,F,T,T,T,T,T,T,T,T,"//right column, first
                    + "T,T,T,T,T,T,0,0,0,T");//right column, second

                // Splitting keeps empty fields so positions stay fixed. A stored string with too
                // few fields throws at the first missing index; the catch below handles it and
                // later controls keep their designer values.
                String[] parse = strDefaults.Split(new string[] { "," }, StringSplitOptions.None);

                // The restored primary range also becomes the range that EnableControls restores
                // in all-patients mode.
                this.m_oldProvFrom = parse[0];
                this.textBoxPrimProvFrom.Text = parse[0];
                this.m_oldProvTo = parse[1];
                this.textBoxPrimProvTo.Text = parse[1];
                this.textBoxApptProviderFrom.Text = parse[2];
                this.textBoxApptProviderTo.Text = parse[3];
                this.textBoxOperatoryFrom.Text = parse[4];
                this.textBoxOperatoryTo.Text = parse[5];

                //date picker settings
                this.datePickerApptDateFrom.CustomFormat = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
                this.datePickerApptDateTo.CustomFormat = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
                // Both pickers start at today because the date range is not among the saved
                // fields.
                this.datePickerApptDateFrom.Value = DateTime.Today;
                this.datePickerApptDateTo.Value = DateTime.Today;


                this.cbDetailedPatInfo.Checked = TFStringToBool(parse[6]);
                this.cbPatientsContinuingCare.Checked = TFStringToBool(parse[7]);
                this.cbPatientAlerts.Checked = TFStringToBool(parse[8]);
                this.cbFamilyAlerts.Checked = TFStringToBool(parse[9]);
                this.cbPatientNotes.Checked = TFStringToBool(parse[10]);
                this.cbPatientFirstLineOnly.Checked = TFStringToBool(parse[11]);
                this.cbReferralInformation.Checked = TFStringToBool(parse[12]);
                this.cbAccountInformation.Checked = TFStringToBool(parse[13]);
                this.cbGuarAccountNote.Checked = TFStringToBool(parse[14]);
                this.cbGuarFirstLineOnly.Checked = TFStringToBool(parse[15]);
                this.cbTreatmentPlanProcedures.Checked = TFStringToBool(parse[16]);
                this.radioSchedForThisAppt.Checked = TFStringToBool(parse[17]);
                // Each radio pair has its partner set explicitly, so exactly one of the pair is
                // checked after restoring.
                radioAllForPatient.Checked = !radioSchedForThisAppt.Checked;
                this.cbInsuranceInfo.Checked = TFStringToBool(parse[18]);

                this.cbPrimaryDental.Checked = TFStringToBool(parse[19]);
                this.radioPrimDentalDetailed.Checked = TFStringToBool(parse[20]);
                this.radioPrimDentalBrief.Checked = !radioPrimDentalDetailed.Checked;
                this.cbSecondaryDental.Checked = TFStringToBool(parse[21]);
                this.radioSecDentalDetailed.Checked = TFStringToBool(parse[22]);
                this.radioSecDentalBrief.Checked = !radioSecDentalDetailed.Checked;
                this.cbPrimaryMedical.Checked = TFStringToBool(parse[23]);
                this.radioPrimMedicalDetailed.Checked = TFStringToBool(parse[24]);
                this.radioPrimMedicalBrief.Checked = !radioPrimMedicalDetailed.Checked;
                this.cbSecondaryMedical.Checked = TFStringToBool(parse[25]);
                this.radioSecMedicalDetailed.Checked = TFStringToBool(parse[26]);
                this.radioSecMedicalBrief.Checked = !radioSecMedicalDetailed.Checked;

                this.cbFamilyInformation.Checked = TFStringToBool(parse[27]);

                int recallId = 0;
                try
                {
                    // A non-numeric field makes Int32.Parse throw and falls back to <NONE>. An ID
                    // not in the list gives -1 from GetRecallIdIndex, which also lands on <NONE>
                    // after adding 1.
                    recallId = Int32.Parse(parse[28]);
                    this.comboBoxSelectFirstCC.SelectedIndex = (GetRecallIdIndex(recallId)) + 1;
                }
                catch
                {
                    this.comboBoxSelectFirstCC.SelectedIndex = 0;
                }

                try
                {
                    recallId = Int32.Parse(parse[29]);
                    this.comboBoxSelectSecondCC.SelectedIndex = (GetRecallIdIndex(recallId)) + 1;
                }
                catch
                {
                    this.comboBoxSelectSecondCC.SelectedIndex = 0;
                }

                try
                {
                    recallId = Int32.Parse(parse[30]);
                    this.comboBoxSelectThirdCC.SelectedIndex = (GetRecallIdIndex(recallId)) + 1;
                }
                catch
                {
                    this.comboBoxSelectThirdCC.SelectedIndex = 0;
                }

                this.cbFutureAppointments.Checked = TFStringToBool(parse[31]);
            }
            catch
            {
                // A failure is only written to the console; the dialog opens with whatever was set
                // before the throw.
                System.Console.WriteLine("unable to populate Patient Visit dialog");
            }
        }

        /// <summary>
        /// Linear search with no early exit, so if two recall types share an ID the later index
        /// wins; returns -1 when none matches.
        /// </summary>
        private int GetRecallIdIndex(int recallId)
        {
            int i;
            int index = -1;
            for (i = 0; i < this.m_defaultRecallTypes.Count; i++)
            {
                if (((RecallTypeRec)this.m_defaultRecallTypes[i]).Recallid == recallId)
                {
                    index = i;
                }
            }
            return index;
        }

        /// <summary>
        /// Writes only when "Save As Default" is checked. Field order must match the indices
        /// LoadDefaults reads: for example, field 17 here is the Scheduled-for-this-Appointment
        /// radio, and LoadDefaults reads it back as parse[17].
        /// </summary>
        private void SaveDefaults()
        {
            if (this.cbSaveAsDefault.Checked)
            {
                string defaults = string.Empty;
                defaults = defaults + this.textBoxPrimProvFrom.Text + ",";
                defaults = defaults + this.textBoxPrimProvTo.Text + ",";
                defaults = defaults + this.textBoxApptProviderFrom.Text + ",";
                defaults = defaults + this.textBoxApptProviderTo.Text + ",";
                defaults = defaults + this.textBoxOperatoryFrom.Text + ",";
                defaults = defaults + this.textBoxOperatoryTo.Text + ",";

                defaults = defaults + BoolToTF(this.cbDetailedPatInfo.Checked) + ",";
                defaults = defaults + BoolToTF(this.cbPatientsContinuingCare.Checked) + ",";
                defaults = defaults + BoolToTF(this.cbPatientAlerts.Checked) + ",";
                defaults = defaults + BoolToTF(this.cbFamilyAlerts.Checked) + ",";
                defaults = defaults + BoolToTF(this.cbPatientNotes.Checked) + ",";
                defaults = defaults + BoolToTF(this.cbPatientFirstLineOnly.Checked) + ",";

                defaults = defaults + BoolToTF(this.cbReferralInformation.Checked) + ",";
                defaults = defaults + BoolToTF(this.cbAccountInformation.Checked) + ",";
                defaults = defaults + BoolToTF(this.cbGuarAccountNote.Checked) + ",";
                defaults = defaults + BoolToTF(this.cbGuarFirstLineOnly.Checked) + ",";
                defaults = defaults + BoolToTF(this.cbTreatmentPlanProcedures.Checked) + ",";
                defaults = defaults + BoolToTF(this.radioSchedForThisAppt.Checked) + ",";
                defaults = defaults + BoolToTF(this.cbInsuranceInfo.Checked) + ",";

                defaults = defaults + BoolToTF(this.cbPrimaryDental.Checked) + ",";
                defaults = defaults + BoolToTF(this.radioPrimDentalDetailed.Checked) + ",";
                defaults = defaults + BoolToTF(this.cbSecondaryDental.Checked) + ",";
                defaults = defaults + BoolToTF(this.radioSecDentalDetailed.Checked) + ",";
                defaults = defaults + BoolToTF(this.cbPrimaryMedical.Checked) + ",";
                defaults = defaults + BoolToTF(this.radioPrimMedicalDetailed.Checked) + ",";
                defaults = defaults + BoolToTF(this.cbSecondaryMedical.Checked) + ",";
                defaults = defaults + BoolToTF(this.radioSecMedicalDetailed.Checked) + ",";
                defaults = defaults + BoolToTF(this.cbFamilyInformation.Checked) + ",";

                // Reverses the combo-index mapping: <NONE> or no selection stores 0, and any other
                // item stores its recall type's ID.
                int index = this.comboBoxSelectFirstCC.SelectedIndex - 1;
                int recallId;
                if (index < 0)
                    recallId = 0;
                else
                    recallId = ((RecallTypeRec)this.m_defaultRecallTypes[index]).Recallid;
                defaults = defaults + recallId.ToString() + ",";

                index = this.comboBoxSelectSecondCC.SelectedIndex - 1;
                if (index < 0)
                    recallId = 0;
                else
                    recallId = ((RecallTypeRec)this.m_defaultRecallTypes[index]).Recallid;
                defaults = defaults + recallId.ToString() + ",";

                index = this.comboBoxSelectThirdCC.SelectedIndex - 1;
                if (index < 0)
                    recallId = 0;
                else
                    recallId = ((RecallTypeRec)this.m_defaultRecallTypes[index]).Recallid;
                defaults = defaults + recallId.ToString() + ",";

                // The last field has no trailing comma, making 32 fields in all (indices 0 to 31).
                defaults = defaults + BoolToTF(this.cbFutureAppointments.Checked);

                // Stored under the same section and key that LoadDefaults reads.
                RegFuncs.WriteAppSettings("APPTBOOK", "PatVisitForm", defaults, false);
            }
        }

        /// <summary>
        /// Checks the ranges in a fixed order: primary providers, appointment providers, then
        /// operatories. Each group checks both bounds and then From against To, and the first
        /// failure skips everything after it. One "Invalid Range" message covers any of these, and
        /// the date range is checked only after all of them pass.
        /// </summary>
        private bool RunErrorChecking()
        {
            bool isValidEntry = true;

            if (isValidEntry)
            {
                isValidEntry = ErrorChecking.CheckProvider(this.textBoxPrimProvFrom);
                if (isValidEntry)
                {
                    isValidEntry = ErrorChecking.CheckProvider(this.textBoxPrimProvTo);
                    if (isValidEntry)
                    {
                        isValidEntry = ErrorChecking.CheckFromTo(this.textBoxPrimProvFrom, this.textBoxPrimProvTo);
                    }
                }
            }

            if (isValidEntry)
            {
                isValidEntry = ErrorChecking.CheckProvider(this.textBoxApptProviderFrom);
                if (isValidEntry)
                {
                    isValidEntry = ErrorChecking.CheckProvider(this.textBoxApptProviderTo);
                    if (isValidEntry)
                    {
                        isValidEntry = ErrorChecking.CheckFromTo(this.textBoxApptProviderFrom, this.textBoxApptProviderTo);
                    }
                }
            }
            if (isValidEntry)
            {
                // Operatory bounds are checked against the list loaded in the constructor.
                isValidEntry = ErrorChecking.CheckOperatory(textBoxOperatoryFrom, m_operatoryRecords);
                if (isValidEntry)
                {
                    isValidEntry = ErrorChecking.CheckOperatory(textBoxOperatoryTo, m_operatoryRecords);
                    if (isValidEntry)
                    {
                        isValidEntry = ErrorChecking.CheckFromTo(textBoxOperatoryFrom, textBoxOperatoryTo);
                    }
                }
            }
            if (!isValidEntry)
            {
                System.Windows.Forms.MessageBox.Show("Invalid Range", "Pelnero Dental Systems", System.Windows.Forms.MessageBoxButtons.OK);
            }

            if (isValidEntry)
            {
                // Date problems get their own message, separate from the range message above.
                isValidEntry = ErrorChecking.CheckDates(this.datePickerApptDateFrom, this.datePickerApptDateTo);
                if (!isValidEntry)
                {
                    System.Windows.Forms.MessageBox.Show("Invalid Date Range", "Pelnero Dental Systems", System.Windows.Forms.MessageBoxButtons.OK);
                    //works arround a bug in Framework v1.01 that causes the to dates to get lost
                    System.Windows.Forms.SendKeys.Send("{RIGHT}");
                }
            }

            // A false result stops preview, print and batch before defaults are saved or a record
            // is written.
            return isValidEntry;
        }

        /// <summary>
        /// Produces the T/F flags used in the saved defaults string.
        /// </summary>
        private string BoolToTF(bool boolToConvert)
        {
            if (boolToConvert)
                return "T";
            return "F";
        }

        private bool TFStringToBool(string TFString)
        {
            // Case-insensitive: "t" and "T" give true; anything else, including "F", "0" or an
            // empty field, gives false.
            if (string.Compare(TFString, "T", true) == 0)
                return true;
            return false;
        }

        /// <summary>
        /// Puts &lt;NONE&gt; first in each combo, then the sorted recall names in the same order in
        /// all three, so combo index equals list index plus 1.
        /// </summary>
        private void FillCCDropdowns()
        {
            //Populate combo boxes
            this.comboBoxSelectFirstCC.Items.Add("<NONE>");
            this.comboBoxSelectSecondCC.Items.Add("<NONE>");
            this.comboBoxSelectThirdCC.Items.Add("<NONE>");
            // Sorting reorders the shared collection that PopulateReportRecord, SaveDefaults and
            // GetRecallIdIndex index into, so it must happen before any of them run.
            this.m_defaultRecallTypes.Sort();
            foreach (RecallTypeRec type in this.m_defaultRecallTypes)
            {
                this.comboBoxSelectFirstCC.Items.Add(type.Name);
                this.comboBoxSelectSecondCC.Items.Add(type.Name);
                this.comboBoxSelectThirdCC.Items.Add(type.Name);
            }
        }

        /// <summary>
        /// Close also saves defaults when "Save As Default" is checked, but builds no report.
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            SaveDefaults();
            this.Close();
        }

        private void btnSelectPatient_Click(object sender, System.EventArgs e)
        {
            ulong PatientNum = 0;
            string patName = string.Empty;

            // PatientNum stays 0 when the user cancels, and then nothing on the form changes.
            Rallato.Shared.Forms.SelectPatientForm.LaunchSimpleDlg(this, ref PatientNum, ref patName);
            if (PatientNum != 0)
            {
                textBoxPatient.Text = patName;
                m_previousTextBoxPatient = textBoxPatient.Text;
                m_selectedPatientID = (Int32)PatientNum;

                // Refreshes the enabled state after a pick; the provider boxes are left as they
                // are.
                EnableControls();
            }
        }

        /// <summary>
        /// Opens the provider picker seeded with the current ID. It returns the picked ID on
        /// SelectAll or UserSelectOK and otherwise returns currentProviderId, so a cancelled pick
        /// leaves the box unchanged. Inactive providers are excluded, and secondary providers are
        /// included only on request.
        /// </summary>
        private string GetProviderIdFormUser(string currentProviderId, bool includeSecondaryProviders)
        {
            Provider prov = new Provider(currentProviderId);
            UsersFilter filter = new UsersFilter();
            filter.PrimaryProviders = true;
            filter.SecondaryProviders = includeSecondaryProviders;
            filter.IncludeInactived = false;
            Rallato.Shared.Forms.SelectProviderForm.EProvSelectResult result = Rallato.Shared.Forms.SelectProviderForm.Launch(ref prov, filter, EProvListMultiSelect.ProvsAndGroups);
            if (result == Rallato.Shared.Forms.SelectProviderForm.EProvSelectResult.SelectAll
                || result == Rallato.Shared.Forms.SelectProviderForm.EProvSelectResult.UserSelectOK)
            {
                return prov.ProviderId;
            }
            else
            {
                return currentProviderId;
            }
        }

        private void BtnSelectPrimProvFrom_Click(object sender, System.EventArgs e)
        {
            this.textBoxPrimProvFrom.Text = this.GetProviderIdFormUser(this.textBoxPrimProvFrom.Text, false);
            // Remembered so EnableControls can restore it when the user returns to all patients.
            this.m_oldProvFrom = textBoxPrimProvFrom.Text;
        }

        private void BtnSelectPrimProvTo_Click(object sender, System.EventArgs e)
        {
            this.textBoxPrimProvTo.Text = this.GetProviderIdFormUser(this.textBoxPrimProvTo.Text, false);
            this.m_oldProvTo = textBoxPrimProvTo.Text;
        }

        private void BtnSelectApptProvFrom_Click(object sender, System.EventArgs e)
        {
            // Unlike the primary range, the appointment-provider pickers also list secondary
            // providers.
            this.textBoxApptProviderFrom.Text = this.GetProviderIdFormUser(this.textBoxApptProviderFrom.Text, true);
        }

        private void BtnSelectApptProvTo_Click(object sender, System.EventArgs e)
        {
            this.textBoxApptProviderTo.Text = this.GetProviderIdFormUser(this.textBoxApptProviderTo.Text, true);
        }

        private void BtnSelectOperatoryFrom_Click(object sender, System.EventArgs e)
        {
            string operatoryId = null;
            // The box changes only on OK; on any other result the text stays as it was.
            if (SelectOperatoryForm.Launch(textBoxOperatoryFrom.Text, ref operatoryId) == DialogResult.OK)
            {
                textBoxOperatoryFrom.Text = operatoryId;
            }
        }

        private void BtnSelectOperatoryTo_Click(object sender, System.EventArgs e)
        {
            string operatoryId = null;
            if (SelectOperatoryForm.Launch(this.textBoxOperatoryTo.Text, ref operatoryId) == DialogResult.OK)
            {
                this.textBoxOperatoryTo.Text = operatoryId;
            }
        }

        /// <summary>
        /// Shared by all three patient radios. A switch fires CheckedChanged on both the radio
        /// losing the check and the one gaining it, so this can run twice; each call reads the
        /// current Checked states.
        /// </summary>
        private void RadioUseApptPatient_CheckedChanged(object sender, System.EventArgs e)
        {
            EnableControls(true);
        }

        private void EnableControls_CheckedChanged(object sender, System.EventArgs e)
        {
            EnableControls();
        }

        /// <summary>
        /// Only an empty box becomes &lt;ALL&gt; when focus leaves; a box holding spaces keeps
        /// them.
        /// </summary>
        private void IfBlankChangeToAll(System.Windows.Forms.TextBox tBox)
        {
            if (tBox.Text.Length == 0)
                tBox.Text = "<ALL>";
        }

        private void TextBoxPrimProvFrom_Leave(object sender, System.EventArgs e)
        {
            IfBlankChangeToAll(textBoxPrimProvFrom);
        }

        private void TextBoxPrimProvTo_Leave(object sender, System.EventArgs e)
        {
            IfBlankChangeToAll(textBoxPrimProvTo);
        }

        private void TextBoxApptProviderFrom_Leave(object sender, System.EventArgs e)
        {
            IfBlankChangeToAll(textBoxApptProviderFrom);
        }

        private void TextBoxApptProviderTo_Leave(object sender, System.EventArgs e)
        {
            IfBlankChangeToAll(textBoxApptProviderTo);
        }

        private void TextBoxOperatoryFrom_Leave(object sender, System.EventArgs e)
        {
            IfBlankChangeToAll(textBoxOperatoryFrom);
        }

        private void TextBoxOperatoryTo_Leave(object sender, System.EventArgs e)
        {
            IfBlankChangeToAll(textBoxOperatoryTo);
        }
        #endregion


    }
}
