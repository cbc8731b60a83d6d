/*
 * Shows a window that prompts the user to activate the ePrescribe module; the caller supplies the
 * phone number, and OK closes it.
 */
using System.Windows;
using System.Windows.Controls;

namespace BRIVINO.ePrescribe.UI.Default
{
	public partial class AdvertiseView : Window
	{
		public AdvertiseView()
		{
			InitializeComponent();
		}

		public void SetPhoneNumber(string phoneNumber)
		{
			// The number is inserted as given, with no formatting.
			activateMessageTextBlock.Text = string.Format("Activate the ePrescribe module today.  Call us at {0}!", phoneNumber);
		}

		private void okButton_Click(object sender, RoutedEventArgs e)
		{
			Close();
		}
	}
}
