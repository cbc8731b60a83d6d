/*
 * Contract for showing license counts and expiry, with a EULA link that can be hidden and clicked.
 */
using System;
using System.Windows;

namespace BRIVINO.ePrescribe.UI.Common {
	public interface ILicenseView {
		int AllowedProviders { set; }

		int InUseProviders { set; }

		int AvailableProviders { set; }

		DateTime ExpirationDate { set; }

		Visibility EulaLinkVisibility { set; }

		event EventHandler EulaLinkClick;
	}
}
