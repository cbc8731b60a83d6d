/*
 * Warning dialog contract; ShowDialog's nullable bool allows true, false or null.
 */
namespace Rallato.AccountAPI.Payments.Batch.Views
{
	public interface IInsurancePayWarningView
	{
		bool? ShowDialog();
	}
}
