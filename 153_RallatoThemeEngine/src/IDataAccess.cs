using System.Collections.Generic;
using Rallato.PORep.Misc;
using Rallato.Common.Interfaces.Settings;

namespace Rallato.ThemeEngine
{
    /// <summary>
    /// Storage for theme records, keyed by themeKey. LoadTheme and DeleteTheme find a single record
    /// by key, name and type.
    /// </summary>
    public interface IDataAccess
    {
        /// <summary>
        /// Loads the Themes
        /// </summary>
        List<ThemeRecord> LoadThemes(string themeKey);

        /// <summary>
        /// Gets the last used theme.
        /// </summary>
        ThemeRecord GetLastUsedTheme(string themeKey);

        /// <summary>
        /// Sets the last used theme.
        /// </summary>
        bool SetLastUsedTheme(ThemeRecord lastUsedTheme);

        /// <summary>
        /// Saves the theme to the Database
        /// </summary>
        bool SaveTheme(ThemeRecord themeToSave);

        /// <summary>
        /// ThemeManager relies on ThemeId to pick the row that gets updated.
        /// </summary>
        bool UpdateTheme(ThemeRecord themeToUpdate);

        /// <summary>
        /// ThemeManager treats a null return as "not stored".
        /// </summary>
        ThemeRecord LoadTheme(string themeKey, string themeName, EThemeType themeType);

        bool DeleteTheme(string themeKey, string themeName, EThemeType themeType);
    }
}
