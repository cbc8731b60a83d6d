/*
 * Schema update dialog that shows progress messages. It lets the caller enable OK and Cancel and
 * show a Try Again button. Try Again raises an event and keeps the window open, while OK and
 * Cancel close it with a true or false result.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using BRIVINO.ePrescribe.UI.Common;

namespace BRIVINO.ePrescribe.UI.Default
{
	public partial class SchemaUpdateView : Window, ISchemaUpdateView
	{
		public event EventHandler TryAgainClicked;

		public SchemaUpdateView()
		{
			InitializeComponent();
		}

		public void AddMessage(string message)
		{
			// Add returns the index of the new item, which is used to scroll it into view.
			int index = messagesListBox.Items.Add(message);
			messagesListBox.ScrollIntoView(messagesListBox.Items[index]);
		}

		public void SetOkEnabled(bool enabled)
		{
			okButton.IsEnabled = enabled;
		}

		public void SetCancelEnabled(bool enabled)
		{
			cancelButton.IsEnabled = enabled;
		}

		public void SetTryAgainVisible(Visibility visible)
		{
			tryAgainButton.Visibility = visible;
		}

		private void okButton_Click(object sender, RoutedEventArgs e)
		{
			// Setting DialogResult only works when the window was opened with ShowDialog.
			base.DialogResult = true;
			Close();
		}

		private void cancelButton_Click(object sender, RoutedEventArgs e)
		{
			base.DialogResult = false;
			Close();
		}

		private void tryAgainButton_Click(object sender, RoutedEventArgs e)
		{
			// The window stays open so the listener can retry and add further messages.
			OnTryAgainClicked(e);
		}

		protected virtual void OnTryAgainClicked(RoutedEventArgs e)
		{
			EventHandler tryAgainClicked = this.TryAgainClicked;
			if (tryAgainClicked != null)
			{
				tryAgainClicked(this, e);
			}
		}
	}
}
