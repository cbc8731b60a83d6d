/*
 * Abstract base for report filter dialogs that manage saved themes. It builds the save, remove,
 * save-last-used and help commands, lists themes from the theme service, and combines the error
 * state of nested view models so the dialog can close only while valid. Derived classes supply the
 * options object returned as the dialog result and the help URLs, and may override how a theme is
 * built from the current settings. Saving under a name replaces a theme with the same name,
 * ignoring case, and otherwise adds a new one.
 */
using Rallato.Common;
using Rallato.Common.Helpers;
using Rallato.Common.Interfaces.Settings;
using Rallato.Controls.WPF.Dialogs;
using Rallato.Controls.WPF.MVVM;
using Rallato.Shared.Forms.Commands;
using Report.Common.Models;
using Report.Common.Services;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;

namespace Report.Common.ViewModels
{
    public abstract class FilterBaseViewModel : BaseViewModel, IThemeManageViewModel, IFilterBaseViewModel, IDialogResultSource
    {
        private ICommand _saveThemeCommand;
        private ICommand _removeThemeCommand;
        private ICommand _saveLastUsedThemeCommand;
        private ICommand _helpCommand;
        private ThemeSelectionViewModel _themeSelectionData;

        /// <summary>
        /// Passes null selection data, so ThemeSelectionData stays null with this constructor.
        /// </summary>
        protected FilterBaseViewModel(IFilterThemeService<IThemeEngineTheme> themeService) :
            this(themeService, null)
        {
        }

        protected FilterBaseViewModel(IFilterThemeService<IThemeEngineTheme> themeService, ThemeSelectionViewModel themeSelectionData)
        {
            SaveThemeCommand = new RelayCommand(SaveTheme, CanSaveTheme);
            RemoveThemeCommand = new RelayCommand(RemoveTheme, CanRemoveTheme);
            SaveLastUsedThemeCommand = new RelayCommand(SaveLastUsedTheme, CanSaveLastUsedTheme);
            // The abstract URL properties are read inside the base constructor, so derived
            // overrides run before the derived constructor body and must not depend on fields it
            // sets.
            HelpCommand = new HelpMenuCommand(null, MainHelpUsUrl, MainHelpCanadaURL);
            ThemeService = themeService;

            if (themeSelectionData != null)
            {
                ThemeSelectionData = themeSelectionData;
                // Gives the selection view model a back-reference to this filter as its source of
                // error information.
                ThemeSelectionData.FilterErrorInfo = this;
            }
        }

        /// <summary>
        /// Same setup as the constructor above, except that help is opened by topic, so the
        /// abstract URL properties are not read here.
        /// </summary>
        protected FilterBaseViewModel(IFilterThemeService<IThemeEngineTheme> themeService, ThemeSelectionViewModel themeSelectionData, HelpTopic helpTopic)
        {
            SaveThemeCommand = new RelayCommand(SaveTheme, CanSaveTheme);
            RemoveThemeCommand = new RelayCommand(RemoveTheme, CanRemoveTheme);
            SaveLastUsedThemeCommand = new RelayCommand(SaveLastUsedTheme, CanSaveLastUsedTheme);
            HelpCommand = new OnlineHelpCommand(null, helpTopic);
            ThemeService = themeService;

            if (themeSelectionData != null)
            {
                ThemeSelectionData = themeSelectionData;
                ThemeSelectionData.FilterErrorInfo = this;
            }
        }

        public ThemeSelectionViewModel ThemeSelectionData
        {
            get { return _themeSelectionData; }
            set { SetValue(ref _themeSelectionData, value); }
        }

        public ICommand SaveThemeCommand
        {
            get { return _saveThemeCommand; }
            set { SetValue(ref _saveThemeCommand, value); }
        }

        public ICommand RemoveThemeCommand
        {
            get { return _removeThemeCommand; }
            set { SetValue(ref _removeThemeCommand, value); }
        }

        public ICommand SaveLastUsedThemeCommand
        {
            get { return _saveLastUsedThemeCommand; }
            set { SetValue(ref _saveLastUsedThemeCommand, value); }
        }

        public ICommand HelpCommand
        {
            get { return _helpCommand; }
            set { SetValue(ref _helpCommand, value); }
        }

        public virtual bool CanClose
        {
            get { return !HasErrors; }
        }

        public IReadOnlyCollection<IThemeEngineTheme> Themes => ThemeService.Themes;

        public IThemeEngineTheme SelectedTheme => ThemeService.GetCurrent();

        protected IFilterThemeService<IThemeEngineTheme> ThemeService { get; }
        /// <summary>
        /// The options object is built each time the dialog result is read, not cached.
        /// </summary>
        object IDialogResultSource.Result => GetOptionsData();
        protected abstract string MainHelpCanadaURL { get; }

        protected abstract string MainHelpUsUrl { get; }

        public bool IsCanada => BussinessRegionGetter.BusinessRuleRegion == EBusinessRuleRegion.Canada;

        public abstract object GetOptionsData();

        protected virtual IThemeEngineTheme BuildTheme()
        {
            return ThemeService.BuildFromCurrent();
        }

        protected override void OnNestedViewModelPropertyChanged(INotifyPropertyChanged viewModel, string propertyName)
        {
            // Only HasErrors changes are handled, and each one recomputes the flag from every
            // nested view model, so one nested view model becoming valid does not clear an error
            // that another still has.
            if (propertyName == nameof(HasErrors))
            {
                HasErrors = NestedViewModels.Any((vm) => vm.HasErrors);
            }
        }

        public virtual bool CanSaveModifiedTheme()
        {
            // Only modified presets can be saved after editing, and only when the
            // filter is valid.
            return CanClose && ThemeService?.GetCurrent().ThemeType == EThemeType.Modified;
        }

        /// <summary>
        /// Each key is a current display name and each value is the new name: a blank value deletes
        /// the theme, a different value renames it, and an identical value or an unknown key is
        /// ignored. Display names are matched case-sensitively.
        /// </summary>
        public virtual void ProcessEditedThemes(Dictionary<string, string> themes)
        {
            foreach (var modifiedTheme in themes)
            {
                var theme = ThemeService.Themes.FirstOrDefault(
                    (IThemeEngineTheme searchTheme) => searchTheme.DisplayName.Equals(modifiedTheme.Key));

                if (theme != null)
                {
                    if (string.IsNullOrWhiteSpace(modifiedTheme.Value))
                    {
                        ThemeService.Delete(theme);
                    }
                    else
                    {
                        if (!theme.DisplayName.Equals(modifiedTheme.Value))
                        {
                            ThemeService.Rename(theme, modifiedTheme.Value);
                        }
                    }
                }
            }
        }

        protected virtual bool CanSaveTheme(object parameter)
        {
            // Requires the command parameter to be a non-blank string, which SaveTheme then uses
            // as the new name.
            return ThemeService != null && parameter is string name && !string.IsNullOrWhiteSpace(name);
        }

        protected virtual void SaveTheme(object parameter)
        {
            var newName = parameter as string;
            var theme = BuildTheme();
            // The built theme takes the current theme's names, and the new name is passed to
            // Replace or Save separately.
            theme.ThemeName = ThemeService.GetCurrent().ThemeName;
            theme.DisplayName = ThemeService.GetCurrent().DisplayName;
            // Matches on ThemeName ignoring case, so saving as "monthly" replaces an existing
            // "Monthly"; themes with a null ThemeName never match.
            var overwrittenTheme = ThemeService.Themes.FirstOrDefault(
                t => t.ThemeName?.Equals(newName, StringComparison.OrdinalIgnoreCase) ?? false);

            if (overwrittenTheme != null)
            {
                ThemeService.Replace(overwrittenTheme, theme, newName);
            }
            else
            {
                ThemeService.Save(theme, newName);
            }
        }

        protected virtual bool CanRemoveTheme(object a)
        {
            return ThemeService != null;
        }

        protected virtual void RemoveTheme(object a)
        {
            ThemeService.Delete(ThemeService.GetCurrent());
        }

        protected virtual bool CanSaveLastUsedTheme(object a)
        {
            return ThemeService != null;
        }

        protected virtual void SaveLastUsedTheme(object a)
        {
            var theme = BuildTheme();
            // Copies id, names and type from the current theme, so the saved theme carries the
            // same identity as the one in use rather than a new one.
            theme.ThemeId = ThemeService.GetCurrent().ThemeId;
            theme.ThemeName = ThemeService.GetCurrent().ThemeName;
            theme.DisplayName = ThemeService.GetCurrent().DisplayName;
            theme.ThemeType = ThemeService.GetCurrent().ThemeType;

            ThemeService.Save(theme, true);
        }
    }
}
