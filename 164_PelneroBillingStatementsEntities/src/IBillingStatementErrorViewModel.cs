/*
 * Declares a settable title and error message for billing statement errors.
 */
namespace Pelnero.BillingStatements.Entities {
	public interface IBillingStatementErrorViewModel {
		string ErrorMessage { get; set; }
		string Title { get; set; }
	}
}
