/*
 * Warns that the workstation settings will be replaced and reports the user's choice through
 * Result.
 */
using System.Windows;

namespace CalnoVan.View
{
	/// <summary>
	/// Interaction logic for CopySettingsMessageView.xaml
	/// </summary>
	public partial class CopySettingsMessageView : Window
	{
		public CopySettingsMessageView()
		{
			InitializeComponent();
            windowText.Text = "The current workstation settings for Pelnero will be replaced." +
                "\n\nIt is recommended that the current workstation settings be saved before settings from another workstation are copied.";
		}

		public MessageBoxWithChbResult Result { get; set; }

		private void CopyButton_Click(object sender, RoutedEventArgs e)
		{
			// IsChecked is nullable, so an indeterminate box counts as unchecked and gives plain
			// Copy.
			if (chbSave.IsChecked == true)
			{
				Result = MessageBoxWithChbResult.SaveAndCopy;
            }
			else
			{
				Result = MessageBoxWithChbResult.Copy;
            }

			Close();
        }

		/// <summary>
		/// Cancel leaves Result unchanged, so callers see its default value unless it was set
		/// earlier.
		/// </summary>
		private void CancelButton_Click(object sender, RoutedEventArgs e)
		{
            Close();
        }
	}
}
