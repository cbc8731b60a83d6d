/*
 * An untyped contract for managing a set of filter themes. It covers getting and setting the
 * current theme, a default, saving by name or as last used, deleting, renaming and replacing, and
 * building from the current theme. Events report changes, additions, removals and renames, and
 * request theme building. The generic IFilterThemeService<T> narrows the getters to a concrete
 * theme type.
 */
using System;
using System.Collections.Generic;
using Rallato.Common.Interfaces.Settings;


namespace Report.Common.Services.NonGeneric
{
    public interface IFilterThemeService
    {
        IReadOnlyCollection<IThemeEngineTheme> Themes { get; }

        IThemeEngineTheme GetCurrent();

        void SetCurrent(IThemeEngineTheme theme);

        IThemeEngineTheme GetDefault();

        event EventHandler<ThemeChagedEventArgs> ThemeChanged;

        event EventHandler<ThemeChagedEventArgs> ThemeAdded;

        event EventHandler<ThemeChagedEventArgs> ThemeRemoved;

        event EventHandler<ThemeRenamedEventArgs> ThemeRenamed;

        event EventHandler<BuildThemeEventArgs> BuildTheme;

        void CurrentToModified();

        /// <summary>
        /// The three Save overloads take a last-used flag, a name, or both.
        /// </summary>
        void Save(IThemeEngineTheme theme, bool isLastUsed);

        void Save(IThemeEngineTheme theme, string name);

        void Save(IThemeEngineTheme theme, string name, bool isLastUsed);

        void Delete(IThemeEngineTheme theme);

        void Rename(IThemeEngineTheme theme, string newName);

        void Replace(IThemeEngineTheme replacement, IThemeEngineTheme theme, string name);

        IThemeEngineTheme BuildFromCurrent();
    }
}
