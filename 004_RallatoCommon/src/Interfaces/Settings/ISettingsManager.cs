namespace Rallato.Common.Interfaces.Settings
{
	/// <summary>
	/// The owner of a form's current theme, which the theme dialogs read, change and restore.
	/// </summary>
	public interface ISettingsManager
	{
		ITheme CurrentTheme { get; set; }

		ITheme GetDefaultTheme();

		string GetDefaultThemeName();
	}
}
