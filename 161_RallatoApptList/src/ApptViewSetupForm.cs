/*
 * Appointment list setup dialog that turns its provider, operatory and appointment type
 * selections, search span and production checkbox into an ApptViewSetupTheme, and back again.
 * Launch checks the user's rights, builds a ThemeManager for the "ApptViewSetup" themes, relabels
 * it for lists and shows the form modally. On load the three lists get their data providers and
 * the span defaults to 7 weeks. GetDialogSettings reads the controls into a theme and
 * ApplyThemeToDialog writes a theme into them, while column settings come only from the
 * constructor's bytes.
 */
using Rallato.Common.Controls.Core;
using Rallato.Common.Interfaces.Settings;
using Rallato.Common.Progress;
using Rallato.Common.RecurringTasks;
using Rallato.Common.Security;
using Rallato.Controls.Core.DataProviders;
using Rallato.Shared.Legacy;
using Rallato.ThemeEngine;
using System;
using System.Windows.Forms;

namespace Rallato.ApptList
{
	public partial class ApptViewSetupForm : ThemeBaseDialog
	{
		#region Fields
		/// <summary>
		/// Column layout given by the caller; GetDialogSettings converts it into the string stored
		/// on every theme this form builds, so saved lists carry it unchanged.
		/// </summary>
		private byte[] _newColumnSettingsBytes;
		private const string _defaultThemeName = "ASAP";
		private byte[] _oldColumnSettingsBytes;
		#endregion

		#region Constructors

		/// <summary>
		/// columnSettingsBytes is null when Launch is called without an argument; it is stored as
		/// given.
		/// </summary>
		public ApptViewSetupForm(ThemeManager manager, byte[] columnSettingsBytes) : base(manager)
		{
			_newColumnSettingsBytes = columnSettingsBytes;
			_oldColumnSettingsBytes = new byte[0];
			_manager = manager;
			InitializeComponent();
		}
		#endregion

		#region Static Methods

		public static DialogResult Launch(byte[] welvavelBytes = null)
		{
			// Without the appointment list menu right the form is never created and the caller
			// just gets Cancel.
			if (!Password.CheckRights(EPermission.ApptBookApptListsMenu))
			{
				return DialogResult.Cancel;
			}
			ThemeManager manager = GetNewThemeManager();
			SetDialogLabels(manager);
			var aform = new ApptViewSetupForm(manager, welvavelBytes);
			return aform.ShowDialog();
		}

		private static void SetDialogLabels(ThemeManager manager)
		{
			manager.SaveThemeWindowText = "Save List";
			manager.SaveThemeText = "&Lists";
			manager.NewThemeNameText = "&New List Name";
			manager.ManageThemeWindowText = "Manage Saved Lists";
			manager.ManageThemeText = "&Lists";
		}

		public static ApptViewSetupTheme GetLastTheme()
		{
			ThemeManager manager = GetNewThemeManager();
			// The cast relies on GetNewThemeManager having loaded the themes as
			// ApptViewSetupTheme.
			return (ApptViewSetupTheme)manager.GetLastTheme();
		}

		public static ThemeManager GetNewThemeManager()
		{
			var dataAccess = new ThemeDataAccess();
			// The "ApptViewSetup" key selects which stored themes this manager handles; Launch,
			// GetLastTheme and ReloadThemeManager all get it through this method.
			var manager = new ThemeManager(dataAccess, "ApptViewSetup");
			manager.GetThemes<ApptViewSetupTheme>();
			return manager;
		}
		#endregion

		#region Overrides
		private void ApptViewSetupForm_Load(object sender, EventArgs e)
		{
			_providerListControl.DataSourceProvider = new ProviderStaffDataProvider(EUserFilter.PrimarySecondaryStaff);
			_opAllListControl.DataSourceProvider = new OperatoryDataProvider();
			_apptTypeAllListControl.DataSourceProvider = new ApptTypeDataProvider();
			// Default span of search is 7 weeks; the designer caps the unit value at 100.
			_optionalRelativeDateControl.RelativeDateOffset = ERelativeDateOffset.Weeks;
			_optionalRelativeDateControl.UnitValue = 7;

			_optionalRelativeDateControl.BringToFront();
		}

		public override ThemeManager ReloadThemeManager()
		{
			return GetNewThemeManager();
		}

		public override IThemeEngineTheme GetDefaultFromDialog()
		{
			var theme = (ApptViewSetupTheme)GetThemeFromDialog();
			// Built from the current control values, then renamed and tagged as the default theme,
			// so the default keeps the user's present selections.
			theme.ThemeName = _defaultThemeName;
			theme.ThemeType = EThemeType.DefaultTheme;
			return theme;
		}

		public override IThemeEngineTheme GetThemeFromDialog()
		{
			ApptViewSetupTheme setup = GetDialogSettings();
			return(setup);
		}

		public ApptViewSetupTheme GetDialogSettings()
		{
			var setup = new ApptViewSetupTheme();

			// Each list is flattened to a string of its selected items; ApplyThemeToDialog
			// reverses this with SetSelectedItemsFromString.
			setup.ProviderListString = _providerListControl.SelectedItemsAsString();
			setup.OperatoryListString = _opAllListControl.SelectedItemsAsString();
			setup.ApptTypeListString = _apptTypeAllListControl.SelectedItemsAsString();
			setup.TimeSpanType = _optionalRelativeDateControl.RelativeDateOffset;
			setup.TimeSpanNumber = _optionalRelativeDateControl.UnitValue;
			setup.DateOption = _optionalRelativeDateControl.DateOption;
			setup.ViewProductionAmounts = checkBoxViewProduction.Checked;
			setup.ColumnSettings = ApptViewSetupTheme.ConvertColumnSettingsToString(_newColumnSettingsBytes);

			return setup;
		}

		public override void ApplyThemeToDialog(IThemeEngineTheme theThemeToApply)
		{
			ApptViewSetupTheme setup;
			setup = (ApptViewSetupTheme)theThemeToApply;
			_providerListControl.SetSelectedItemsFromString(setup.ProviderListString);
			_opAllListControl.SetSelectedItemsFromString(setup.OperatoryListString);
			_apptTypeAllListControl.SetSelectedItemsFromString(setup.ApptTypeListString);
			_optionalRelativeDateControl.RelativeDateOffset = setup.TimeSpanType;
			_optionalRelativeDateControl.UnitValue = setup.TimeSpanNumber;
			_optionalRelativeDateControl.DateOption = setup.DateOption;
			checkBoxViewProduction.Checked = setup.ViewProductionAmounts;
			_oldColumnSettingsBytes = ApptViewSetupTheme.ConvertStringToColumnSettings(setup.ColumnSettings);
		}
		#endregion

		#region Control Events

		private void HoverSetup_Click(object sender, EventArgs e)
		{
			ApptBook.API.HoverWindow.SetupHoverWindow.Launch();
		}

		private void OptionalRelativeDateControl_NextPrevCombo_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Choosing the All dates option puts a warning next to the span label; any other
			// option sets an empty message in its place.
			if (_optionalRelativeDateControl.DateOption == EDateOption.All)
			{
				_rallatoErrorProvider.SetError(_labelRelativeDate, "The All Dates Span of Search should only be used with the Broken, Wait/Will Call, or Pinboard appointment Types");
			}
			else
			{
				_rallatoErrorProvider.SetError(_labelRelativeDate, String.Empty);
			}
		}

		#endregion
	}
}
