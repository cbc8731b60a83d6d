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
	}
}
