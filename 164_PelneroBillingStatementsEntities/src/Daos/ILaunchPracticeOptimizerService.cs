/*
 * Declares getting a JWT, authenticating with it for a url and customer id, and opening the
 * Practice Optimizer page with an access token or its login page; a settable test customer id
 * accompanies the test-mode check.
 */
namespace Pelnero.BillingStatements.Entities.Daos {
	public interface ILaunchPracticeOptimizerService {
		string TestCustomerId { get; set; }
		bool IsInTestMode();
		string GetJwt();
		string DoAuth(string startPage, string url, string jwt, string customerId, string hashCheckData);
		void OpenPracticeOptimizerWebpage(string url, string accessToken);
		void OpenPracticeOptimizerLoginWebpage(string url, string startPage);
	}
}
