/*
 * Declares a view over StatusViewModel that also reports whether it is currently showing.
 */
using Brivino.Gui.Mvvm;

namespace Pelnero.BillingStatements.Entities {
	public interface IStatusView : IView<StatusViewModel> {
		bool IsShowing { get; }
	}
}
