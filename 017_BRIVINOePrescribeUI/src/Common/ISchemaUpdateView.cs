/*
 * Schema update dialog contract: appends messages, toggles OK, Cancel and try-again controls, and
 * reports try-again clicks.
 */
using System;
using System.Windows;

namespace BRIVINO.ePrescribe.UI.Common {
	public interface ISchemaUpdateView {
		event EventHandler TryAgainClicked;
		event RoutedEventHandler Loaded;
		void AddMessage(string message);
		void SetOkEnabled(bool enabled);
		void SetCancelEnabled(bool enabled);
		void SetTryAgainVisible(Visibility visible);
		Nullable<bool> ShowDialog();
	}
}
