/*
 * Displays licence counts and the expiry date for the ePrescribe module, and can show a EULA link.
 * The view is filled only through write-only properties, and link clicks are passed on as the
 * EulaLinkClick event.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using BRIVINO.ePrescribe.UI.Common;

namespace BRIVINO.ePrescribe.UI.Default
{
	public partial class LicenseView : UserControl, ILicenseView
	{
		public int AllowedProviders
		{
			set
			{
				allowedProvidersValue.Content = value.ToString();
			}
		}

		public int InUseProviders
		{
			set
			{
				inUseUsersValue.Content = value.ToString();
			}
		}

		public int AvailableProviders
		{
			set
			{
				availableUsersValue.Content = value.ToString();
			}
		}

		public DateTime ExpirationDate
		{
			set
			{
				// DateTime.MaxValue means the licence has no expiry. In that case, the label and
				// value are hidden but still keep their space in the layout.
				if (value == DateTime.MaxValue)
				{
					expirationLabel.Visibility = Visibility.Hidden;
					expirationValue.Visibility = Visibility.Hidden;
				}
				else
				{
					expirationLabel.Visibility = Visibility.Visible;
					expirationValue.Visibility = Visibility.Visible;
					expirationValue.Content = value.ToShortDateString();
				}
			}
		}

		public Visibility EulaLinkVisibility
		{
			set
			{
				eulaTextBlock.Visibility = value;
			}
		}

		public event EventHandler EulaLinkClick;

		public LicenseView()
		{
			InitializeComponent();
			eulaLink.Click += eulaLink_Click;
		}

		private void eulaLink_Click(object sender, RoutedEventArgs e)
		{
			OnEulaLinkClick(e);
		}

		protected virtual void OnEulaLinkClick(EventArgs e)
		{
			// Copying the handler to a local first means a listener removed between the null check
			// and the call cannot cause a null reference.
			EventHandler eulaLinkClick = this.EulaLinkClick;
			if (eulaLinkClick != null)
			{
				eulaLinkClick(this, e);
			}
		}
	}
}
