/*
 * Declares loading the billing statements a BillingStatementsRequest selects; the second overload
 * takes an IConnection so the load can use a connection the caller already holds.
 */
using System.Collections.Generic;
using Pelnero.BillingStatements.Entities.Requests;
using Rallato.Persist.Common;

namespace Pelnero.BillingStatements.Entities.Daos {
	public interface IBillingStatementsDao {
		List<BillingStatement> Load(BillingStatementsRequest billingStatementsRequest);
		List<BillingStatement> Load(BillingStatementsRequest billingStatementsRequest, IConnection connection);
	}
}
