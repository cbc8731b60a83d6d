namespace Rallato.Common.Interfaces.Settings
{
	/// <summary>
	/// How a theme (a saved set of options) is stored; members are added as their callers come in.
	/// </summary>
	public enum EThemeType
	{
		Invalid = 0,
		Unknown,
		// Rallato.ThemeEngine (153): user themes are StandardTheme; the built-in one is DefaultTheme;
		// a workstation's last-used record is LastUsed, or Modified (ModifiedCurrent, as the theme
		// manager marks it) when it differs from its saved theme.
		StandardTheme,
		DefaultTheme,
		CurrentTheme,
		ModifiedCurrent,
		CommandCenterTheme,
		LastUsed,
		Modified,
		Temporary,
		// Rallato.SettingsEngine.Themes (034): themes of the Cust files are Reserved or Shared;
		// a module's built-in ones DefaultOption; the working copy of a theme that was deleted is
		// Deleted, TemporaryDeletedFromDefault or TemporaryDeletedOption.
		Reserved,
		Shared,
		DefaultOption,
		Deleted,
		TemporaryDeletedFromDefault,
		TemporaryDeletedOption,
		// The treatment settings (068): built-in case outlines that the outline list leaves out.
		Developer
	}
}
