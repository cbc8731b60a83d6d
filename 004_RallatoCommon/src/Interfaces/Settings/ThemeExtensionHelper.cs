namespace Rallato.Common.Interfaces.Settings
{
	/// <summary>
	/// Whether a theme is a working copy (not saved in a theme file): temporary, modified, or the
	/// copy kept of a deleted theme.
	/// </summary>
	public static class ThemeExtensionHelper
	{
		public static bool IsTemporary(this EThemeType themeType)
		{
			switch (themeType)
			{
				case EThemeType.Temporary:
				case EThemeType.Modified:
				case EThemeType.Deleted:
				case EThemeType.TemporaryDeletedFromDefault:
				case EThemeType.TemporaryDeletedOption:
					return true;
				default:
					return false;
			}
		}

		public static bool IsTemporary(this ITheme theme)
		{
			return theme != null && theme.ThemeType.IsTemporary();
		}
	}
}
