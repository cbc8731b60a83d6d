/*
 * Declares converting a BillingStatement to a string and back.
 */
namespace Pelnero.BillingStatements.Entities.Daos {
	public interface ISerializeStatementDao {
		BillingStatement DeserializeStatement(string data);
		string SerializeStatement(BillingStatement billingStatement);
	}
}
