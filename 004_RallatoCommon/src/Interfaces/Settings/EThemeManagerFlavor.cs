namespace Rallato.Common.Interfaces.Settings
{
	/// <summary>
	/// What a theme manager's themes are called in its dialogs: themes, options, templates or
	/// button sets. The short names are the same values under the names the dialogs use.
	/// </summary>
	public enum EThemeManagerFlavor
	{
		GlobalThemeManager = 0,
		ModuleColorScheme = 1,
		ModuleInstanceColorScheme = 2,
		ToolbarTheme = 3,
		// The case presentation outlines: the treatment settings' list (068) and the Presenter's
		// outline dialogs (187).
		FlexBase = 4,
		FlavorTempl = 5,
		FlavorCaseTempl = 6,
	}
}
