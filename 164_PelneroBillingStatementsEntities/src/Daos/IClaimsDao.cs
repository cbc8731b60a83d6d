/*
 * Declares a yes/no check for pending claims on a guarantor, optionally on a supplied connection.
 */
using Rallato.Persist.Common;

namespace Pelnero.BillingStatements.Entities.Daos {
	public interface IClaimsDao {
		bool HasPendingClaims(int guarantorId);
		bool HasPendingClaims(int guarantorId, IConnection connection);
	}
}
