namespace Rallato.Common.Interfaces.Settings
{
	/// <summary>
	/// Raised before an element of a theme changes, with a copy of the theme as it was.
	/// </summary>
	public delegate void ThemeElementChanging(IThemeEx unmodifiedClone);

	/// <summary>
	/// A theme that tells when one of its elements is about to change.
	/// </summary>
	public interface IThemeEx : ITheme
	{
		event ThemeElementChanging OnThemeElementChanging;
	}
}
