/*
 * Declares loading the statement message text, optionally on a supplied connection.
 */
using Rallato.Persist.Common;

namespace Pelnero.BillingStatements.Entities.Daos {
	public interface IStatementMessageDao {
		string Load();
		string Load(IConnection connection);
	}
}
