/*
 * Declares a status presenter that is initialized, shown, updated with status text and closed.
 */
namespace Pelnero.BillingStatements.Entities {
	public interface IStatusPresenter {
		void Show();
		void Update(string status);
		void Close();
		void Initialize();
	}
}
