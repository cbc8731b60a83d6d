using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Rallato.Controls.WPF.Dialogs;
using Report.Common.Properties;
using Report.Common.ViewModels;
using Report.Common.Views;

namespace Report.Common.Dialogs
{
    /// <summary>
    /// Renames and deletes saved filter settings. ModifiedThemes maps each changed name to its new name,
    /// or to an empty string where it was deleted.
    /// </summary>
    public class ManageThemeDialog
    {
        public IEnumerable<string> Themes { get; set; } = new List<string>();

        public Dictionary<string, string> ModifiedThemes { get; } = new Dictionary<string, string>();

        public bool Launch(Window parent)
        {
            var viewModel = new ManageThemeViewModel(Themes);
            var view = new ManageThemeView { DataContext = viewModel };
            var ok = new Dialog(parent, Resources.MessageBoxTitle, view).Launch();

            foreach (var theme in viewModel.Themes.Where(t => t.Display != t.Key))
                ModifiedThemes[theme.Key] = theme.Display;
            foreach (var theme in viewModel.DeletedThemes)
                ModifiedThemes[theme.Key] = string.Empty;
            return ok;
        }
    }
}
