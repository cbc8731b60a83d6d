using System.Collections.Generic;

namespace Rallato.Common.Interfaces.Settings
{
	/// <summary>
	/// The themes stored under one key, as the theme engine's manager holds them.
	/// </summary>
	public interface IThemeManager
	{
		List<IThemeEngineTheme> AvailableThemes { get; }
		IThemeEngineTheme GetStartUpThemeToSelect();
	}
}
