using Rallato.Common.Interfaces.Settings;
using Rallato.ThemeEngine;
using Report.Common.Services.NonGeneric;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Report.Common.Services
{
    /// <summary>
    /// Keeps the themes stored under one key, tracks the current one and raises events for every
    /// change to the list or the current theme.
    /// </summary>
    public class FilterThemeService<T> : IFilterThemeService<T>, IFilterThemeService
        where T : class, IThemeEngineTheme, ICloneable, new()
    {
        /// <summary>
        /// Order matters: the default theme is added only after loading, and the current theme is
        /// picked only once the default exists, since it is the last fallback.
        /// </summary>
        public FilterThemeService(string themeKey)
        {
            ThemeDataAccess dataAccess = new ThemeDataAccess();
            _themeManager = new ThemeManager(dataAccess, themeKey);

            LoadThemes();
            HandleDefaultTheme();
            HandleCurrentTheme();
        }

        #region Events

        public event EventHandler<ThemeChagedEventArgs> ThemeChanged;
        public event EventHandler<ThemeChagedEventArgs> ThemeAdded;
        public event EventHandler<ThemeChagedEventArgs> ThemeRemoved;
        public event EventHandler<ThemeRenamedEventArgs> ThemeRenamed;
        public event EventHandler<BuildThemeEventArgs> BuildTheme;

        #endregion

        #region Properties

        private T _currentTheme;
        private readonly ThemeManager _themeManager;

        /// <summary>
        /// Gets or sets current theme
        /// </summary>
        public T Current
        {
            get { return _currentTheme; }

            set
            {
                // The re-entrancy flag stops a ThemeChanged handler that sets Current again from
                // recursing; such a nested set is dropped silently.
                if (_currentTheme?.Equals(value) != true && !_isCurrentThemeChanging)
                {
                    try
                    {
                        _isCurrentThemeChanging = true;

                        // True only when the same theme name moves to its Modified copy, so
                        // listeners can tell an edit from a switch to another theme.
                        var isCurrentChangedToModified = value is not null &&
                            _currentTheme?.ThemeName == value.ThemeName &&
                            value.ThemeType == EThemeType.Modified;

                        var prevTheme = _currentTheme;

                        _currentTheme = value;

                        // after it is set successfully notify the theme that it has been loaded
                        if (_currentTheme is IActiveTheme activeTheme)
                            activeTheme.OnLoad();

                        ThemeChanged?.Invoke(this, new ThemeChagedEventArgs(_currentTheme, prevTheme, isCurrentChangedToModified));

                        // BasedOn is cleared after listeners have run, so handlers can still read
                        // it during ThemeChanged.
                        if (_currentTheme is IBasedOnTheme basedOnTheme)
                            basedOnTheme.BasedOn = null;
                    }
                    finally
                    {
                        _isCurrentThemeChanging = false;
                    }
                }
            }
        }

        /// <summary>
        /// Gets default theme
        /// </summary>
        public T Default
        {
            get
            {
                // Null if no Default-typed theme is in the list; the constructor adds one, so this
                // holds only if it is later removed.
                return Themes.FirstOrDefault(t => t.ThemeType == EThemeType.DefaultTheme);
            }
        }

        /// <summary>
        /// Gets list of all available themes
        /// </summary>
        private List<T> _themes;
        private bool _isCurrentThemeChanging;

        public IReadOnlyCollection<T> Themes
        {
            get
            {
                return _themes;
            }
        }
        #endregion

        #region Methods

        T IFilterThemeService<T>.GetCurrent()
        {
            return Current;
        }
        
        public void CurrentToModified()
        {
            // A Modified theme is never cloned again, and nothing is done while Current is being
            // changed.
            if (_isCurrentThemeChanging || Current is null || Current.ThemeType == EThemeType.Modified)
                return;

            // One Modified copy per theme name: an existing copy is reused instead of adding a
            // second one.
            var themeModified = Themes.FirstOrDefault(t => 
                t.ThemeName == Current.ThemeName && 
                t.ThemeType == EThemeType.Modified);

            if (themeModified is null)
            {
                // If Clone returns something other than T, Current becomes null below.
                themeModified = Current.Clone() as T;
                if (themeModified is not null)
                {
                    // The "[Modified]" suffix is what Save and HandleCurrentTheme later search for
                    // to recognise modified themes.
                    themeModified.DisplayName += "[Modified]";
                    themeModified.ThemeType = EThemeType.Modified;

                    _themes.Add(themeModified);

                    // after it is added successfully notify the theme that it has been modified
                    if (themeModified is IActiveTheme activeTheme)
                        activeTheme.OnModify();

                    ThemeAdded?.Invoke(this, new ThemeChagedEventArgs(themeModified));
                }
            }

            Current = themeModified;
        }

        void IFilterThemeService.SetCurrent(IThemeEngineTheme theme)
        {
            Current = theme as T;
        }

        T IFilterThemeService<T>.GetDefault()
        {
            return Default;
        }

        IThemeEngineTheme IFilterThemeService.GetCurrent()
        {
            return Current;
        }

        IThemeEngineTheme IFilterThemeService.GetDefault()
        {
            return Default;
        }

        IReadOnlyCollection<IThemeEngineTheme> IFilterThemeService.Themes
        {
            get { return Themes; }
        }

        IThemeEngineTheme IFilterThemeService.BuildFromCurrent()
        {
            return BuildFromCurrent();
        }

        public void Save(IThemeEngineTheme theme, bool isLastUsed)
        {
            Save(theme, theme.ThemeName, isLastUsed);
        }

        public void Save(IThemeEngineTheme theme, string name)
        {
            Save(theme, name, false);
        }

        public void Save(IThemeEngineTheme theme, string name, bool isLastUsed)
        {
            // Saving under the default's display name is ignored unless it is the last-used
            // record; throws if no default exists.
            if (theme.DisplayName == Default.DisplayName && isLastUsed == false)
                return;

            // get the modified parent if any
            T modifiedItem = _themes.FirstOrDefault(t =>
                t.ThemeName == theme.ThemeName &&
                t.ThemeType == EThemeType.Modified);

            // A manual save replaces the earlier Modified copy; a last-used save keeps it.
            if (modifiedItem is not null && isLastUsed == false)
            {
                // since we've found a match for theme, that means this saved copy has been saved before
                // thus we need to delete this one because we will create another one as a new

                Delete(modifiedItem);
            }

            SetBasedonTheme(theme, modifiedItem);
            theme.ThemeName = name;
            // A last-used save keeps the Modified display name so the "[Modified]" marker
            // survives; otherwise the display name is cleared.
            theme.DisplayName = isLastUsed && modifiedItem is not null ? modifiedItem.DisplayName : null;

            // if the theme type isn't default, then it can be (manually) saved or lastused
            if (theme.ThemeType != EThemeType.DefaultTheme)
                theme.ThemeType = theme.DisplayName?.Contains("[Modified]") == true ? EThemeType.Modified : EThemeType.StandardTheme;

            // notify the theme that it is about to be saved
            if (theme is IActiveTheme iResetable)
                iResetable.OnSave();

            // save the theme
            _themeManager.SaveTheme(theme, isLastUsed, theme.ThemeId != 0 || modifiedItem != null);

            // add the theme if no theme has the same display name
            if (!Themes.Any(t => t.DisplayName == theme.DisplayName))
            {
                // Because DisplayName is usually null here, a second null-named theme is not added
                // to the list.
                _themes.Add(theme as T);
                ThemeAdded?.Invoke(this, new ThemeChagedEventArgs(theme));
            }

            // Last-used saves happen in the background and do not switch the current theme.
            if (!isLastUsed)
                Current = theme as T;
        }

        public void Delete(IThemeEngineTheme theme)
        {
            // remove
            bool remove = _themeManager.RemoveTheme(theme);
            // Modified copies are removed from the list even when the store removed nothing, as
            // they may never have been stored.
            if (remove || theme.ThemeType == EThemeType.Modified)
            {
                // if the last used theme is deleted
                if (_themeManager.IsThemeTheLastUsedTheme(theme))
                    _themeManager.SetLastUsedTheme(null, EThemeType.DefaultTheme);

                // remove theme from themes collection
                if (theme is T genericTheme)
                    _themes.Remove(genericTheme);

                // Deleting a Modified copy leaves Current alone, as Save deletes it just before it
                // saves the replacement.
                if (Current?.DisplayName == theme.DisplayName &&
                    theme.ThemeType != EThemeType.Modified)
                {
                    // if the current theme is deleted, set default as the current
                    Current = Default;
                }

                // after it is removed successfully notify the theme that it has been deleted
                if (theme is IActiveTheme iResetable)
                    iResetable.OnDelete();

                ThemeRemoved?.Invoke(this, new ThemeChagedEventArgs(theme));
            }
        }

        /// <summary>
        /// Only DisplayName changes locally; the event's old name is the ThemeName, not the
        /// previous display name.
        /// </summary>
        public void Rename(IThemeEngineTheme theme, string newName)
        {
            string oldName = theme.ThemeName;
            theme.DisplayName = newName;
            _themeManager.RenameTheme(theme, newName);

            ThemeRenamed?.Invoke(this, new ThemeRenamedEventArgs(theme, oldName, newName));
        }

        /// <summary>
        /// The new theme takes over the replaced theme's id, so the store updates that record
        /// instead of adding one.
        /// </summary>
        public void Replace(IThemeEngineTheme replacement, IThemeEngineTheme theme, string name)
        {
            // delete the replaced theme, then save the new one under its id
            if (replacement is T replacementT)
            {
                // A replacement that is not of type T is not deleted, yet its id is still reused.
                Delete(replacementT);
            }

            theme.ThemeId = replacement.ThemeId;
            Save(theme, name);
        }

        public T BuildFromCurrent()
        {
            // Throws if Current is null; BuildTheme handlers can fill the clone before it is
            // returned.
            var result = Current.Clone() as T;
            var buildEventArg = new BuildThemeEventArgs(result);
            BuildTheme?.Invoke(this, buildEventArg);

            return result;
        }

        #endregion

        #region Implementations

        private void LoadThemes()
        {
            // Fills AvailableThemes on the manager; the return value is not used.
            _themeManager.GetThemes<T>();

            _themes = _themeManager.AvailableThemes
                .Where(IsNotLastSavedTwinPredicate)
                .OfType<T>()
                .ToList();
        }

        /// <summary>
        /// Leaves out LastUsed records, and Modified records that have a twin of another type with
        /// the same id, name and data.
        /// </summary>
        private bool IsNotLastSavedTwinPredicate(IThemeEngineTheme theme)
        {
            return theme.ThemeType != EThemeType.LastUsed &&
                (theme.ThemeType != EThemeType.Modified ||
                    (theme.ThemeType == EThemeType.Modified &&
                    !_themeManager.AvailableThemes
                        .Any(at => at.ThemeType != theme.ThemeType &&
                        at.ThemeId == theme.ThemeId &&
                        at.ThemeName == theme.ThemeName &&
                        at.DataIsEqual(theme))));
        }

        private void HandleDefaultTheme()
        {
            // if the Themes doesn't contain the Default, then creates it, and adds
            if (!Themes.Any(t => t.ThemeType == EThemeType.DefaultTheme))
            {
                // When the store has no default, a fresh instance is asked for one and put first
                // in the manager's list too.
                var theme = _themeManager.GetDefaultTheme(new T()) as T;
                _themes.Add(theme);

                // if there is no default theme from _themeManager, then adds it as the first one
                if (!_themeManager.AvailableThemes.Any(t => t.ThemeType == EThemeType.DefaultTheme))
                    _themeManager.AvailableThemes.Insert(0, theme);
            }
        }

        private void HandleCurrentTheme()
        {
            // Throws if no last theme is returned, as its members are read below.
            IThemeEngineTheme lastThemeTmp = _themeManager.GetLastTheme();

            // find the LastUsed theme
            T lastUsed = _themes.FirstOrDefault(t => (t.ThemeName == lastThemeTmp.ThemeName && t.DataIsEqual(lastThemeTmp)) || t.DisplayName == lastThemeTmp.DisplayName);

            // find the ModifiedItem theme
            T modifiedItem = _themes.FirstOrDefault(t => t.DisplayName.IndexOf("[Modified]", StringComparison.InvariantCultureIgnoreCase) >= 0);

            // prefer modifiedItem. Then LastUsed. Then Default
            Current = modifiedItem ?? lastUsed ?? Default;
        }

        /// <param name="theme">the theme will be saved to the database - this is a copy of the CurrentTheme - with or without DisplayName modified </param>
        /// <param name="modifiedItem">must be same object referenced by _currentTheme</param>
        private void SetBasedonTheme(IThemeEngineTheme theme, IThemeEngineTheme modifiedItem)
        {
            if (theme is IBasedOnTheme basedOnTheme && modifiedItem is not null)
            {
                // The clone keeps this theme's data but takes the modified theme's type and names,
                // so listeners see what it was derived from.
                if (theme is ICloneable cloneable)
                {
                    // store a copy carrying the modified theme's identity
                    basedOnTheme.BasedOn = cloneable.Clone() as IThemeEngineTheme;
                    if (basedOnTheme.BasedOn is not null)
                    {
                        basedOnTheme.BasedOn.ThemeType = modifiedItem.ThemeType;
                        basedOnTheme.BasedOn.ThemeName = modifiedItem.ThemeName;
                        basedOnTheme.BasedOn.DisplayName = modifiedItem.DisplayName;
                    }
                }
                else
                {
                    basedOnTheme.BasedOn = modifiedItem;
                }
            }
        }
        #endregion
    }
}
