/*
 * Declares fetching a guarantor's active payment plans as a PaymentPlans list, optionally on a
 * supplied connection.
 */
using System.Collections.Generic;
using Rallato.Persist.Common;

namespace Pelnero.BillingStatements.Entities.Daos {
	public interface IFuturePaymentPlanDao {
		List<PaymentPlans> GetActivePaymentPlans(int guarId);
		List<PaymentPlans> GetActivePaymentPlans(int guarId, IConnection connection);
	}
}
