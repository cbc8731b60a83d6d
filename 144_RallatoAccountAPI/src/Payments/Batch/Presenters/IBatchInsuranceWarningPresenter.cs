/*
 * Presenter contract that shows a warning, optionally on a view the caller supplies.
 */
using Rallato.AccountAPI.Payments.Batch.Views;

namespace Rallato.AccountAPI.Payments.Batch.Presenters
{
	public interface IBatchInsuranceWarningPresenter
	{
		void ShowWarning();
		void ShowWarning( IInsurancePayWarningView view );
	}
}
