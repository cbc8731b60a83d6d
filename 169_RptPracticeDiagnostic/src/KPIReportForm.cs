/*
 * Collects the options for the Practice Advisor KPI report in a themed dialog, and keeps each
 * edited control mirrored into the currently selected KPIOption theme. The constructor builds the
 * controls and attaches data providers to the dentist, hygienist, billing type and continuing care
 * lists. ApplyThemeToDialog copies a theme's values into the controls. The change handlers then
 * write each edited value back through CurrentKPIOption, and the _ignoreSelectionChanges flag
 * keeps list events from writing back while a theme is being loaded. DoValidation enables the OK
 * (Preview) button only when at least one report section and at least one provider are selected.
 * SetNonThemeOptions copies the date, the list selections and the section-gated detail flags into
 * a caller's KPIOption.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using Rallato.SettingsEngine;
using Rallato.SettingsEngine.Themes;
using Rallato.Controls.Core.DataProviders;
using Rallato.Common.Enumerations;
using Rallato.Controls.Core.Extensions;
using Rallato.Common.Helpers;
using Rallato.Common.Interfaces.Settings;
using Rallato.PORep.Misc;
using Rallato.PORep;

namespace RptPracticeDiagnostic {
	/// <summary>
	/// KPIReportForm is a detail dialog used to set KPI report options
	/// </summary>
	public class KPIReportForm : ThemeFormBaseEx, ISettingEngineAware {
		private DatabaseData _databaseData;
		/// <summary>
		/// Set to true while ApplyThemeToDialog loads the lists, so that the selection and cover
		/// page handlers skip writing back into the theme. ListBoxCCTypes_SelectedIndexChanged also
		/// sets it while it runs and restores it afterwards.
		/// </summary>
		private bool _ignoreSelectionChanges;
		/// <summary>
		/// Holds the cover page choice the user last made freely. SetCoverPageControl restores this
		/// value when the dentist, hygienist and billing type lists all return to "All".
		/// </summary>
		private bool _prevCheckStateOfCoverpage;

		private System.ComponentModel.IContainer components;
		private GroupBox groupBoxAsOf;
		private DateTimePicker dateTimePicker1;
		private GroupBox groupBoxProdBy;
		private RadioButton _radioProcedureDate;
		private RadioButton _radioEntryDate;
		private GroupBox groupBoxCalcBy;
		private RadioButton _radioCalendarYear;
		private RadioButton _radioFiscalYear;
		private GroupBox groupBoxDentists;
		private GroupBox groupBoxReportOptions;
		private GroupBox groupBox1;
		private CheckBox checkBoxIncludeDentistDetail;
		private CheckBox _checkBoxProduction;
		private CheckBox _checkBoxNewPatAnalysis;
		private CheckBox checkBoxIncludeCollectionsGraphs;
		private CheckBox _checkBoxCollections;
		private CheckBox checkBoxIncludeGraphs;
		private CheckBox checkBoxIncludeHygienistDetail;
		private CheckBox _checkBoxContinuingCare;
		private CheckBox checkBoxIncludePatAnalysisGraphs;
		private CheckBox checkBoxIncludePatAnalysisDetail;
		private CheckBox checkBoxIncludeCCGraphs;
		private CheckBox checkBoxIncludeSchManageHygDetail;
		private CheckBox checkBoxIncludeSchManageDentDetail;
		private CheckBox _checkBoxScheduleManagement;
		private CheckBox checkBoxIncludeSchedManageGraphs;
		private CheckBox checkBoxFootnotes;
		private NumericUpDown _upDownNumberOfCopies;
		private Label label1;
		private TextBox _textBoxEmailAddresses;
		private CheckBox checkBoxEmail;
		private CheckBox _checkBoxDocumentCenter;
		private CheckBox checkBoxCoverPage;
		private Label label2;
		private Button btnHelp;
		private GroupBox groupBox2;
		private RadioButton radioIncludeDSTime;
		private RadioButton radioExcludeDSTime;
		private Rallato.Controls.Core.List.SimpleProviderListControl _listBoxDentist;
		private Rallato.Controls.Core.List.SimpleProviderListControl _listBoxHygienist;
		private Rallato.Controls.Core.Misc.RallatoErrorProvider _errorProvider;
		private Rallato.Controls.Core.List.AllListControl _listCCTypes;
		private Rallato.Controls.Core.List.SimpleAllListControl _listBillingTypes;
		private Rallato.Controls.Welvavel.OLVColumn _ccTypeColumn;
		private Rallato.Controls.Welvavel.OLVColumn _ccDescriptColumn;
		private GroupBox groupBox3;
		private GroupBox groupBox4;
		private GroupBox groupBox5;
		/// <summary>
		/// Kept as fields because several property getters and the ContinuingCareTypesSelected
		/// setter query these providers again on every call.
		/// </summary>
		private BillingTypeDataProvider _billingTypeProvider = new BillingTypeDataProvider();
		private CCTypeDataProvider _ccTypeProvider = new CCTypeDataProvider();

		#region Constructors and Destructor
		/// <summary>
		/// Constructor with the database data.
		/// </summary>
		public KPIReportForm(DatabaseData dbData)
			: base((ISettingsManagerEx)RptPracticeDiagnostic.KPISettingManager.TheInstance) {
			InitializeComponent();
			// The Document Center option is hidden and forced off, so SomethingChanged can only
			// record false for it unless a theme sets it.
			_checkBoxDocumentCenter.Visible = false;
			_checkBoxDocumentCenter.Checked = false; // Set this for now
			// Matches the designer default, where the cover page box starts checked.
			_prevCheckStateOfCoverpage = true;
			_databaseData = dbData;
			// Must run after InitializeComponent, because it assigns providers to list controls
			// that InitializeComponent creates.
			FillDialogControls();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion Constructors and Destructors

		#region Theme Functions

		/// <summary>
		/// The three provider lists take a data source provider. The continuing care list gets a
		/// materialized list instead, so its GetData result must be a List&lt;object&gt; or the
		/// cast throws InvalidCastException.
		/// </summary>
		private void FillDialogControls() {
			_listBoxDentist.DataSourceProvider = new DentistDataProvider();
			_listBoxHygienist.DataSourceProvider = new HygenistDataProvider();
			_listBillingTypes.DataSourceProvider = _billingTypeProvider;
			_listCCTypes.SetObjects((List<object>)_ccTypeProvider.GetData());
		}

		/// <summary>
		/// Fills in the form based on the values in the passed in theme.
		/// </summary>
		/// <param name="theme">The theme being applied to this dialog.</param>
		protected override void ApplyThemeToDialog(ITheme theme) {
			// Any theme other than a KPIOption fails this cast with InvalidCastException. Each
			// Checked assignment below raises the control's change handler, which writes the value
			// back through CurrentKPIOption.
			var opt = (KPIOption)theme;

			// Both radios of each pair are set explicitly, so the pair always matches the theme
			// whatever state it was in before.
			_radioEntryDate.Checked = opt.ByEntryDate;
			_radioProcedureDate.Checked = !opt.ByEntryDate;

			_radioFiscalYear.Checked = opt.ByFiscalYear;
			_radioCalendarYear.Checked = !opt.ByFiscalYear;

			checkBoxFootnotes.Checked = opt.IncludeFootnotes;
			checkBoxCoverPage.Checked = opt.IncludeCoverPage;
			_prevCheckStateOfCoverpage = opt.IncludeCoverPage;
			_checkBoxDocumentCenter.Checked = opt.SendToDocumentCenter;
			checkBoxEmail.Checked = opt.SendToEmail;
			_textBoxEmailAddresses.Enabled = checkBoxEmail.Checked;

			// NumericUpDown throws ArgumentOutOfRangeException for a Value outside
			// Minimum..Maximum, so stored values are clamped first. The designer sets Minimum to 1
			// and leaves Maximum at its default of 100, so a stored 0 becomes 1 and a stored 250
			// becomes 100.
			int nCopies = opt.NumberOfCopies;
			if (nCopies < (int)_upDownNumberOfCopies.Minimum) {
				nCopies = (int)_upDownNumberOfCopies.Minimum;
			}
			if (nCopies > (int)_upDownNumberOfCopies.Maximum) {
				nCopies = (int)_upDownNumberOfCopies.Maximum;
			}
			_upDownNumberOfCopies.Value = nCopies;

			_checkBoxProduction.Checked = opt.Production;
			checkBoxIncludeDentistDetail.Checked = opt.IncludeProdDentDetail;
			checkBoxIncludeHygienistDetail.Checked = opt.IncludeProdHygDetail;
			checkBoxIncludeGraphs.Checked = opt.IncludeProdGraphs;

			_checkBoxCollections.Checked = opt.Collections;
			checkBoxIncludeCollectionsGraphs.Checked = opt.IncludeCollectionsGraphs;

			_checkBoxNewPatAnalysis.Checked = opt.NewPatAnalysis;
			checkBoxIncludePatAnalysisDetail.Checked = opt.IncludePatAnalysisDetail;
			checkBoxIncludePatAnalysisGraphs.Checked = opt.IncludePatAnalysisGraphs;

			_checkBoxContinuingCare.Checked = opt.ContinuingCare;
			checkBoxIncludeCCGraphs.Checked = opt.IncludeContinuingCareGraphs;

			_checkBoxScheduleManagement.Checked = opt.ScheduleManagement;
			checkBoxIncludeSchManageDentDetail.Checked = opt.Include_SM_DentistDetail;
			checkBoxIncludeSchManageHygDetail.Checked = opt.Include_SM_HygientistDetail;
			checkBoxIncludeSchedManageGraphs.Checked = opt.Include_SM_Graphs;

			// Goes through the property setter, which raises TextChanged, which stores the text
			// back into CurrentKPIOption.EmailAddresses.
			EmailAddresses = opt.EmailAddresses;

			// Checking one radio of the group unchecks the other, and both raise
			// DoubleTimeChanged.
			if (opt.IncludeDoubleScheduledTime)
				radioIncludeDSTime.Checked = true;
			else
				radioExcludeDSTime.Checked = true;

			// The handler is detached while the inactive flag, the All flag and the ids are
			// applied, so the intermediate selections are not written into the theme and do not
			// re-run SetCoverPageControl. Application.Idle is raised before the handler is
			// reattached.
			_ignoreSelectionChanges = true;
			_listBoxDentist.SelectionChanged -= Dentist_SelectionChanged;
			_listBoxDentist.InactiveChecked = opt.IncludeInactiveDentistsChecked;
			_listBoxDentist.AllChecked = opt.AllDentists;
			if (opt.DentistsSelected != null) {
				_listBoxDentist.SetSelectedItemsFromIdList(opt.DentistsSelected.ToArray());
			}
			Application.RaiseIdle(new EventArgs());
			_listBoxDentist.SelectionChanged += Dentist_SelectionChanged;
			_listBoxHygienist.SelectionChanged -= Hygienists_SelectionChanged;
			_listBoxHygienist.InactiveChecked = opt.IncludeInactiveHygenistsChecked;
			_listBoxHygienist.AllChecked = opt.AllHygienists;
			if (opt.HygienistsSelected != null) {
				_listBoxHygienist.SetSelectedItemsFromIdList(opt.HygienistsSelected.ToArray());
			}
			Application.RaiseIdle(new EventArgs());
			_listBoxHygienist.SelectionChanged += Hygienists_SelectionChanged;


			_listBillingTypes.SelectionChanged -= BillingTypes_SelectionChanged;
			_listBillingTypes.AllChecked = opt.AllBillingTypes;
			// Explicit billing type ids are only restored when the theme does not select all
			// types. The theme stores them as a byte array.
			if (!_listBillingTypes.AllChecked) {
				_listBillingTypes.SelectedIds = opt.GetBillingTypesSelectedAsByteArray();
			}
			Application.RaiseIdle(new EventArgs());
			_listBillingTypes.SelectionChanged += BillingTypes_SelectionChanged;

			_listCCTypes.SelectionChanged -= ListBoxCCTypes_SelectedIndexChanged;
			_listCCTypes.AllChecked = opt.AllContinuingCareTypes;
			// Goes through the private setter, which clears the list and selects only the records
			// whose RecallId appears in the stored list.
			if (!_listCCTypes.AllChecked) {
				ContinuingCareTypesSelected = opt.ContinuingCareTypesSelected;
			}
			Application.RaiseIdle(new EventArgs());
			_listCCTypes.SelectionChanged += ListBoxCCTypes_SelectedIndexChanged;

			// Because every list handler was detached, validation runs once here to set the OK
			// button and the error icon for the loaded theme.
			_ignoreSelectionChanges = false;
			DoValidation();
		}

		/// <summary>
		/// Returns the form's own settings, plus the current theme serialized to XML under the key
		/// "ST" when a theme is selected.
		/// </summary>
		public SettingsArray GetSaveSettings() {
			// first save the theme
			var returnSettings = new SettingsArray();
			returnSettings.AddFormInfo(this, true, false);
			if (RptPracticeDiagnostic.KPISettingManager.TheInstance.CurrentTheme != null) {
				var xlmGen = new Rallato.XMLEngine.XLMGenerator();
				returnSettings.AddItem("ST", xlmGen.ToXML(RptPracticeDiagnostic.KPISettingManager.TheInstance.CurrentTheme), false);
			}
			return returnSettings;
		}

		/// <summary>
		/// Restores the form settings, then rebuilds the current theme from the XML stored under
		/// "ST". If deserialization fails, the exception is swallowed, a console line is written,
		/// and the existing theme stays in place.
		/// </summary>
		public void ApplySavedSettings(SettingInfo info, SettingsArray settings) {
			settings.ApplyFormInfo(this);
			// the theme
			string tname = settings.GetItem<string>("ST");
			if (tname != null) {
				try {
					var xlmGen = new Rallato.XMLEngine.XLMGenerator();
					RptPracticeDiagnostic.KPISettingManager.TheInstance.CurrentTheme = (KPIOption)xlmGen.ToClass(typeof(KPIOption), tname);
				} catch {
					Console.WriteLine("Error current theme form startup file.");
				}
			}
		}

		/// <summary>
		/// A cover page is forced on and locked whenever any of the three lists is narrowed. For
		/// example, if one dentist is chosen, the box is checked and disabled; once all three lists
		/// are "All" again, the box is enabled and gets back the remembered state.
		/// </summary>
		private void SetCoverPageControl() {
			if (_listBillingTypes.AllChecked && _listBoxDentist.AllChecked && _listBoxHygienist.AllChecked) {
				checkBoxCoverPage.Enabled = true;
				checkBoxCoverPage.Checked = _prevCheckStateOfCoverpage;
			} else {
				checkBoxCoverPage.Checked = true;
				checkBoxCoverPage.Enabled = false;
			}
		}

		#endregion

		#region Validation / Checkbox type functions
		/// <summary>
		/// Returns the currently selected theme.
		/// </summary>
		public KPIOption CurrentKPIOption {
			// Each change handler reads this property and mutates the returned theme in place. It
			// throws InvalidCastException if the selected theme is not a KPIOption.
			get { return (KPIOption)CurrentlySelectedTheme; }
		}
		/// <summary>
		/// This is used to detect any changes the user makes on the report options.
		/// </summary>
		private void DoubleTimeChanged(object sender, EventArgs e) {
			// Both double-scheduled radios are wired to this handler. Whichever one fires, the
			// stored value is taken from radioIncludeDSTime, so the final state is correct.
			CurrentKPIOption.IncludeDoubleScheduledTime = radioIncludeDSTime.Checked;
		}
		/// <summary>
		/// Dispatches on the sender, so one handler serves many controls. The Procedure Date and
		/// Calendar Year radios are also wired here but match no branch; their partner Entry Date
		/// and Fiscal Year radios raise CheckedChanged in the same switch and record the value.
		/// </summary>
		private void SomethingChanged(object sender, EventArgs e) {
			if (sender == _radioEntryDate) {
				CurrentKPIOption.ByEntryDate = _radioEntryDate.Checked;
			}
			if (sender == _radioFiscalYear) {
				CurrentKPIOption.ByFiscalYear = _radioFiscalYear.Checked;
			}
			if (sender == _checkBoxDocumentCenter) {
				CurrentKPIOption.SendToDocumentCenter = _checkBoxDocumentCenter.Checked;
			}
			if (sender == checkBoxFootnotes) {
				CurrentKPIOption.IncludeFootnotes = checkBoxFootnotes.Checked;
			}
			if (sender == _upDownNumberOfCopies) {
				CurrentKPIOption.NumberOfCopies = (int)_upDownNumberOfCopies.Value;
			}
			if (sender == checkBoxIncludeSchedManageGraphs) {
				CurrentKPIOption.Include_SM_Graphs = checkBoxIncludeSchedManageGraphs.Checked;
			}
			if (sender == checkBoxIncludeSchManageHygDetail) {
				CurrentKPIOption.Include_SM_HygientistDetail = checkBoxIncludeSchManageHygDetail.Checked;
			}
			if (sender == checkBoxIncludeSchManageDentDetail) {
				CurrentKPIOption.Include_SM_DentistDetail = checkBoxIncludeSchManageDentDetail.Checked;
			}
			if (sender == checkBoxIncludeCCGraphs) {
				CurrentKPIOption.IncludeContinuingCareGraphs = checkBoxIncludeCCGraphs.Checked;
			}
			if (sender == checkBoxIncludePatAnalysisGraphs) {
				CurrentKPIOption.IncludePatAnalysisGraphs = checkBoxIncludePatAnalysisGraphs.Checked;
			}
			if (sender == checkBoxIncludePatAnalysisDetail) {
				CurrentKPIOption.IncludePatAnalysisDetail = checkBoxIncludePatAnalysisDetail.Checked;
			}
			if (sender == checkBoxIncludeCollectionsGraphs) {
				CurrentKPIOption.IncludeCollectionsGraphs = checkBoxIncludeCollectionsGraphs.Checked;
			}
			if (sender == checkBoxIncludeGraphs) {
				CurrentKPIOption.IncludeProdGraphs = checkBoxIncludeGraphs.Checked;
			}
			if (sender == checkBoxIncludeHygienistDetail) {
				CurrentKPIOption.IncludeProdHygDetail = checkBoxIncludeHygienistDetail.Checked;
			}
			if (sender == checkBoxIncludeDentistDetail) {
				CurrentKPIOption.IncludeProdDentDetail = checkBoxIncludeDentistDetail.Checked;
			}
		}
		/// <summary>
		/// The sub-options are only enabled or disabled, never unchecked, so their checked state
		/// survives. SetNonThemeOptions later ANDs them with the section flag.
		/// </summary>
		private void CheckBoxProduction_CheckedChanged(object sender, System.EventArgs e) {
			CurrentKPIOption.Production = _checkBoxProduction.Checked;
			if (_checkBoxProduction.CheckState == CheckState.Checked) {
				checkBoxIncludeDentistDetail.Enabled = true;
				checkBoxIncludeHygienistDetail.Enabled = true;
				checkBoxIncludeGraphs.Enabled = true;
			} else {
				checkBoxIncludeDentistDetail.Enabled = false;
				checkBoxIncludeHygienistDetail.Enabled = false;
				checkBoxIncludeGraphs.Enabled = false;
			}
			DoValidation();
		}
		/// <summary>
		/// Records the section, enables its graphs option only while the section is checked, and
		/// re-runs validation because a report needs at least one section.
		/// </summary>
		private void CheckBoxCollections_CheckedChanged(object sender, System.EventArgs e) {
			CurrentKPIOption.Collections = _checkBoxCollections.Checked;
			checkBoxIncludeCollectionsGraphs.Enabled = (_checkBoxCollections.CheckState == CheckState.Checked);
			DoValidation();
		}
		private void CheckBoxNewPatAnalysis_CheckedChanged(object sender, System.EventArgs e) {
			CurrentKPIOption.NewPatAnalysis = _checkBoxNewPatAnalysis.Checked;
			bool check = (_checkBoxNewPatAnalysis.CheckState == CheckState.Checked);
			checkBoxIncludePatAnalysisDetail.Enabled = check;
			checkBoxIncludePatAnalysisGraphs.Enabled = check;
			DoValidation();
		}
		private void CheckBoxContinuingCare_CheckedChanged(object sender, System.EventArgs e) {
			CurrentKPIOption.ContinuingCare = _checkBoxContinuingCare.Checked;
			bool check = (_checkBoxContinuingCare.CheckState == CheckState.Checked);
			// Turning Continuing Care off also disables the CC type list, but the list keeps its
			// selection.
			_listCCTypes.Enabled = check;
			checkBoxIncludeCCGraphs.Enabled = check;
			DoValidation();
		}
		/// <summary>
		/// Same pattern for Schedule Management: three sub-options follow the section's checked
		/// state, then validation re-runs.
		/// </summary>
		private void CheckBoxScheduleManagement_CheckedChanged(object sender, System.EventArgs e) {
			CurrentKPIOption.ScheduleManagement = _checkBoxScheduleManagement.Checked;
			bool check = (_checkBoxScheduleManagement.CheckState == CheckState.Checked);
			checkBoxIncludeSchManageDentDetail.Enabled = check;
			checkBoxIncludeSchManageHygDetail.Enabled = check;
			checkBoxIncludeSchedManageGraphs.Enabled = check;
			DoValidation();
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Returns the date that the user selects for the report.
		/// </summary>
		public DateTime SpecificDay {
			// Read straight from the picker; ApplyThemeToDialog never sets the picker, so this
			// value is not restored from a theme.
			get {
				return dateTimePicker1.Value;
			}
		}
		/// <summary>
		/// Returns a boolean indicating if all dentists were selected.
		/// </summary>
		public bool AllDentists {
			get {
				return _listBoxDentist.AllChecked;
			}
		}
		/// <summary>
		/// Returns a List of string for the selected dentist(s).
		/// </summary>
		public List<string> DentistsSelected {
			get {
				return _listBoxDentist.GetSelectedProviderIdsExplict();
			}
		}
		/// <summary>
		/// Returns a boolean indicating if all Hygienists were selected.
		/// </summary>
		public bool AllHygienists {
			get {
				return _listBoxHygienist.AllChecked;
			}
		}
		/// <summary>
		/// Returns a collection of ids for the selected hygienists.
		/// </summary>
		public List<string> HygienistsSelected {
			get {
				return _listBoxHygienist.GetSelectedProviderIdsExplict();
			}
		}
		/// <summary>
		/// Returns a boolean indicating if all billing types were selected.
		/// </summary>
		public bool AllBillingTypes {
			get {
				return _listBillingTypes.AllChecked;
			}
		}
		/// <summary>
		/// Returns a List of selected BillingTypes ids.
		/// </summary>
		public List<int> BillingTypesSelected {
			// Each selected id is enumerated as a byte and widened to int, so ids {3, 7} become
			// [3, 7].
			get {
				var list = new List<int>();
				foreach (byte i in _listBillingTypes.SelectedIds) {
					list.Add(i);
				}
				return list;
			}
		}
		/// <summary>
		/// Returns a List of ids of all the billing types available.
		/// </summary>
		public List<int> AllBillingTypeIDs {
			// Queries the provider on every access, so the list reflects the provider's current
			// data rather than the list control's selection.
			get {
				var list = new List<int>();
				foreach (DefBillingTypeRecord rec in _billingTypeProvider.GetData()) {
					list.Add(rec.DefId);
				}
				return list;
			}
		}
		/// <summary>
		/// Returns a List of string representing all the continuing care types available.
		/// </summary>
		public List<string> AllContinuingCareTypesStrings {
			get {
				var list = new List<string>();
				foreach (RecallTypeRecord rec in _ccTypeProvider.GetData()) {
					list.Add(rec.Name);
				}
				return list;
			}
		}
		/// <summary>
		/// Returns a string that represents the e-mail address to send the report to.
		/// </summary>
		public string EmailAddresses {
			get {
				return _textBoxEmailAddresses.Text;
			}
			set {
				_textBoxEmailAddresses.Text = value;
			}
		}
		/// <summary>
		/// Returns a boolean indicating if all the continously care types were selected.
		/// </summary>
		public bool AllContinuingCareTypes {
			get {
				return _listCCTypes.AllChecked;
			}
		}
		/// <summary>
		/// Returns a List of strings of ids of all the dentists.
		/// </summary>
		public List<string> AllDentistIDs {
			// Returns only the ids the list reports as visible.
			get {
				return _listBoxDentist.AllVisibleProviderIds;
			}
		}
		/// <summary>
		/// Returns a List of strings of ids of all the Hygienists.
		/// </summary>
		public List<string> AllHygienistIDs {
			get {
				return _listBoxHygienist.AllVisibleProviderIds;
			}
		}
		/// <summary>
		/// Returns a List of ids of the selected continous care types.
		/// </summary>
		public List<int> ContinuingCareTypesSelected {
			// The getter maps each selected RecallTypeRecord to its RecallId, in the control's
			// SelectedObjects order.
			get {
				var list = new List<int>();
				foreach (RecallTypeRecord rec in _listCCTypes.SelectedObjects) {
					list.Add(rec.RecallId);
				}
				return list;
			}
			// Always clears first, so null leaves nothing selected. Ids with no matching record
			// are ignored.
			private set {
				_listCCTypes.ClearSelectedItems();
				if (value != null) {
					var objList = new List<object>();
					foreach (RecallTypeRecord rec in _ccTypeProvider.GetData()) {
						if (value.Contains(rec.RecallId)) {
							objList.Add(rec);
						}
					}
					_listCCTypes.SelectedObjects = objList;
				}
			}
		}
		/// <summary>
		/// Returns an array of strings of the selected continuous care types.
		/// </summary>
		public string[] ContinuingCareTypesSelectedStrings {
			// Maps selected ids back to record names by scanning the provider's data for each id.
			// For example, selected ids [2, 5] give the names of records 2 and 5, in that order.
			get {
				var selected = new List<string>();
				foreach (int id in ContinuingCareTypesSelected) {
					foreach (RecallTypeRecord rec in _ccTypeProvider.GetData()) {
						if (rec.RecallId == id) {
							selected.Add(rec.Name);
						}
					}
				}
				return selected.ToArray();
			}
		}
		/// <summary>
		/// Sets useful non theme based options to the given option class.
		/// </summary>
		/// <param name="options">The options to set these values on.</param>
		public void SetNonThemeOptions(ref KPIOption options) {
			options.SpecificDay = SpecificDay;
			options.AllDentists = AllDentists;
			options.DentistsSelected = DentistsSelected;
			options.IncludeInactiveDentistsChecked = _listBoxDentist.InactiveChecked;
			options.AllHygienists = AllHygienists;
			options.HygienistsSelected = HygienistsSelected;
			options.IncludeInactiveHygenistsChecked = _listBoxHygienist.InactiveChecked;
			options.AllBillingTypes = AllBillingTypes;
			options.BillingTypesSelected = BillingTypesSelected;
			options.AllContinuingCareTypes = AllContinuingCareTypes;
			options.ContinuingCareTypesSelected = ContinuingCareTypesSelected;
			options.ContinuingCareTypesSelectedStrings = ContinuingCareTypesSelectedStrings;
			options.AllContinuingCareTypesStrings = AllContinuingCareTypesStrings;
			options.AllDentistIDs = AllDentistIDs;
			options.AllHygienistIDs = AllHygienistIDs;
			options.AllBillingTypeIDs = AllBillingTypeIDs;
			options.Include_SM_DentistDetail = (checkBoxIncludeSchManageDentDetail.Checked && (_checkBoxScheduleManagement.Checked));
			options.Include_SM_HygientistDetail = (checkBoxIncludeSchManageHygDetail.Checked && (_checkBoxScheduleManagement.Checked));
			options.IncludePatAnalysisDetail = (checkBoxIncludePatAnalysisDetail.Checked && (_checkBoxNewPatAnalysis.Checked));
			options.IncludeProdDentDetail = (checkBoxIncludeDentistDetail.Checked && (_checkBoxProduction.Checked));
			options.IncludeProdHygDetail = (checkBoxIncludeHygienistDetail.Checked && (_checkBoxProduction.Checked));
			options.IncludeProdGraphs = (_checkBoxProduction.Checked && (checkBoxIncludeGraphs.Checked));
			options.IncludeCollectionsGraphs = (_checkBoxCollections.Checked && (checkBoxIncludeCollectionsGraphs.Checked));
			options.IncludePatAnalysisGraphs = (_checkBoxNewPatAnalysis.Checked && (checkBoxIncludePatAnalysisGraphs.Checked));
			options.IncludeContinuingCareGraphs = (_checkBoxContinuingCare.Checked && (checkBoxIncludeCCGraphs.Checked));
			options.Include_SM_Graphs = (_checkBoxScheduleManagement.Checked && (checkBoxIncludeSchedManageGraphs.Checked));
			options.EmailAddresses = EmailAddresses;
			options.IncludeCoverPage = checkBoxCoverPage.Checked;
		}

		/// <summary>
		/// Makes sure that the user can't select an empty theme and close the dialog.
		/// If the user does, it required that the user select something.
		/// </summary>
		private void KPIReportForm_FormClosing(object sender, FormClosingEventArgs e) {
			// The check only runs when closing with OK. On failure, the message is shown, focus
			// moves to Production, Shift+Tab and Tab are queued, and e.Cancel keeps the dialog
			// open. Only the section rule is checked here; the provider rule acts only through the
			// OK button's enabled state.
			if (DialogResult == DialogResult.OK) {
				if (!ValidateSelection()) {
					MessageBox.Show("At least one Report Section must be selected. Please select one or more Report Sections", "Practice Advisor Report", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					_checkBoxProduction.Focus();
					_checkBoxProduction.Select();
					SendKeys.Send("+{TAB}");
					SendKeys.Send("{TAB}");
					e.Cancel = true;
				}
				DoValidation();
			}
		}
		/// <summary>
		/// The &amp;&amp; short-circuits, so the provider check only runs when a section is
		/// selected. Both validators write the same error slot on OKButton, so the last one called
		/// decides the message shown.
		/// </summary>
		private void DoValidation() {
			if (ValidateSelection() && ValidateProvider()) {
				OKButton.Enabled = true;
			} else {
				OKButton.Enabled = false;
			}
		}
		private bool ValidateSelection() {
			bool valid = true;
			// Valid when any of the five section checkboxes is checked.
			if (!_checkBoxProduction.Checked && !_checkBoxCollections.Checked && !_checkBoxNewPatAnalysis.Checked
				&& !_checkBoxContinuingCare.Checked && !_checkBoxScheduleManagement.Checked) {
				valid = false;
				_errorProvider.SetError(OKButton, "At least one Report Section must be selected. Please select one or more Report Sections");
			} else {
				_errorProvider.SetError(OKButton, "");
			}
			return valid;
		}
		private bool ValidateProvider() {
			bool valid = true;
			// Both lists allow an empty selection, so this is the only place that requires at
			// least one dentist or hygienist.
			if ((_listBoxHygienist.SelectedObjects.Count == 0) && (_listBoxDentist.SelectedObjects.Count == 0)) {
				_errorProvider.SetError(OKButton, "You must have at least one Dentist or Hygienist selected");
				valid = false;
			} else {
				_errorProvider.SetError(OKButton, "");
			}
			return valid;
		}
		/// <summary>
		/// Disabling the address box keeps its text, so SetNonThemeOptions still copies the
		/// addresses when email is off.
		/// </summary>
		private void CheckBoxEmail_CheckedChanged(object sender, EventArgs e) {
			CurrentKPIOption.SendToEmail = checkBoxEmail.Checked;
			_textBoxEmailAddresses.Enabled = checkBoxEmail.Checked;
		}

		/// <summary>
		/// Raises the flag while writing, then restores the saved value, so a nested selection
		/// event cannot write partial state. Both the names and the ids are stored so the theme
		/// holds both forms.
		/// </summary>
		private void ListBoxCCTypes_SelectedIndexChanged(object sender, EventArgs e) {
			if (!_ignoreSelectionChanges) {
				var oldValue = _ignoreSelectionChanges;
				_ignoreSelectionChanges = true;
				CurrentKPIOption.AllContinuingCareTypes = _listCCTypes.AllChecked;
				CurrentKPIOption.ContinuingCareTypesSelectedStrings = ContinuingCareTypesSelectedStrings;
				CurrentKPIOption.ContinuingCareTypesSelected = ContinuingCareTypesSelected;
				_ignoreSelectionChanges = oldValue;
			}
		}
		/// <summary>
		/// Billing types take no part in validation, so only the theme and the cover page lock are
		/// updated.
		/// </summary>
		private void BillingTypes_SelectionChanged(object sender, EventArgs e) {
			if (!_ignoreSelectionChanges) {
				CurrentKPIOption.AllBillingTypes = AllBillingTypes;
				CurrentKPIOption.BillingTypesSelected = BillingTypesSelected;
				SetCoverPageControl();
			}
		}
		/// <summary>
		/// Validation runs before the guard, so the OK button follows every hygienist selection
		/// change, even while a theme is loading.
		/// </summary>
		private void Hygienists_SelectionChanged(object sender, EventArgs e) {
			DoValidation();

			if (!_ignoreSelectionChanges) {
				CurrentKPIOption.HygienistsSelected = HygienistsSelected;
				CurrentKPIOption.AllHygienists = AllHygienists;
				CurrentKPIOption.IncludeInactiveHygenistsChecked = _listBoxHygienist.InactiveChecked;
				SetCoverPageControl();
			}
		}
		/// <summary>
		/// Same flow as the hygienist handler: validate first, then store the selection, the All
		/// flag and the inactive flag, then update the cover page lock.
		/// </summary>
		private void Dentist_SelectionChanged(object sender, EventArgs e) {
			DoValidation();
			if (!_ignoreSelectionChanges) {
				CurrentKPIOption.DentistsSelected = DentistsSelected;
				CurrentKPIOption.AllDentists = AllDentists;
				CurrentKPIOption.IncludeInactiveDentistsChecked = _listBoxDentist.InactiveChecked;
				SetCoverPageControl();
			}
		}

		#endregion

		/// <summary>
		/// Writes the startup settings under the name "KPIReportForm". KPIReportForm_Load reads
		/// them back from the same name.
		/// </summary>
		private void KPIReportForm_FormClosed(object sender, FormClosedEventArgs e) {
			SettingsEngine.GenerateSettingFile(this, "KPIReportForm", ESettingFileType.Startup, "");
		}

		private void KPIReportForm_Load(object sender, EventArgs e) {
			SettingsEngine.ApplySettingFile(this, "KPIReportForm", ESettingFileType.Startup, "");
		}

		private void TextBoxEmailAddresses_TextChanged(object sender, EventArgs e) {
			CurrentKPIOption.EmailAddresses = _textBoxEmailAddresses.Text;
		}

		/// <summary>
		/// Selects the whole text on entry, so typing replaces the value; for example, typing 3
		/// over 1 gives 3, not 13.
		/// </summary>
		private void UpDownNumberOfCopies_Enter(object sender, EventArgs e) {
			_upDownNumberOfCopies.Select(0, _upDownNumberOfCopies.Text.Length);
		}

		private void CheckBoxCoverPage_CheckedChanged(object sender, EventArgs e) {
			// While the flag is set, forced changes to the box do not overwrite the remembered
			// choice or the theme.
			if (!_ignoreSelectionChanges) {
				_prevCheckStateOfCoverpage = checkBoxCoverPage.Checked;
				CurrentKPIOption.IncludeCoverPage = checkBoxCoverPage.Checked;
			}
		}

		private void HelpButton_Clicked(object sender, EventArgs e) {
			ContextSensitiveHelpController.OpenHelp(HelpTopic.RPT_PracDgnstcs);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Creates and lays out every control and attaches every handler used above. The designer
		/// defaults check all five sections and their sub-options, set the dentist and hygienist
		/// lists to All and the billing and CC lists to not All, and give the copies box a minimum
		/// of 1.
		/// </summary>
		private void InitializeComponent() {
			components = new System.ComponentModel.Container();
			var resources = new ComponentResourceManager(typeof(KPIReportForm));
			groupBoxAsOf = new GroupBox();
			dateTimePicker1 = new DateTimePicker();
			groupBoxProdBy = new GroupBox();
			_radioProcedureDate = new RadioButton();
			_radioEntryDate = new RadioButton();
			groupBoxCalcBy = new GroupBox();
			_radioCalendarYear = new RadioButton();
			_radioFiscalYear = new RadioButton();
			groupBoxDentists = new GroupBox();
			_listBoxDentist = new Rallato.Controls.Core.List.SimpleProviderListControl();
			_listBoxHygienist = new Rallato.Controls.Core.List.SimpleProviderListControl();
			groupBoxReportOptions = new GroupBox();
			_textBoxEmailAddresses = new TextBox();
			checkBoxEmail = new CheckBox();
			_checkBoxDocumentCenter = new CheckBox();
			checkBoxCoverPage = new CheckBox();
			checkBoxFootnotes = new CheckBox();
			_upDownNumberOfCopies = new NumericUpDown();
			label1 = new Label();
			groupBox1 = new GroupBox();
			groupBox3 = new GroupBox();
			_listCCTypes = new Rallato.Controls.Core.List.AllListControl();
			_ccTypeColumn = new Rallato.Controls.Welvavel.OLVColumn();
			_ccDescriptColumn = new Rallato.Controls.Welvavel.OLVColumn();
			_checkBoxContinuingCare = new CheckBox();
			checkBoxIncludeSchedManageGraphs = new CheckBox();
			checkBoxIncludeSchManageHygDetail = new CheckBox();
			checkBoxIncludeSchManageDentDetail = new CheckBox();
			_checkBoxScheduleManagement = new CheckBox();
			checkBoxIncludeCCGraphs = new CheckBox();
			checkBoxIncludePatAnalysisGraphs = new CheckBox();
			checkBoxIncludePatAnalysisDetail = new CheckBox();
			_checkBoxNewPatAnalysis = new CheckBox();
			checkBoxIncludeCollectionsGraphs = new CheckBox();
			_checkBoxCollections = new CheckBox();
			checkBoxIncludeGraphs = new CheckBox();
			checkBoxIncludeHygienistDetail = new CheckBox();
			checkBoxIncludeDentistDetail = new CheckBox();
			_checkBoxProduction = new CheckBox();
			label2 = new Label();
			btnHelp = new Button();
			groupBox2 = new GroupBox();
			radioIncludeDSTime = new RadioButton();
			radioExcludeDSTime = new RadioButton();
			_errorProvider = new Rallato.Controls.Core.Misc.RallatoErrorProvider(components);
			_listBillingTypes = new Rallato.Controls.Core.List.SimpleAllListControl();
			groupBox4 = new GroupBox();
			groupBox5 = new GroupBox();
			groupBoxAsOf.SuspendLayout();
			groupBoxProdBy.SuspendLayout();
			groupBoxCalcBy.SuspendLayout();
			groupBoxDentists.SuspendLayout();
			groupBoxReportOptions.SuspendLayout();
			((ISupportInitialize)_upDownNumberOfCopies).BeginInit();
			groupBox1.SuspendLayout();
			groupBox3.SuspendLayout();
			groupBox2.SuspendLayout();
			((ISupportInitialize)_errorProvider).BeginInit();
			groupBox4.SuspendLayout();
			groupBox5.SuspendLayout();
			SuspendLayout();
			//
			// OKButton
			//
			OKButton.Location = new Point(609, 622);
			OKButton.TabIndex = 16;
			OKButton.Text = "Pre&view";
			//
			// themesLabel
			//
			themesLabel.Location = new Point(2, 10);
			themesLabel.Size = new Size(46, 13);
			themesLabel.TabIndex = 0;
			themesLabel.Text = "Options:";
			//
			// themeComboBox
			//
			themeComboBox.Size = new Size(193, 21);
			themeComboBox.TabIndex = 3;
			//
			// cancelButton
			//
			cancelButton.Location = new Point(690, 622);
			cancelButton.TabIndex = 17;
			//
			// manageThemeButton
			//
			manageThemeButton.Location = new Point(5, 549);
			manageThemeButton.Size = new Size(107, 24);
			manageThemeButton.TabIndex = 12;
			manageThemeButton.Text = "&Manage Options...";
			//
			// saveThemeButton
			//
			saveThemeButton.Location = new Point(5, 584);
			saveThemeButton.Size = new Size(107, 24);
			saveThemeButton.TabIndex = 13;
			saveThemeButton.Text = "Save &Options...";
			//
			// manageReserveButton
			//
			manageReserveButton.Location = new Point(127, 4);
			manageReserveButton.TabIndex = 2;
			//
			// saveReserveButton
			//
			saveReserveButton.Location = new Point(79, 4);
			saveReserveButton.TabIndex = 1;
			//
			// groupBoxAsOf
			//
			groupBoxAsOf.Controls.Add(dateTimePicker1);
			groupBoxAsOf.Location = new Point(5, 64);
			groupBoxAsOf.Name = "groupBoxAsOf";
			groupBoxAsOf.Size = new Size(202, 49);
			groupBoxAsOf.TabIndex = 4;
			groupBoxAsOf.TabStop = false;
			groupBoxAsOf.Text = "&Generate Report As Of";
			//
			// dateTimePicker1
			//
			dateTimePicker1.CustomFormat = "M/d/yyyy";
			dateTimePicker1.Format = DateTimePickerFormat.Short;
			dateTimePicker1.Location = new Point(34, 21);
			dateTimePicker1.Name = "dateTimePicker1";
			dateTimePicker1.Size = new Size(110, 20);
			dateTimePicker1.TabIndex = 0;
			//
			// groupBoxProdBy
			//
			groupBoxProdBy.Controls.Add(_radioProcedureDate);
			groupBoxProdBy.Controls.Add(_radioEntryDate);
			groupBoxProdBy.Location = new Point(5, 129);
			groupBoxProdBy.Name = "groupBoxProdBy";
			groupBoxProdBy.Size = new Size(200, 70);
			groupBoxProdBy.TabIndex = 5;
			groupBoxProdBy.TabStop = false;
			groupBoxProdBy.Text = "&Production && Collections By";
			//
			// _radioProcedureDate
			//
			_radioProcedureDate.AutoSize = true;
			_radioProcedureDate.Location = new Point(10, 43);
			_radioProcedureDate.Name = "_radioProcedureDate";
			_radioProcedureDate.Size = new Size(100, 17);
			_radioProcedureDate.TabIndex = 1;
			_radioProcedureDate.TabStop = true;
			_radioProcedureDate.Text = "Procedure Date";
			_radioProcedureDate.UseVisualStyleBackColor = true;
			_radioProcedureDate.CheckedChanged += SomethingChanged;
			//
			// _radioEntryDate
			//
			_radioEntryDate.AutoSize = true;
			_radioEntryDate.Location = new Point(10, 20);
			_radioEntryDate.Name = "_radioEntryDate";
			_radioEntryDate.Size = new Size(75, 17);
			_radioEntryDate.TabIndex = 0;
			_radioEntryDate.TabStop = true;
			_radioEntryDate.Text = "Entry Date";
			_radioEntryDate.UseVisualStyleBackColor = true;
			_radioEntryDate.CheckedChanged += SomethingChanged;
			//
			// groupBoxCalcBy
			//
			groupBoxCalcBy.Controls.Add(_radioCalendarYear);
			groupBoxCalcBy.Controls.Add(_radioFiscalYear);
			groupBoxCalcBy.Location = new Point(5, 216);
			groupBoxCalcBy.Name = "groupBoxCalcBy";
			groupBoxCalcBy.Size = new Size(200, 70);
			groupBoxCalcBy.TabIndex = 6;
			groupBoxCalcBy.TabStop = false;
			groupBoxCalcBy.Text = "&YTD Calculations By";
			//
			// _radioCalendarYear
			//
			_radioCalendarYear.AutoSize = true;
			_radioCalendarYear.Location = new Point(10, 42);
			_radioCalendarYear.Name = "_radioCalendarYear";
			_radioCalendarYear.Size = new Size(92, 17);
			_radioCalendarYear.TabIndex = 1;
			_radioCalendarYear.TabStop = true;
			_radioCalendarYear.Text = "Calendar Year";
			_radioCalendarYear.UseVisualStyleBackColor = true;
			_radioCalendarYear.CheckedChanged += SomethingChanged;
			//
			// _radioFiscalYear
			//
			_radioFiscalYear.AutoSize = true;
			_radioFiscalYear.Location = new Point(10, 19);
			_radioFiscalYear.Name = "_radioFiscalYear";
			_radioFiscalYear.Size = new Size(77, 17);
			_radioFiscalYear.TabIndex = 0;
			_radioFiscalYear.TabStop = true;
			_radioFiscalYear.Text = "Fiscal Year";
			_radioFiscalYear.UseVisualStyleBackColor = true;
			_radioFiscalYear.CheckedChanged += SomethingChanged;
			//
			// groupBoxDentists
			//
			groupBoxDentists.Controls.Add(_listBoxDentist);
			groupBoxDentists.Location = new Point(216, 17);
			groupBoxDentists.Name = "groupBoxDentists";
			groupBoxDentists.Size = new Size(126, 206);
			groupBoxDentists.TabIndex = 8;
			groupBoxDentists.TabStop = false;
			groupBoxDentists.Text = "Select &Dentists";
			//
			// _listBoxDentist
			//
			_listBoxDentist.AllChecked = true;
			_listBoxDentist.AllowGroups = false;
			_listBoxDentist.AllowNoItemSelection = true;
			_listBoxDentist.ColumnName = "Dentists";
			_listBoxDentist.Dock = DockStyle.Fill;
			_listBoxDentist.InactiveChecked = false;
			_listBoxDentist.Location = new Point(3, 16);
			_listBoxDentist.Name = "_listBoxDentist";
			_listBoxDentist.ShowAll = true;
			_listBoxDentist.ShowHeaders = ColumnHeaderStyle.None;
			_listBoxDentist.ShowSearch = false;
			_listBoxDentist.Size = new Size(120, 187);
			_listBoxDentist.TabIndex = 0;
			_listBoxDentist.SelectionChanged += Dentist_SelectionChanged;
			//
			// _listBoxHygienist
			//
			_listBoxHygienist.AllChecked = true;
			_listBoxHygienist.AllowGroups = false;
			_listBoxHygienist.AllowNoItemSelection = true;
			_listBoxHygienist.ColumnName = "Hygenists";
			_listBoxHygienist.Dock = DockStyle.Fill;
			_listBoxHygienist.InactiveChecked = false;
			_listBoxHygienist.Location = new Point(3, 16);
			_listBoxHygienist.Name = "_listBoxHygienist";
			_listBoxHygienist.ShowAll = true;
			_listBoxHygienist.ShowHeaders = ColumnHeaderStyle.None;
			_listBoxHygienist.ShowSearch = false;
			_listBoxHygienist.Size = new Size(120, 187);
			_listBoxHygienist.TabIndex = 1;
			_listBoxHygienist.SelectionChanged += Hygienists_SelectionChanged;
			//
			// groupBoxReportOptions
			//
			groupBoxReportOptions.Controls.Add(_textBoxEmailAddresses);
			groupBoxReportOptions.Controls.Add(checkBoxEmail);
			groupBoxReportOptions.Controls.Add(_checkBoxDocumentCenter);
			groupBoxReportOptions.Controls.Add(checkBoxCoverPage);
			groupBoxReportOptions.Controls.Add(checkBoxFootnotes);
			groupBoxReportOptions.Controls.Add(_upDownNumberOfCopies);
			groupBoxReportOptions.Controls.Add(label1);
			groupBoxReportOptions.Location = new Point(213, 437);
			groupBoxReportOptions.Name = "groupBoxReportOptions";
			groupBoxReportOptions.Size = new Size(258, 171);
			groupBoxReportOptions.TabIndex = 10;
			groupBoxReportOptions.TabStop = false;
			groupBoxReportOptions.Text = "Select &Report Options";
			//
			// _textBoxEmailAddresses
			//
			_textBoxEmailAddresses.Location = new Point(31, 120);
			_textBoxEmailAddresses.Name = "_textBoxEmailAddresses";
			_textBoxEmailAddresses.Size = new Size(220, 20);
			_textBoxEmailAddresses.TabIndex = 5;
			_textBoxEmailAddresses.TextChanged += TextBoxEmailAddresses_TextChanged;
			//
			// checkBoxEmail
			//
			checkBoxEmail.AutoSize = true;
			checkBoxEmail.Location = new Point(14, 99);
			checkBoxEmail.Name = "checkBoxEmail";
			checkBoxEmail.Size = new Size(146, 17);
			checkBoxEmail.TabIndex = 4;
			checkBoxEmail.Text = "Send to eMa&il Addresses:";
			checkBoxEmail.UseVisualStyleBackColor = true;
			checkBoxEmail.CheckedChanged += CheckBoxEmail_CheckedChanged;
			//
			// _checkBoxDocumentCenter
			//
			_checkBoxDocumentCenter.AutoSize = true;
			_checkBoxDocumentCenter.Location = new Point(14, 146);
			_checkBoxDocumentCenter.Name = "_checkBoxDocumentCenter";
			_checkBoxDocumentCenter.Size = new Size(149, 17);
			_checkBoxDocumentCenter.TabIndex = 6;
			_checkBoxDocumentCenter.Text = "Send &to Document Center";
			_checkBoxDocumentCenter.UseVisualStyleBackColor = true;
			_checkBoxDocumentCenter.CheckedChanged += SomethingChanged;
			//
			// checkBoxCoverPage
			//
			checkBoxCoverPage.AutoSize = true;
			checkBoxCoverPage.Checked = true;
			checkBoxCoverPage.CheckState = CheckState.Checked;
			checkBoxCoverPage.Location = new Point(14, 77);
			checkBoxCoverPage.Name = "checkBoxCoverPage";
			checkBoxCoverPage.Size = new Size(216, 17);
			checkBoxCoverPage.TabIndex = 3;
			checkBoxCoverPage.Text = "Include Cover Page of Options &Selected";
			checkBoxCoverPage.UseVisualStyleBackColor = true;
			checkBoxCoverPage.CheckedChanged += CheckBoxCoverPage_CheckedChanged;
			//
			// checkBoxFootnotes
			//
			checkBoxFootnotes.AutoSize = true;
			checkBoxFootnotes.Checked = true;
			checkBoxFootnotes.CheckState = CheckState.Checked;
			checkBoxFootnotes.Location = new Point(14, 55);
			checkBoxFootnotes.Name = "checkBoxFootnotes";
			checkBoxFootnotes.Size = new Size(197, 17);
			checkBoxFootnotes.TabIndex = 2;
			checkBoxFootnotes.Text = "Include Recommendation &Footnotes";
			checkBoxFootnotes.UseVisualStyleBackColor = true;
			checkBoxFootnotes.CheckedChanged += SomethingChanged;
			//
			// _upDownNumberOfCopies
			//
			_upDownNumberOfCopies.Location = new Point(109, 25);
			_upDownNumberOfCopies.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			_upDownNumberOfCopies.Name = "_upDownNumberOfCopies";
			_upDownNumberOfCopies.Size = new Size(38, 20);
			_upDownNumberOfCopies.TabIndex = 1;
			_upDownNumberOfCopies.Value = new decimal(new int[] { 1, 0, 0, 0 });
			_upDownNumberOfCopies.ValueChanged += SomethingChanged;
			_upDownNumberOfCopies.Enter += UpDownNumberOfCopies_Enter;
			//
			// label1
			//
			label1.AutoSize = true;
			label1.Location = new Point(11, 27);
			label1.Name = "label1";
			label1.Size = new Size(94, 13);
			label1.TabIndex = 0;
			label1.Text = "Number of &Copies:";
			//
			// groupBox1
			//
			groupBox1.Controls.Add(groupBox3);
			groupBox1.Controls.Add(_checkBoxContinuingCare);
			groupBox1.Controls.Add(checkBoxIncludeSchedManageGraphs);
			groupBox1.Controls.Add(checkBoxIncludeSchManageHygDetail);
			groupBox1.Controls.Add(checkBoxIncludeSchManageDentDetail);
			groupBox1.Controls.Add(_checkBoxScheduleManagement);
			groupBox1.Controls.Add(checkBoxIncludeCCGraphs);
			groupBox1.Controls.Add(checkBoxIncludePatAnalysisGraphs);
			groupBox1.Controls.Add(checkBoxIncludePatAnalysisDetail);
			groupBox1.Controls.Add(_checkBoxNewPatAnalysis);
			groupBox1.Controls.Add(checkBoxIncludeCollectionsGraphs);
			groupBox1.Controls.Add(_checkBoxCollections);
			groupBox1.Controls.Add(checkBoxIncludeGraphs);
			groupBox1.Controls.Add(checkBoxIncludeHygienistDetail);
			groupBox1.Controls.Add(checkBoxIncludeDentistDetail);
			groupBox1.Controls.Add(_checkBoxProduction);
			groupBox1.Location = new Point(479, 17);
			groupBox1.Name = "groupBox1";
			groupBox1.Size = new Size(294, 591);
			groupBox1.TabIndex = 11;
			groupBox1.TabStop = false;
			groupBox1.Text = "Select Report &Sections && Related Options";
			//
			// groupBox3
			//
			groupBox3.Controls.Add(_listCCTypes);
			groupBox3.Location = new Point(10, 248);
			groupBox3.Name = "groupBox3";
			groupBox3.Size = new Size(278, 216);
			groupBox3.TabIndex = 16;
			groupBox3.TabStop = false;
			groupBox3.Text = "Select CC Types";
			//
			// _listCCTypes
			//
			_listCCTypes.AllChecked = false;
			_listCCTypes.AllowGroups = false;
			_listCCTypes.Columns.AddRange(new ColumnHeader[] { _ccTypeColumn, _ccDescriptColumn });
			_listCCTypes.Dock = DockStyle.Fill;
			_listCCTypes.Location = new Point(3, 16);
			_listCCTypes.Name = "_listCCTypes";
			_listCCTypes.ShowAll = true;
			_listCCTypes.ShowHeaders = ColumnHeaderStyle.Clickable;
			_listCCTypes.ShowSearch = false;
			_listCCTypes.Size = new Size(272, 197);
			_listCCTypes.TabIndex = 10;
			_listCCTypes.SelectionChanged += ListBoxCCTypes_SelectedIndexChanged;
			//
			// _ccTypeColumn
			//
			_ccTypeColumn.AspectName = "Name";
			_ccTypeColumn.Groupable = false;
			_ccTypeColumn.MinimumWidth = 3;
			_ccTypeColumn.Text = "Type";
			_ccTypeColumn.Width = 80;
			//
			// _ccDescriptColumn
			//
			_ccDescriptColumn.AspectName = "Description";
			_ccDescriptColumn.FillsFreeSpace = true;
			_ccDescriptColumn.Groupable = false;
			_ccDescriptColumn.MinimumWidth = 3;
			_ccDescriptColumn.Text = "Description";
			_ccDescriptColumn.Width = 182;
			//
			// _checkBoxContinuingCare
			//
			_checkBoxContinuingCare.AutoSize = true;
			_checkBoxContinuingCare.Checked = true;
			_checkBoxContinuingCare.CheckState = CheckState.Checked;
			_checkBoxContinuingCare.Location = new Point(10, 229);
			_checkBoxContinuingCare.Name = "_checkBoxContinuingCare";
			_checkBoxContinuingCare.Size = new Size(101, 17);
			_checkBoxContinuingCare.TabIndex = 9;
			_checkBoxContinuingCare.Text = "Co&ntinuing Care";
			_checkBoxContinuingCare.UseVisualStyleBackColor = true;
			_checkBoxContinuingCare.CheckedChanged += CheckBoxContinuingCare_CheckedChanged;
			//
			// checkBoxIncludeSchedManageGraphs
			//
			checkBoxIncludeSchedManageGraphs.AutoSize = true;
			checkBoxIncludeSchedManageGraphs.Checked = true;
			checkBoxIncludeSchedManageGraphs.CheckState = CheckState.Checked;
			checkBoxIncludeSchedManageGraphs.Location = new Point(39, 565);
			checkBoxIncludeSchedManageGraphs.Name = "checkBoxIncludeSchedManageGraphs";
			checkBoxIncludeSchedManageGraphs.Size = new Size(226, 17);
			checkBoxIncludeSchedManageGraphs.TabIndex = 15;
			checkBoxIncludeSchedManageGraphs.Text = "Include Graphs for Schedule Management";
			checkBoxIncludeSchedManageGraphs.UseVisualStyleBackColor = true;
			checkBoxIncludeSchedManageGraphs.CheckedChanged += SomethingChanged;
			//
			// checkBoxIncludeSchManageHygDetail
			//
			checkBoxIncludeSchManageHygDetail.AutoSize = true;
			checkBoxIncludeSchManageHygDetail.Checked = true;
			checkBoxIncludeSchManageHygDetail.CheckState = CheckState.Checked;
			checkBoxIncludeSchManageHygDetail.Location = new Point(39, 541);
			checkBoxIncludeSchManageHygDetail.Name = "checkBoxIncludeSchManageHygDetail";
			checkBoxIncludeSchManageHygDetail.Size = new Size(137, 17);
			checkBoxIncludeSchManageHygDetail.TabIndex = 14;
			checkBoxIncludeSchManageHygDetail.Text = "Include Hygienist Detail";
			checkBoxIncludeSchManageHygDetail.UseVisualStyleBackColor = true;
			checkBoxIncludeSchManageHygDetail.CheckedChanged += SomethingChanged;
			//
			// checkBoxIncludeSchManageDentDetail
			//
			checkBoxIncludeSchManageDentDetail.AutoSize = true;
			checkBoxIncludeSchManageDentDetail.Checked = true;
			checkBoxIncludeSchManageDentDetail.CheckState = CheckState.Checked;
			checkBoxIncludeSchManageDentDetail.Location = new Point(39, 517);
			checkBoxIncludeSchManageDentDetail.Name = "checkBoxIncludeSchManageDentDetail";
			checkBoxIncludeSchManageDentDetail.Size = new Size(127, 17);
			checkBoxIncludeSchManageDentDetail.TabIndex = 13;
			checkBoxIncludeSchManageDentDetail.Text = "Include Dentist Detail";
			checkBoxIncludeSchManageDentDetail.UseVisualStyleBackColor = true;
			checkBoxIncludeSchManageDentDetail.CheckedChanged += SomethingChanged;
			//
			// _checkBoxScheduleManagement
			//
			_checkBoxScheduleManagement.AutoSize = true;
			_checkBoxScheduleManagement.Checked = true;
			_checkBoxScheduleManagement.CheckState = CheckState.Checked;
			_checkBoxScheduleManagement.Location = new Point(10, 493);
			_checkBoxScheduleManagement.Name = "_checkBoxScheduleManagement";
			_checkBoxScheduleManagement.Size = new Size(136, 17);
			_checkBoxScheduleManagement.TabIndex = 12;
			_checkBoxScheduleManagement.Text = "Sch&edule Management";
			_checkBoxScheduleManagement.UseVisualStyleBackColor = true;
			_checkBoxScheduleManagement.CheckedChanged += CheckBoxScheduleManagement_CheckedChanged;
			//
			// checkBoxIncludeCCGraphs
			//
			checkBoxIncludeCCGraphs.AutoSize = true;
			checkBoxIncludeCCGraphs.Checked = true;
			checkBoxIncludeCCGraphs.CheckState = CheckState.Checked;
			checkBoxIncludeCCGraphs.Location = new Point(39, 470);
			checkBoxIncludeCCGraphs.Name = "checkBoxIncludeCCGraphs";
			checkBoxIncludeCCGraphs.Size = new Size(191, 17);
			checkBoxIncludeCCGraphs.TabIndex = 11;
			checkBoxIncludeCCGraphs.Text = "Include Graphs for Continuing Care";
			checkBoxIncludeCCGraphs.UseVisualStyleBackColor = true;
			checkBoxIncludeCCGraphs.CheckedChanged += SomethingChanged;
			//
			// checkBoxIncludePatAnalysisGraphs
			//
			checkBoxIncludePatAnalysisGraphs.AutoSize = true;
			checkBoxIncludePatAnalysisGraphs.Checked = true;
			checkBoxIncludePatAnalysisGraphs.CheckState = CheckState.Checked;
			checkBoxIncludePatAnalysisGraphs.Location = new Point(39, 206);
			checkBoxIncludePatAnalysisGraphs.Name = "checkBoxIncludePatAnalysisGraphs";
			checkBoxIncludePatAnalysisGraphs.Size = new Size(215, 17);
			checkBoxIncludePatAnalysisGraphs.TabIndex = 8;
			checkBoxIncludePatAnalysisGraphs.Text = "Include Graphs for New Patient Analysis";
			checkBoxIncludePatAnalysisGraphs.UseVisualStyleBackColor = true;
			checkBoxIncludePatAnalysisGraphs.CheckedChanged += SomethingChanged;
			//
			// checkBoxIncludePatAnalysisDetail
			//
			checkBoxIncludePatAnalysisDetail.AutoSize = true;
			checkBoxIncludePatAnalysisDetail.Checked = true;
			checkBoxIncludePatAnalysisDetail.CheckState = CheckState.Checked;
			checkBoxIncludePatAnalysisDetail.Location = new Point(39, 183);
			checkBoxIncludePatAnalysisDetail.Name = "checkBoxIncludePatAnalysisDetail";
			checkBoxIncludePatAnalysisDetail.Size = new Size(127, 17);
			checkBoxIncludePatAnalysisDetail.TabIndex = 7;
			checkBoxIncludePatAnalysisDetail.Text = "Include Dentist Detail";
			checkBoxIncludePatAnalysisDetail.UseVisualStyleBackColor = true;
			checkBoxIncludePatAnalysisDetail.CheckedChanged += SomethingChanged;
			//
			// _checkBoxNewPatAnalysis
			//
			_checkBoxNewPatAnalysis.AutoSize = true;
			_checkBoxNewPatAnalysis.Checked = true;
			_checkBoxNewPatAnalysis.CheckState = CheckState.Checked;
			_checkBoxNewPatAnalysis.Location = new Point(10, 160);
			_checkBoxNewPatAnalysis.Name = "_checkBoxNewPatAnalysis";
			_checkBoxNewPatAnalysis.Size = new Size(125, 17);
			_checkBoxNewPatAnalysis.TabIndex = 6;
			_checkBoxNewPatAnalysis.Text = "Ne&w Patient Analysis";
			_checkBoxNewPatAnalysis.UseVisualStyleBackColor = true;
			_checkBoxNewPatAnalysis.CheckedChanged += CheckBoxNewPatAnalysis_CheckedChanged;
			//
			// checkBoxIncludeCollectionsGraphs
			//
			checkBoxIncludeCollectionsGraphs.AutoSize = true;
			checkBoxIncludeCollectionsGraphs.Checked = true;
			checkBoxIncludeCollectionsGraphs.CheckState = CheckState.Checked;
			checkBoxIncludeCollectionsGraphs.Location = new Point(39, 137);
			checkBoxIncludeCollectionsGraphs.Name = "checkBoxIncludeCollectionsGraphs";
			checkBoxIncludeCollectionsGraphs.Size = new Size(152, 17);
			checkBoxIncludeCollectionsGraphs.TabIndex = 5;
			checkBoxIncludeCollectionsGraphs.Text = "Include Collections Graphs";
			checkBoxIncludeCollectionsGraphs.UseVisualStyleBackColor = true;
			checkBoxIncludeCollectionsGraphs.CheckedChanged += SomethingChanged;
			//
			// _checkBoxCollections
			//
			_checkBoxCollections.AutoSize = true;
			_checkBoxCollections.Checked = true;
			_checkBoxCollections.CheckState = CheckState.Checked;
			_checkBoxCollections.Location = new Point(10, 114);
			_checkBoxCollections.Name = "_checkBoxCollections";
			_checkBoxCollections.Size = new Size(77, 17);
			_checkBoxCollections.TabIndex = 4;
			_checkBoxCollections.Text = "Co&llections";
			_checkBoxCollections.UseVisualStyleBackColor = true;
			_checkBoxCollections.CheckedChanged += CheckBoxCollections_CheckedChanged;
			//
			// checkBoxIncludeGraphs
			//
			checkBoxIncludeGraphs.AutoSize = true;
			checkBoxIncludeGraphs.Checked = true;
			checkBoxIncludeGraphs.CheckState = CheckState.Checked;
			checkBoxIncludeGraphs.Location = new Point(39, 91);
			checkBoxIncludeGraphs.Name = "checkBoxIncludeGraphs";
			checkBoxIncludeGraphs.Size = new Size(167, 17);
			checkBoxIncludeGraphs.TabIndex = 3;
			checkBoxIncludeGraphs.Text = "Include Graphs for Production";
			checkBoxIncludeGraphs.UseVisualStyleBackColor = true;
			checkBoxIncludeGraphs.CheckedChanged += SomethingChanged;
			//
			// checkBoxIncludeHygienistDetail
			//
			checkBoxIncludeHygienistDetail.AutoSize = true;
			checkBoxIncludeHygienistDetail.Checked = true;
			checkBoxIncludeHygienistDetail.CheckState = CheckState.Checked;
			checkBoxIncludeHygienistDetail.Location = new Point(39, 68);
			checkBoxIncludeHygienistDetail.Name = "checkBoxIncludeHygienistDetail";
			checkBoxIncludeHygienistDetail.Size = new Size(137, 17);
			checkBoxIncludeHygienistDetail.TabIndex = 2;
			checkBoxIncludeHygienistDetail.Text = "Include Hygienist Detail";
			checkBoxIncludeHygienistDetail.UseVisualStyleBackColor = true;
			checkBoxIncludeHygienistDetail.CheckedChanged += SomethingChanged;
			//
			// checkBoxIncludeDentistDetail
			//
			checkBoxIncludeDentistDetail.AutoSize = true;
			checkBoxIncludeDentistDetail.Checked = true;
			checkBoxIncludeDentistDetail.CheckState = CheckState.Checked;
			checkBoxIncludeDentistDetail.Location = new Point(39, 45);
			checkBoxIncludeDentistDetail.Name = "checkBoxIncludeDentistDetail";
			checkBoxIncludeDentistDetail.Size = new Size(127, 17);
			checkBoxIncludeDentistDetail.TabIndex = 1;
			checkBoxIncludeDentistDetail.Text = "Include Dentist Detail";
			checkBoxIncludeDentistDetail.UseVisualStyleBackColor = true;
			checkBoxIncludeDentistDetail.CheckedChanged += SomethingChanged;
			//
			// _checkBoxProduction
			//
			_checkBoxProduction.AutoSize = true;
			_checkBoxProduction.Checked = true;
			_checkBoxProduction.CheckState = CheckState.Checked;
			_checkBoxProduction.Location = new Point(10, 22);
			_checkBoxProduction.Name = "_checkBoxProduction";
			_checkBoxProduction.Size = new Size(77, 17);
			_checkBoxProduction.TabIndex = 0;
			_checkBoxProduction.Text = "Prod&uction";
			_checkBoxProduction.UseVisualStyleBackColor = true;
			_checkBoxProduction.CheckedChanged += CheckBoxProduction_CheckedChanged;
			//
			// label2
			//
			label2.AutoSize = true;
			label2.Location = new Point(248, 627);
			label2.Name = "label2";
			label2.Size = new Size(311, 13);
			label2.TabIndex = 15;
			label2.Text = "This is a detailed report that takes considerable time to generate.";
			//
			// btnHelp
			//
			btnHelp.BackgroundImage = Properties.Resources.icon_help_with_circle;
			btnHelp.BackgroundImageLayout = ImageLayout.Zoom;
			btnHelp.FlatAppearance.BorderSize = 0;
			btnHelp.FlatAppearance.MouseOverBackColor = SystemColors.GradientActiveCaption;
			btnHelp.FlatStyle = FlatStyle.Flat;
			btnHelp.Location = new Point(5, 617);
			btnHelp.Name = "btnHelp";
			btnHelp.Size = new Size(30, 32);
			btnHelp.TabIndex = 14;
			btnHelp.UseVisualStyleBackColor = true;
			btnHelp.Click += HelpButton_Clicked;
			//
			// groupBox2
			//
			groupBox2.Controls.Add(radioIncludeDSTime);
			groupBox2.Controls.Add(radioExcludeDSTime);
			groupBox2.Location = new Point(5, 293);
			groupBox2.Name = "groupBox2";
			groupBox2.Size = new Size(200, 85);
			groupBox2.TabIndex = 7;
			groupBox2.TabStop = false;
			groupBox2.Text = "Unfilled Hours Calculations:";
			//
			// radioIncludeDSTime
			//
			radioIncludeDSTime.AutoSize = true;
			radioIncludeDSTime.Location = new Point(10, 51);
			radioIncludeDSTime.Name = "radioIncludeDSTime";
			radioIncludeDSTime.Size = new Size(177, 17);
			radioIncludeDSTime.TabIndex = 1;
			radioIncludeDSTime.TabStop = true;
			radioIncludeDSTime.Text = "Include Double-Scheduled Time";
			radioIncludeDSTime.UseVisualStyleBackColor = true;
			radioIncludeDSTime.CheckedChanged += DoubleTimeChanged;
			//
			// radioExcludeDSTime
			//
			radioExcludeDSTime.AutoSize = true;
			radioExcludeDSTime.Location = new Point(10, 24);
			radioExcludeDSTime.Name = "radioExcludeDSTime";
			radioExcludeDSTime.Size = new Size(183, 17);
			radioExcludeDSTime.TabIndex = 0;
			radioExcludeDSTime.TabStop = true;
			radioExcludeDSTime.Text = "Exclude Double-Scheduled Time ";
			radioExcludeDSTime.UseVisualStyleBackColor = true;
			radioExcludeDSTime.CheckedChanged += DoubleTimeChanged;
			//
			// _errorProvider
			//
			_errorProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
			_errorProvider.ContainerControl = this;
			_errorProvider.Icon = (System.Drawing.Icon)resources.GetObject("_errorProvider.Icon");
			_errorProvider.RightToLeft = true;
			//
			// _listBillingTypes
			//
			_listBillingTypes.AllChecked = false;
			_listBillingTypes.AllowGroups = false;
			_listBillingTypes.Dock = DockStyle.Fill;
			_listBillingTypes.Location = new Point(3, 16);
			_listBillingTypes.Name = "_listBillingTypes";
			_listBillingTypes.ShowAll = true;
			_listBillingTypes.ShowHeaders = ColumnHeaderStyle.Clickable;
			_listBillingTypes.ShowSearch = false;
			_listBillingTypes.Size = new Size(249, 185);
			_listBillingTypes.TabIndex = 9;
			_listBillingTypes.SelectionChanged += BillingTypes_SelectionChanged;
			//
			// groupBox4
			//
			groupBox4.Controls.Add(_listBoxHygienist);
			groupBox4.Location = new Point(345, 17);
			groupBox4.Name = "groupBox4";
			groupBox4.Size = new Size(126, 206);
			groupBox4.TabIndex = 9;
			groupBox4.TabStop = false;
			groupBox4.Text = "Select &Hygienists";
			//
			// groupBox5
			//
			groupBox5.Controls.Add(_listBillingTypes);
			groupBox5.Location = new Point(216, 229);
			groupBox5.Name = "groupBox5";
			groupBox5.Size = new Size(255, 204);
			groupBox5.TabIndex = 18;
			groupBox5.TabStop = false;
			groupBox5.Text = "Select &Billing Types";
			//
			// KPIReportForm
			//
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			AutoSizeMode = AutoSizeMode.GrowAndShrink;
			ClientSize = new Size(784, 661);
			ControlBox = false;
			Controls.Add(groupBox5);
			Controls.Add(groupBox4);
			Controls.Add(groupBox2);
			Controls.Add(btnHelp);
			Controls.Add(groupBoxAsOf);
			Controls.Add(groupBoxProdBy);
			Controls.Add(groupBoxCalcBy);
			Controls.Add(groupBoxDentists);
			Controls.Add(groupBox1);
			Controls.Add(groupBoxReportOptions);
			Controls.Add(label2);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
			MinimumSize = new Size(759, 687);
			Name = "KPIReportForm";
			ShowIcon = true;
			StartPosition = FormStartPosition.CenterScreen;
			Text = "Practice Advisor Report";
			FormClosing += KPIReportForm_FormClosing;
			FormClosed += KPIReportForm_FormClosed;
			Load += KPIReportForm_Load;
			Controls.SetChildIndex(label2, 0);
			Controls.SetChildIndex(groupBoxReportOptions, 0);
			Controls.SetChildIndex(groupBox1, 0);
			Controls.SetChildIndex(groupBoxDentists, 0);
			Controls.SetChildIndex(groupBoxCalcBy, 0);
			Controls.SetChildIndex(groupBoxProdBy, 0);
			Controls.SetChildIndex(groupBoxAsOf, 0);
			Controls.SetChildIndex(OKButton, 0);
			Controls.SetChildIndex(saveReserveButton, 0);
			Controls.SetChildIndex(cancelButton, 0);
			Controls.SetChildIndex(manageThemeButton, 0);
			Controls.SetChildIndex(saveThemeButton, 0);
			Controls.SetChildIndex(manageReserveButton, 0);
			Controls.SetChildIndex(themeComboBox, 0);
			Controls.SetChildIndex(themesLabel, 0);
			Controls.SetChildIndex(btnHelp, 0);
			Controls.SetChildIndex(groupBox2, 0);
			Controls.SetChildIndex(groupBox4, 0);
			Controls.SetChildIndex(groupBox5, 0);
			groupBoxAsOf.ResumeLayout(false);
			groupBoxProdBy.ResumeLayout(false);
			groupBoxProdBy.PerformLayout();
			groupBoxCalcBy.ResumeLayout(false);
			groupBoxCalcBy.PerformLayout();
			groupBoxDentists.ResumeLayout(false);
			groupBoxReportOptions.ResumeLayout(false);
			groupBoxReportOptions.PerformLayout();
			((ISupportInitialize)_upDownNumberOfCopies).EndInit();
			groupBox1.ResumeLayout(false);
			groupBox1.PerformLayout();
			groupBox3.ResumeLayout(false);
			groupBox2.ResumeLayout(false);
			groupBox2.PerformLayout();
			((ISupportInitialize)_errorProvider).EndInit();
			groupBox4.ResumeLayout(false);
			groupBox5.ResumeLayout(false);
			ResumeLayout(false);
			PerformLayout();
		}
		#endregion

	}
}
