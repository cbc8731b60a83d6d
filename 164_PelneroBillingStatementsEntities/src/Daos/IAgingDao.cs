/*
 * Declares an update of a guarantor's billing date that runs on a caller-supplied connection.
 */
using System;
using Rallato.Persist.Common;

namespace Pelnero.BillingStatements.Entities.Daos {
	public interface IAgingDao {
		void UpdateBillingDateIfNewer(int guarId, DateTime newBillingDate, IConnection connection);
	}
}
