namespace Rallato.Common.Interfaces.Settings
{
	/// <summary>
	/// A theme kept by the theme engine (Rallato.ThemeEngine): its stored id and the name shown for
	/// it, and the ways to compare it and to rebuild it from its stored JSON.
	/// </summary>
	public interface IThemeEngineTheme : ITheme
	{
		int ThemeId { get; set; }
		string DisplayName { get; set; }

		bool DataIsEqual(IThemeEngineTheme otherGuy);
		IThemeEngineTheme UpdateSerializeBytes(string savedData);
		IThemeEngineTheme ConvertThemeRecordToThemeBase(string dataString);
		IThemeEngineTheme GetDefaultTheme();
	}
}
