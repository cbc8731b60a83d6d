/*
 * A theme management view model with commands to save, remove and save as last used, the theme
 * list and selection, a check for saving a modified theme, and handling of edited themes given as
 * a string map.
 */
using System.Collections.Generic;
using Rallato.Common.Interfaces.Settings;
using System.Windows.Input;


namespace Report.Common.ViewModels
{
    public interface IThemeManageViewModel
    {
        ICommand SaveThemeCommand { get; }

        ICommand RemoveThemeCommand { get; }

        ICommand SaveLastUsedThemeCommand { get; }

        IReadOnlyCollection<IThemeEngineTheme> Themes { get; }

        IThemeEngineTheme SelectedTheme { get; }

        bool CanSaveModifiedTheme();

        void ProcessEditedThemes(Dictionary<string, string> themes);
    }
}
