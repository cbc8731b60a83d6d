using System;
using System.Collections.Generic;

namespace Rallato.Common.Interfaces.Settings
{
	/// <summary>
	/// The owner of a form's current theme for the theme dialogs that build their own theme
	/// manager: the key and class of its theme files, its flavour and its built-in themes.
	/// </summary>
	public interface ISettingsManagerEx
	{
		IThemeEx CurrentTheme { get; set; }

		List<IThemeEx> GetDefaultThemes();

		string ThemeKey { get; }

		EThemeManagerFlavor Flavor { get; }

		Type ThemeClassType { get; }
	}
}
