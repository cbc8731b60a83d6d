/*
 * Runs a modal settings dialog whose close command sets the result; on confirmation it validates
 * the view model's procedure range and returns its settings.
 */
using System.Windows;
using System.Windows.Input;

namespace Rallato.Report.ProcCodeList {
	public partial class SettingsWindow : Window {

		static public bool? Launch(out ProcCodeListSettings settings) {
			settings = null;
			SettingsWindow window = new SettingsWindow();
			bool? result = window.ShowDialog();
			if (result == true) {
				((SettingsViewModel)window.DataContext).ValidateToAndFromProcedures();
				settings = ((SettingsViewModel)window.DataContext).Settings;
			}
			// Null and false results both yield false, leaving settings null.
			return result == true;
		}

		public SettingsWindow() {
			this.InitializeComponent();
		}

		void CloseCommandCanExecuted(object sender, CanExecuteRoutedEventArgs e) {
			e.CanExecute = true;
		}

		private void CloseCommandExecuted(object sender, ExecutedRoutedEventArgs e) {
			// The parameter must be a boxed bool, or the cast throws.
			bool result = (bool)e.Parameter;
			this.DialogResult = result;
			this.Close();
		}
	}
}
