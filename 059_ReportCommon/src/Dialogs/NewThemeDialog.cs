using System.Collections.Generic;
using System.Windows;
using Rallato.Controls.WPF.Dialogs;
using Report.Common.Properties;
using Report.Common.ViewModels;
using Report.Common.Views;

namespace Report.Common.Dialogs
{
    /// <summary>
    /// Asks for the name under which the filter's settings are saved, suggesting PredefinedOptionName;
    /// Themes are the names already in use (the view asks before one is replaced).
    /// </summary>
    public class NewThemeDialog
    {
        public IEnumerable<string> Themes { get; set; } = new List<string>();

        public string PredefinedOptionName { get; set; }

        public string OptionName { get; private set; }

        public bool Launch(Window parent)
        {
            var viewModel = new NewThemeViewModel { OptionName = PredefinedOptionName };
            foreach (var theme in Themes)
                viewModel.Themes.Add(theme);
            var view = new NewThemeView { DataContext = viewModel };
            var ok = new Dialog(parent, Resources.MessageBoxTitle, view).Launch();
            if (ok)
                OptionName = viewModel.OptionName;
            return ok;
        }
    }
}
