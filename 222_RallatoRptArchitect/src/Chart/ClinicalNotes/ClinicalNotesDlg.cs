/*
 * Shows a fixed modal dialog that collects the options for printing clinical notes: a date range,
 * a patient scope, the providers and three privacy flags. The caller's choices come back through
 * the read-only properties and the query methods. The constructor adjusts the privacy label for
 * the practice's region, stores the given patient and fills the provider list. Load then selects
 * Current Patient, and the Range radio's handler switches the From/To name controls on or off. OK
 * checks the date range and the order of the names, and closes only when both pass.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.Misc;
using Rallato.Shared;
using Rallato.Shared.Forms;
using Rallato.Shared.Nondb;
using Rallato.Shared.Legacy;
using Rallato.Controls;
using System.Data;
using Rallato.Controls.Core;
using CrystalDecisions.Shared;
using CrystalDecisions.CrystalReports.Engine;
using Rallato.Controls.Core.Buttons;
using Rallato.POAssist;
using Rallato.RptArchitect;
using Rallato.Common;
using Pelnero.Common.Helpers;

namespace Rallato.RptArchitect.Chart.ClinicalNotes
{
	public class ClinicalNotesDlg : System.Windows.Forms.Form
	{
		#region [ Designer ]

		private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
		private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox6;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor CheckBoxPatientBirthday;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor CheckBoxPatChartNumber;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor CheckBoxPatientSSN;
		private Infragistics.Win.Misc.UltraButton OkButton;
		private Infragistics.Win.Misc.UltraButton BtnCancel;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor editPatientTo;
		private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox7;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor editPatientFrom;
		private Infragistics.Win.Misc.UltraLabel LabelPatTo;
		private Infragistics.Win.Misc.UltraLabel LabelPatFrom;
		private System.Windows.Forms.RadioButton radioCurrentFamily;
		private System.Windows.Forms.RadioButton radioCurrentPatient;
		private System.Windows.Forms.RadioButton radioPatientRange;
		private Rallato.Controls.RallatoDateRangePickerControl rallatoDateRangePickerControl1;
		private Rallato.Controls.Core.Buttons.CheveronButton ButtonSelectPatFrom;
		private Rallato.Controls.Core.Buttons.CheveronButton ButtonSelectPatTo;
		private CachedProgNotesReport cachedProgNotesReport1;
		private SelectProviderList selectProvControl;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Both fields are overwritten with the constructor's patient, so these new instances are
		/// never returned; clearMemory later sets them to null.
		/// </summary>
		Patient _selectedPatientFrom = new Patient();
		Patient _selectedPatientTo = new Patient();

		public ClinicalNotesDlg(Patient pat)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // Regions other than USA and Canada keep the designer's SSN caption.
            switch (RallatoSysCache.Practice.BusinessRegion)
            {
                case EBusinessRuleRegion.USA:
                    CheckBoxPatientSSN.Text = "Hide Patient Vet";
                    break;
                case EBusinessRuleRegion.Canada:
                    CheckBoxPatientSSN.Text = "Hide Patient SIN";
                    break;
                case EBusinessRuleRegion.Undefined:                    
                default:
                    break;
            }

			// From and To both hold the same patient; names picked or typed into the range boxes
			// change only the text boxes, never these fields.
			_selectedPatientFrom = pat;
			_selectedPatientTo = pat;

			// This has to run after InitializeComponent, because that is where selectProvControl
			// is created.
			selectProvControl.Populate();

			InitializeVoice();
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

		/// <summary>
		/// After this call, FromPatient and ToPatient return null.
		/// </summary>
		public void clearMemory()
		{
			_selectedPatientFrom = null;
			_selectedPatientTo = null;
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
			this.rallatoDateRangePickerControl1 = new Rallato.Controls.RallatoDateRangePickerControl();
			this.ultraGroupBox6 = new Infragistics.Win.Misc.UltraGroupBox();
			this.CheckBoxPatientBirthday = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.CheckBoxPatChartNumber = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.CheckBoxPatientSSN = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.OkButton = new Infragistics.Win.Misc.UltraButton();
			this.BtnCancel = new Infragistics.Win.Misc.UltraButton();
			this.editPatientTo = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ultraGroupBox7 = new Infragistics.Win.Misc.UltraGroupBox();
			this.ButtonSelectPatTo = new Rallato.Controls.Core.Buttons.CheveronButton();
			this.ButtonSelectPatFrom = new Rallato.Controls.Core.Buttons.CheveronButton();
			this.radioPatientRange = new System.Windows.Forms.RadioButton();
			this.radioCurrentFamily = new System.Windows.Forms.RadioButton();
			this.radioCurrentPatient = new System.Windows.Forms.RadioButton();
			this.editPatientFrom = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.LabelPatTo = new Infragistics.Win.Misc.UltraLabel();
			this.LabelPatFrom = new Infragistics.Win.Misc.UltraLabel();
			this.selectProvControl = new Rallato.Controls.SelectProviderList();
			this.cachedProgNotesReport1 = new CachedProgNotesReport();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
			this.ultraGroupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox6)).BeginInit();
			this.ultraGroupBox6.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.editPatientTo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox7)).BeginInit();
			this.ultraGroupBox7.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.editPatientFrom)).BeginInit();
			this.SuspendLayout();
			// 
			// ultraGroupBox1
			// 
			this.ultraGroupBox1.Controls.Add(this.rallatoDateRangePickerControl1);
			this.ultraGroupBox1.Location = new System.Drawing.Point(8, 8);
			this.ultraGroupBox1.Name = "ultraGroupBox1";
			this.ultraGroupBox1.Size = new System.Drawing.Size(312, 79);
			this.ultraGroupBox1.TabIndex = 0;
			this.ultraGroupBox1.Text = "Date Range";
			// 
			// rallatoDateRangePickerControl1
			// 
			this.rallatoDateRangePickerControl1.FromDate = new System.DateTime(((long)(0)));
			this.rallatoDateRangePickerControl1.Location = new System.Drawing.Point(2, 19);
			this.rallatoDateRangePickerControl1.Name = "rallatoDateRangePickerControl1";
			this.rallatoDateRangePickerControl1.Size = new System.Drawing.Size(300, 47);
			this.rallatoDateRangePickerControl1.TabIndex = 2;
			this.rallatoDateRangePickerControl1.ToDate = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
			// 
			// ultraGroupBox6
			// 
			this.ultraGroupBox6.Controls.Add(this.CheckBoxPatientBirthday);
			this.ultraGroupBox6.Controls.Add(this.CheckBoxPatChartNumber);
			this.ultraGroupBox6.Controls.Add(this.CheckBoxPatientSSN);
			this.ultraGroupBox6.Location = new System.Drawing.Point(10, 243);
			this.ultraGroupBox6.Name = "ultraGroupBox6";
			this.ultraGroupBox6.Size = new System.Drawing.Size(310, 103);
			this.ultraGroupBox6.TabIndex = 8;
			this.ultraGroupBox6.Text = "Pa&tient Privacy";
			// 
			// CheckBoxPatientBirthday
			// 
			this.CheckBoxPatientBirthday.Location = new System.Drawing.Point(11, 75);
			this.CheckBoxPatientBirthday.Name = "CheckBoxPatientBirthday";
			this.CheckBoxPatientBirthday.Size = new System.Drawing.Size(160, 20);
			this.CheckBoxPatientBirthday.TabIndex = 2;
			this.CheckBoxPatientBirthday.Text = "Hide Patient Birthday";
			// 
			// CheckBoxPatChartNumber
			// 
			this.CheckBoxPatChartNumber.Location = new System.Drawing.Point(11, 48);
			this.CheckBoxPatChartNumber.Name = "CheckBoxPatChartNumber";
			this.CheckBoxPatChartNumber.Size = new System.Drawing.Size(160, 20);
			this.CheckBoxPatChartNumber.TabIndex = 1;
			this.CheckBoxPatChartNumber.Text = "Hide Patient Chart Number";
			// 
			// CheckBoxPatientSSN
			// 
			this.CheckBoxPatientSSN.Location = new System.Drawing.Point(11, 22);
			this.CheckBoxPatientSSN.Name = "CheckBoxPatientSSN";
			this.CheckBoxPatientSSN.Size = new System.Drawing.Size(120, 20);
			this.CheckBoxPatientSSN.TabIndex = 0;
			this.CheckBoxPatientSSN.Text = "Hide Patient SSN";
			// 
			// OkButton
			// 
			this.OkButton.Location = new System.Drawing.Point(434, 323);
			this.OkButton.Name = "OkButton";
			this.OkButton.Size = new System.Drawing.Size(75, 23);
			this.OkButton.TabIndex = 9;
			this.OkButton.Text = "OK";
			this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
			// 
			// BtnCancel
			// 
			this.BtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.BtnCancel.Location = new System.Drawing.Point(527, 323);
			this.BtnCancel.Name = "BtnCancel";
			this.BtnCancel.Size = new System.Drawing.Size(75, 23);
			this.BtnCancel.TabIndex = 10;
			this.BtnCancel.Text = "Cancel";
			this.BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
			// 
			// editPatientTo
			// 
			this.editPatientTo.Location = new System.Drawing.Point(66, 116);
			this.editPatientTo.Name = "editPatientTo";
			this.editPatientTo.Size = new System.Drawing.Size(194, 21);
			this.editPatientTo.TabIndex = 4;
			this.editPatientTo.Text = "<ALL>";
			this.editPatientTo.Leave += new System.EventHandler(this.editPatientTo_Leave);
			// 
			// ultraGroupBox7
			// 
			this.ultraGroupBox7.Controls.Add(this.ButtonSelectPatTo);
			this.ultraGroupBox7.Controls.Add(this.ButtonSelectPatFrom);
			this.ultraGroupBox7.Controls.Add(this.radioPatientRange);
			this.ultraGroupBox7.Controls.Add(this.radioCurrentFamily);
			this.ultraGroupBox7.Controls.Add(this.radioCurrentPatient);
			this.ultraGroupBox7.Controls.Add(this.editPatientTo);
			this.ultraGroupBox7.Controls.Add(this.editPatientFrom);
			this.ultraGroupBox7.Controls.Add(this.LabelPatTo);
			this.ultraGroupBox7.Controls.Add(this.LabelPatFrom);
			this.ultraGroupBox7.Location = new System.Drawing.Point(8, 90);
			this.ultraGroupBox7.Name = "ultraGroupBox7";
			this.ultraGroupBox7.Size = new System.Drawing.Size(312, 150);
			this.ultraGroupBox7.TabIndex = 11;
			this.ultraGroupBox7.Text = "Select &Patient";
			// 
			// ButtonSelectPatTo
			// 
			this.ButtonSelectPatTo.Enabled = false;
			this.ButtonSelectPatTo.Location = new System.Drawing.Point(269, 114);
			this.ButtonSelectPatTo.MaximumSize = new System.Drawing.Size(64, 64);
			this.ButtonSelectPatTo.MinimumSize = new System.Drawing.Size(15, 15);
			this.ButtonSelectPatTo.Name = "ButtonSelectPatTo";
			this.ButtonSelectPatTo.Size = new System.Drawing.Size(24, 24);
			this.ButtonSelectPatTo.TabIndex = 10;
			this.ButtonSelectPatTo.Click += new System.EventHandler(this.ButtonSelectPatTo_Click);
			// 
			// ButtonSelectPatFrom
			// 
			this.ButtonSelectPatFrom.Enabled = false;
			this.ButtonSelectPatFrom.Location = new System.Drawing.Point(269, 90);
			this.ButtonSelectPatFrom.MaximumSize = new System.Drawing.Size(64, 64);
			this.ButtonSelectPatFrom.MinimumSize = new System.Drawing.Size(15, 15);
			this.ButtonSelectPatFrom.Name = "ButtonSelectPatFrom";
			this.ButtonSelectPatFrom.Size = new System.Drawing.Size(24, 24);
			this.ButtonSelectPatFrom.TabIndex = 9;
			this.ButtonSelectPatFrom.Click += new System.EventHandler(this.ButtonSelectPatFrom_Click);
			// 
			// radioPatientRange
			// 
			this.radioPatientRange.AutoSize = true;
			this.radioPatientRange.Location = new System.Drawing.Point(8, 67);
			this.radioPatientRange.Name = "radioPatientRange";
			this.radioPatientRange.Size = new System.Drawing.Size(184, 17);
			this.radioPatientRange.TabIndex = 8;
			this.radioPatientRange.TabStop = true;
			this.radioPatientRange.Text = "Range of Patients (by Last Name)";
			this.radioPatientRange.UseVisualStyleBackColor = true;
			this.radioPatientRange.CheckedChanged += new System.EventHandler(this.radioPatientRange_CheckedChanged);
			// 
			// radioCurrentFamily
			// 
			this.radioCurrentFamily.AutoSize = true;
			this.radioCurrentFamily.Location = new System.Drawing.Point(8, 44);
			this.radioCurrentFamily.Name = "radioCurrentFamily";
			this.radioCurrentFamily.Size = new System.Drawing.Size(206, 17);
			this.radioCurrentFamily.TabIndex = 7;
			this.radioCurrentFamily.TabStop = true;
			this.radioCurrentFamily.Text = "All Members of Current Patient\'s Family";
			this.radioCurrentFamily.UseVisualStyleBackColor = true;
			// 
			// radioCurrentPatient
			// 
			this.radioCurrentPatient.AutoSize = true;
			this.radioCurrentPatient.Location = new System.Drawing.Point(8, 20);
			this.radioCurrentPatient.Name = "radioCurrentPatient";
			this.radioCurrentPatient.Size = new System.Drawing.Size(95, 17);
			this.radioCurrentPatient.TabIndex = 6;
			this.radioCurrentPatient.TabStop = true;
			this.radioCurrentPatient.Text = "Current Patient";
			this.radioCurrentPatient.UseVisualStyleBackColor = true;
			// 
			// editPatientFrom
			// 
			this.editPatientFrom.Location = new System.Drawing.Point(66, 91);
			this.editPatientFrom.Name = "editPatientFrom";
			this.editPatientFrom.Size = new System.Drawing.Size(194, 21);
			this.editPatientFrom.TabIndex = 1;
			this.editPatientFrom.Text = "<ALL>";
			this.editPatientFrom.Leave += new System.EventHandler(this.editPatientFrom_Leave);
			// 
			// LabelPatTo
			// 
			appearance1.TextHAlignAsString = "Left";
			appearance1.TextVAlignAsString = "Bottom";
			this.LabelPatTo.Appearance = appearance1;
			this.LabelPatTo.Location = new System.Drawing.Point(26, 116);
			this.LabelPatTo.Name = "LabelPatTo";
			this.LabelPatTo.Size = new System.Drawing.Size(40, 16);
			this.LabelPatTo.TabIndex = 3;
			this.LabelPatTo.Text = "To:";
			// 
			// LabelPatFrom
			// 
			appearance2.TextHAlignAsString = "Left";
			appearance2.TextVAlignAsString = "Bottom";
			this.LabelPatFrom.Appearance = appearance2;
			this.LabelPatFrom.Location = new System.Drawing.Point(26, 92);
			this.LabelPatFrom.Name = "LabelPatFrom";
			this.LabelPatFrom.Size = new System.Drawing.Size(40, 16);
			this.LabelPatFrom.TabIndex = 0;
			this.LabelPatFrom.Text = "From:";
			// 
			// selectProvControl
			// 
			this.selectProvControl.AllowInactive = false;
			this.selectProvControl.GroupBoxTitle = "Select Provider";
			this.selectProvControl.Location = new System.Drawing.Point(326, 8);
			this.selectProvControl.MetaData = null;
			this.selectProvControl.MultiSelectType = Rallato.Controls.EProvListMultiSelect.MultiSelectAllChecked;
			this.selectProvControl.Name = "selectProvControl";
			this.selectProvControl.SelectedProvider = null;
			this.selectProvControl.SelectedProviders = new Rallato.POAssist.Provider[0];
			this.selectProvControl.ShowOnlyProvidersWithPhone = false;
			this.selectProvControl.Size = new System.Drawing.Size(285, 314);
			this.selectProvControl.TabIndex = 0;
			this.selectProvControl.UsersFilter = null;
			// 
			// cachedProgNotesReport1
			// 
			this.cachedProgNotesReport1.CacheTimeOut = System.TimeSpan.Parse("02:10:00");
			this.cachedProgNotesReport1.IsCacheable = true;
			this.cachedProgNotesReport1.ShareDBLogonInfo = false;
			// 
			// ClinicalNotesDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(614, 357);
			this.ControlBox = false;
			this.Controls.Add(this.BtnCancel);
			this.Controls.Add(this.OkButton);
			this.Controls.Add(this.ultraGroupBox6);
			this.Controls.Add(this.selectProvControl);
			this.Controls.Add(this.ultraGroupBox7);
			this.Controls.Add(this.ultraGroupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ClinicalNotesDlg";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Print Clinical Notes";
			this.Load += new System.EventHandler(this.ClinicalNotesDlg_Load);
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
			this.ultraGroupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox6)).EndInit();
			this.ultraGroupBox6.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.editPatientTo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox7)).EndInit();
			this.ultraGroupBox7.ResumeLayout(false);
			this.ultraGroupBox7.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.editPatientFrom)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#endregion

		public DateTime DateFrom
		{
			get { return rallatoDateRangePickerControl1.FromDate; }
		}

		/// <summary>
		/// The designer sets FromDate to new DateTime(0), which equals DateTime.MinValue, so an
		/// untouched picker reports all dates here.
		/// </summary>
		public bool DateFromAllDates
		{
			get { return rallatoDateRangePickerControl1.FromDate == DateTime.MinValue; }
		}

		public DateTime DateTo
		{
			get { return rallatoDateRangePickerControl1.ToDate; }
		}

		public bool DateToAllDates
		{
			get { return rallatoDateRangePickerControl1.ToDate == DateTime.MaxValue; }
		}

		public Provider[] SelectedProviders
		{
			get{ return this.selectProvControl.SelectedProviders;}
		}

		public bool AllProvidersSelected
		{
			get { return this.selectProvControl.AllSelected; }
		}

		public bool HidePatientSSN
		{
			get { return CheckBoxPatientSSN.Checked; }
			set { CheckBoxPatientSSN.Checked = value; }
		}

		public bool HidePatChartNumber
		{
			get { return CheckBoxPatChartNumber.Checked; }
			set { CheckBoxPatChartNumber.Checked = value; }
		}

		public bool HidePatientBirthday
		{
			get { return CheckBoxPatientBirthday.Checked; }
			set { CheckBoxPatientBirthday.Checked = value; }
		}

		#region [ Events ]

        /// <summary>
        /// Each failed check returns without setting DialogResult, so the dialog stays open with
        /// focus on the field at fault.
        /// </summary>
        internal void OkButton_Click(object sender, System.EventArgs e)
        {
            if (!rallatoDateRangePickerControl1.IsValidRange)
            {
                RallatoMessageBox.Show(StringManager.GetString("Invalid Range"), StringManager.GetString("ErrorMessageBoxTitle"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                rallatoDateRangePickerControl1.Focus();
                return;
            }

            // The comparisons are case-insensitive, so the order check is skipped if either box
            // holds this marker in any casing.
            string allString = StringManager.GetString("AllString");

            //if patient range is selected
            //and the to name is not all
            if (this.radioPatientRange.Checked 
                && string.Compare(this.editPatientTo.Text, allString, true) != 0 
                && string.Compare(this.editPatientFrom.Text, allString, true) != 0 
                && string.Compare(this.editPatientFrom.Text,this.editPatientTo.Text, true) > 0)
            {
                RallatoMessageBox.Show(StringManager.GetString("Invalid Range"), StringManager.GetString("ErrorMessageBoxTitle"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                this.editPatientFrom.Focus();
                return;
            }

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

		/// <summary>
		/// The designer also sets this button's DialogResult to Cancel.
		/// </summary>
		internal void BtnCancel_Click(System.Object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		#endregion

		#region [ Voice ]

		/// <summary>
		/// The dialog's grammar is loaded whenever it is activated and unloaded on deactivation, so
		/// voice commands apply only while it has focus; none of this is wired if the provider is
		/// not initialized.
		/// </summary>
		private void InitializeVoice()
		{
			BRIVINO.Interfaces.Voice.IVoiceProvider voice = VoiceDynLoad.vp;
			if( voice.VoiceIsInitialized() )
			{
				ClinicalNotesDlgVoice voiceclass = new ClinicalNotesDlgVoice();
				voiceclass.InjectVoiceSend( voice );
				voiceclass.InjectClinicalNotesDlg( this );
				Activated += new EventHandler( voiceclass.SendVocab );
				this.Deactivate += new EventHandler( voiceclass.UnloadVocab );
			}
		}

		#endregion

		/// <summary>
		/// Outside range mode, or when the box is empty, this returns the all marker whatever the
		/// box shows; for example, a box reading "Smith" with Current Patient checked still yields
		/// the marker.
		/// </summary>
		public string PatientNameFrom
		{
			get
			{
				string str = string.Empty;
				if ( editPatientFrom != null )
				{
					str = editPatientFrom.Text;
				}
				if (str.Length < 1 || !this.radioPatientRange.Checked)
				{
					str = StringManager.GetString("AllString");
				}
				return str;

			}
		}

		public string PatientNameTo
		{
			get
			{
				string str = string.Empty;
				if ( editPatientTo != null )
				{
					str = editPatientTo.Text;
				}
				if (str.Length < 1 || !this.radioPatientRange.Checked)
				{
					str = StringManager.GetString("AllString");
				}
				return str;
			}
		}

		/// <summary>
		/// Only the display name in Name_LFM is copied into the box; if the picker is cancelled,
		/// the text stays as it was.
		/// </summary>
		private void ButtonSelectPatFrom_Click(object sender, System.EventArgs e)
		{
			bool HasSelectedPatient = false;
			Patient Pat = null;

			SelectPatientForm.Launch(this, ref Pat, ref HasSelectedPatient, Password.GetLoggedUserId(),EPelneroModule.Chart);
			if(HasSelectedPatient)
			{
				this.editPatientFrom.Text = Pat.Name_LFM;
			}
			
			Pat = null;
		}

		private void ButtonSelectPatTo_Click(object sender, System.EventArgs e)
		{
			bool HasSelectedPatient = false;
			Patient Pat = null;

			SelectPatientForm.Launch(this, ref Pat, ref HasSelectedPatient, Password.GetLoggedUserId(),EPelneroModule.Chart);
			if(HasSelectedPatient)
			{
				this.editPatientTo.Text = Pat.Name_LFM;
			}
			
			Pat = null;
		}

		public Patient FromPatient()
		{
			return this._selectedPatientFrom;
		}

		public Patient ToPatient()
		{
			return this._selectedPatientTo;
		}

		public bool CurrentPatient()
		{
			return this.radioCurrentPatient.Checked;
		}

		public bool CurrentFamily()
		{
			return this.radioCurrentFamily.Checked;
		}

		public bool RangeOfPatients()
		{
			return this.radioPatientRange.Checked;
		}

		/// <summary>
		/// Checking Current Patient leaves the range controls disabled until the Range radio is
		/// chosen.
		/// </summary>
		private void ClinicalNotesDlg_Load(object sender, System.EventArgs e)
		{
			this.radioCurrentPatient.Checked = true;
			SetControlsEnabled();

			if (this._selectedPatientFrom != null
				&& this._selectedPatientFrom.IsValid)
			{
				this.editPatientFrom.Text = StringManager.GetString("AllString");
				this.editPatientTo.Text = StringManager.GetString("AllString");
			}
		}

		/// <summary>
		/// Only this radio has a handler, but unchecking it also raises CheckedChanged, so choosing
		/// either of the other two radios still disables the range controls.
		/// </summary>
		private void radioPatientRange_CheckedChanged(object sender, System.EventArgs e)
		{
			SetControlsEnabled();
		}

		private void SetControlsEnabled()
		{
			this.LabelPatFrom.Enabled = this.radioPatientRange.Checked;
			this.LabelPatTo.Enabled = this.radioPatientRange.Checked;

			this.editPatientFrom.Enabled = this.radioPatientRange.Checked;
			this.editPatientTo.Enabled = this.radioPatientRange.Checked;

			this.ButtonSelectPatFrom.Enabled = this.radioPatientRange.Checked;
			this.ButtonSelectPatTo.Enabled = this.radioPatientRange.Checked;
		}

		/// <summary>
		/// An empty box reverts to the all marker, so both the OK check and PatientNameFrom treat
		/// it as unbounded.
		/// </summary>
		private void editPatientFrom_Leave(object sender, System.EventArgs e)
		{
			if (this.editPatientFrom.Text.Length < 1)
			{
				this.editPatientFrom.Text = StringManager.GetString("AllString");
			}
		}

		private void editPatientTo_Leave(object sender, System.EventArgs e)
		{
			if (this.editPatientTo.Text.Length < 1)
			{
				this.editPatientTo.Text = StringManager.GetString("AllString");
			}
		}
		
	}
}
