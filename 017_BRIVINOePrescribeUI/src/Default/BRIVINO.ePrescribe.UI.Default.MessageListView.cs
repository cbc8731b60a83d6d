/*
 * Shows a modal window with a header and a growing list of messages. Callers can enable OK, for
 * example once the work being reported has finished.
 */
using System.Windows;
using System.Windows.Controls;

namespace BRIVINO.ePrescribe.UI.Default
{
	public partial class MessageListView : Window
	{
		public MessageListView()
		{
			InitializeComponent();
		}

		/// <summary>
		/// With no parent window, the dialog appears in the taskbar; otherwise it is owned by the
		/// parent.
		/// </summary>
		public bool? ShowDialog(Window parentWindow)
		{
			if (parentWindow == null)
			{
				base.ShowInTaskbar = true;
			}
			else
			{
				base.ShowInTaskbar = false;
				base.Owner = parentWindow;
			}
			return ShowDialog();
		}

		public void SetHeaderMessage(string message)
		{
			descriptionTextBlock.Text = message;
		}

		public void AddMessage(string newMessage)
		{
			messagesListBox.Items.Add(newMessage);
			// Scrolls to the newest entry so the latest message stays in view.
			messagesListBox.ScrollIntoView(messagesListBox.Items[messagesListBox.Items.Count - 1]);
		}

		public void SetOkButtonEnabled(bool enabled)
		{
			okButton.IsEnabled = enabled;
		}

		private void okButton_Click(object sender, RoutedEventArgs e)
		{
			Close();
		}
	}
}
