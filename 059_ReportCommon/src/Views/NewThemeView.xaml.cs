/*
 * Code-behind for a dialog that names a new theme. Focus starts in the name box, and the close
 * command is enabled only when the name is non-blank and passes validation. Closing with a true
 * parameter trims the name and, if it matches an existing theme, asks before replacing it. Any
 * other parameter closes the dialog without setting a dialog result.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace Report.Common.Views
{
    using ViewModels;

    using Rallato.Controls.WPF.Custom;


    /// <summary>
    /// Interaction logic for NewThemeView.xaml
    /// </summary>
    public partial class NewThemeView
	{

		public NewThemeView()
		{
			this.InitializeComponent();
			this.Loaded += (s, e) => OptionNameTextBox.Focus();
		}

        #region Event Handlers

		private void OnCanClose(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = !(string.IsNullOrWhiteSpace(OptionNameTextBox.Text) ||
							 Validation.GetHasError(OptionNameTextBox));
		}
        private void OnClose(object sender, ExecutedRoutedEventArgs e)
		{
			var window = Window.GetWindow(this);

			if (e.Parameter is bool parameter && parameter)
			{
				if (this.DataContext is NewThemeViewModel view)
				{
					view.OptionName = view.OptionName.Trim();

					if (view.OptionName.Length > 0 && view.IsExistingName)
					{
                        var message = string.Format(Properties.Resources.ReplaceThemeMessageTemplate, view.OptionName);
                        if (MessageBox.Show(message, Properties.Resources.MessageBoxTitle,
                                MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.No)
                        {
                            // Answering No keeps the dialog open so the name can be changed.
                            return;
                        }
					}
				}

				window.DialogResult = true;
			}

			window?.Close();
        }

        #endregion Event Handlers

		private void OnThemesViewSourceFilter ( object sender, FilterEventArgs e ) {
			var themeName = Convert.ToString ( e.Item );

			// Hides the two default theme names and any name containing "[Modified]", all compared
			// ignoring case, so they are left out of the listed themes.
			e.Accepted = !themeName.Equals ( Properties.Resources.ThemeNameDefault, StringComparison.InvariantCultureIgnoreCase ) && !themeName.Equals ( Properties.Resources.ThemeNameDefaultModified, StringComparison.InvariantCultureIgnoreCase ) && themeName.LastIndexOf ( "[Modified]", StringComparison.InvariantCultureIgnoreCase ) < 0;
		}
	}
}
