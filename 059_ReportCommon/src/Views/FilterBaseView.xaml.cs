using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Report.Common.Commands;
using Report.Common.Dialogs;
using Report.Common.ViewModels;

namespace Report.Common.Views
{
    /// <summary>
    /// Base Form view that has the base commands and common save settings button and common logo area.
    /// When extending this, add to the custom layout area all of the options available for the specific report.
    /// </summary>
    public abstract class FilterBaseView : UserControl
    {
        /// <summary>
        /// Reference to the hosting window for this view.
        /// </summary>
        public Window ParentWindow { get; private set; }

        /// <summary>
        /// The DataContext, if IThemeManageViewModel
        /// </summary>
        protected virtual IThemeManageViewModel ThemeManageViewModel { get; set; }

        /// <summary>
        /// If a FilterBaseViewModel, this is the DataContext
        /// </summary>
        protected virtual IFilterBaseViewModel FilterBaseViewModel { get; set; }

        /// <summary>
        /// Initialize the Filter base view with base commands (Save, Manage, Delete)
        /// </summary>
        protected FilterBaseView()
        {
            // The designer gets no handlers or command bindings, which keeps it from running view
            // model logic at design time.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            Loaded += OnLoaded;
            DataContextChanged += (_, e) => OnDataContextChanged(e);

            // The base control never takes tab focus itself; focus goes to the report options
            // inside it.
            IsTabStop = false;

            //handle commands
            CommandBindings.Add(new CommandBinding(ReportFilterCommands.SaveOptions, SaveOptionsExecuted, SaveOptionsCanExecute));
            CommandBindings.Add(new CommandBinding(ReportFilterCommands.RemoveOptions, RemoveOptionsExecuted, RemoveOptionsCanExecute));
            CommandBindings.Add(new CommandBinding(ReportFilterCommands.ManageOptions, ManageOptionsExecuted, RemoveOptionsCanExecute));    //We don't care if it can be saved... they can still remove it
            CommandBindings.Add(new CommandBinding(ApplicationCommands.Close, CloseCommandExecuted, CloseCommandCanExecuted));
            CommandBindings.Add(new CommandBinding(ReportFilterCommands.Help, HelpCommandExecuted, HelpCommandCanExecuted));
            
        }

        /// <summary>
        /// The tooltip duration override is applied to every UIElement once per process, and
        /// overriding metadata a second time for the same type throws, so a failure is written to
        /// the console and ignored.
        /// </summary>
        static FilterBaseView()
        {
            try
            {
                ToolTipService.ShowDurationProperty.OverrideMetadata(typeof(UIElement), new FrameworkPropertyMetadata(15000));
            }
            catch(Exception ex)
            {
                System.Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Called when the DataContext is updated.
        /// </summary>
        /// <param name="e">e.NewValue</param>
        protected virtual void OnDataContextChanged(DependencyPropertyChangedEventArgs e)
        {
            ThemeManageViewModel = e.NewValue as IThemeManageViewModel;
            FilterBaseViewModel = e.NewValue as IFilterBaseViewModel;
        }

        /// <summary>
        /// The hosting window is only known after the control is loaded; with no window, close-time
        /// autosave is not hooked up.
        /// </summary>
        protected void OnLoaded(object sender, RoutedEventArgs e)
        {
            ParentWindow = Window.GetWindow(this);
            if (ParentWindow != null)
            {
                ParentWindow.Closed += OnWindowClose;
            }
        }

        /// <summary>
        /// Autosave the last theme (set to last) if the window is being closed and is accepted.
        /// </summary>
        /// <remarks>(user clicks run at large.)</remarks>
        protected void OnWindowClose(object sender, EventArgs e)
        {
            // The last used theme is saved only when the window closes with DialogResult true;
            // cancelling or closing the window leaves the saved theme unchanged.
            if (ParentWindow.DialogResult == true && ThemeManageViewModel.SaveLastUsedThemeCommand.CanExecute(null))
                ThemeManageViewModel.SaveLastUsedThemeCommand.Execute(null);
        }

        #region Commands

        /// <summary>
        /// Can close when the view model allows it.
        /// </summary>
        private void CloseCommandCanExecuted(object sender, CanExecuteRoutedEventArgs e)
        {
            // Close needs a bool parameter, which becomes the DialogResult; without one, or
            // without a filter view model, close stays disabled.
            e.CanExecute = e.Parameter is bool ? FilterBaseViewModel?.CanClose ?? false : false;
        }

        /// <summary>
        /// Applies the filter to the report
        /// </summary>
        private void CloseCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The cast is safe because CanExecute only allows bool parameters.
            var result = (bool)e.Parameter;
            ParentWindow.DialogResult = result;
            ParentWindow.Close();
        }

        /// <summary>
        /// Can save only when the modified theme can be saved.
        /// </summary>
        private void SaveOptionsCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ThemeManageViewModel?.CanSaveModifiedTheme() ?? false;
        }

        /// <summary>
        /// Saves the options.
        /// </summary>
        private void SaveOptionsExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The save dialog gets every existing display name, with the selected theme's name
            // suggested; the theme is saved only if the dialog is confirmed and the view model
            // accepts the chosen name.
            var parentWindow = Window.GetWindow(this);

            var dialog = new NewThemeDialog();
            var themeNames = ThemeManageViewModel.Themes.Select(t => t.DisplayName).ToList();
            dialog.Themes = themeNames;
            dialog.PredefinedOptionName = ThemeManageViewModel.SelectedTheme.ThemeName;
            
            var ok = dialog.Launch(parentWindow);
            if (ok && ThemeManageViewModel.SaveThemeCommand.CanExecute(dialog.OptionName))
                ThemeManageViewModel.SaveThemeCommand.Execute(dialog.OptionName);
        }

        /// <summary>
        /// Manages the options.
        /// </summary>
        private void ManageOptionsExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Default and cross-platform themes are left out, so the manage dialog can neither
            // rename nor delete them.
            var parentWindow = Window.GetWindow(this);

            var dialog = new ManageThemeDialog();
            var themeNames = ThemeManageViewModel.Themes
                .Where(theme => theme.DisplayName != "Default" && theme.ThemeName != "Default" && theme.ThemeType != Rallato.Common.Interfaces.Settings.EThemeType.Reserved)
                .Select(t => t.DisplayName).ToList();
            dialog.Themes = themeNames;
            // Changes are handed back after the dialog closes whatever its result, because edits
            // made in the dialog are collected in ModifiedThemes.
            dialog.Launch(parentWindow);

            //possibly edited!
            ThemeManageViewModel.ProcessEditedThemes(dialog.ModifiedThemes);
        }

        /// <summary>
        /// Can remove when the viewmodel holds tracks a themable object (filter)
        /// </summary>
        private void RemoveOptionsCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Only the view model's presence is checked here; whether the selected theme can
            // really be removed is checked by RemoveThemeCommand when it runs.
            e.CanExecute = ThemeManageViewModel != null;
        }

        /// <summary>
        /// Removes the options.
        /// </summary>
        private void RemoveOptionsExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (ThemeManageViewModel.RemoveThemeCommand.CanExecute(null))
                ThemeManageViewModel.RemoveThemeCommand.Execute(null);
        }

        /// <summary>
        /// Asks the view model whether help is available.
        /// </summary>
        private void HelpCommandCanExecuted(object sender, CanExecuteRoutedEventArgs e)
        {
            // Help depends on the concrete FilterBaseViewModel; any other data context leaves
            // CanExecute false.
            if (DataContext is FilterBaseViewModel viewModel)
            {
                e.CanExecute = viewModel.HelpCommand.CanExecute(e.Parameter);
            }
        }

        /// <summary>
        /// Runs the view model's help command.
        /// </summary>
        private void HelpCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (DataContext is FilterBaseViewModel viewModel)
            {
                viewModel.HelpCommand.Execute(e.Parameter);
            }

        }

        #endregion
    }
}
