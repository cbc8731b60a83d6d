namespace Rallato.Common.Interfaces.Settings
{
	/// <summary>
	/// A named set of saved options; the theme type tells how the set was stored.
	/// </summary>
	public interface ITheme
	{
		string ThemeName { get; set; }
		EThemeType ThemeType { get; set; }
	}
}
