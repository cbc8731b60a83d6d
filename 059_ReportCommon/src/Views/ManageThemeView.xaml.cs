/*
 * Code-behind for a dialog that lists themes and lets the user delete them or close. Pressing
 * Delete goes through the standard Delete command with the list's selected value, so keyboard and
 * button deletes share the same CanExecute check. A delete asks for confirmation and then passes
 * the item to the view model's DeleteThemeCommand. Closing sets a true dialog result. Both delete
 * and close are blocked while the selected theme is in edit.
 */
using System.Windows;
using System.Windows.Input;

namespace Report.Common.Views
{
    using Report.Common.ViewModels;


    /// <summary>
    /// Interaction logic for ManageThemeView.xaml
    /// </summary>
    public partial class ManageThemeView
    {
        public ManageThemeView()
        {
            this.InitializeComponent();
        }

        #region Overrides

        protected override void OnPreviewKeyUp(KeyEventArgs e)
        {
            base.OnPreviewKeyUp(e);

            if (e.Key == Key.Delete)
            {
                if (ApplicationCommands.Delete.CanExecute(this.ManageThemesListView.SelectedValue, this))
                {
                    ApplicationCommands.Delete.Execute(this.ManageThemesListView.SelectedValue, this);
                }
            }
        }


        #endregion Overrides

        #region Command Event Handlers

        private void CanDeleteExecuted(object sender, CanExecuteRoutedEventArgs e)
            {
            //if not in edit then can delete
            var theme = ManageThemesListView.SelectedValue as ThemeViewModel;
            // An item must be selected; a selection that is not a ThemeViewModel counts as not in
            // edit.
            e.CanExecute = e.Parameter != null && (theme == null || theme?.InEdit == false);
            }

        private void DeleteExecuted(object sender, ExecutedRoutedEventArgs e)
            {
            if (this.DataContext is ManageThemeViewModel view)
            {
                // The view model's own CanExecute is checked first, so the confirmation box
                // appears only when the delete can actually run.
                if (view.DeleteThemeCommand.CanExecute(e.Parameter) &&
                    MessageBox.Show(Properties.Resources.ThemeNameDeleteMessage,
                        Properties.Resources.MessageBoxTitle,
                        MessageBoxButton.YesNo,
                        MessageBoxImage.Exclamation) == MessageBoxResult.Yes)
                {
                    view.DeleteThemeCommand.Execute(e.Parameter);
                }
            }
        }

        private void CanCloseExecuted(object sender, CanExecuteRoutedEventArgs e)
        {
            //if not in edit then can close
            var theme = ManageThemesListView.SelectedValue as ThemeViewModel;
            e.CanExecute = theme == null || theme?.InEdit == false;
        }

        private void CloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var window = Window.GetWindow(this);
            window.DialogResult = true;
            window.Close();
        }

        #endregion Command Event Handlers
    }
}
