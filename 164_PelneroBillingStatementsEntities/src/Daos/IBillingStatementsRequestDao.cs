/*
 * Declares loading the statement requests, and building a request limited to given guarantor ids
 * as ListOfGuarantorsBillingStatementRequest.
 */
using System.Collections.Generic;
using Pelnero.BillingStatements.Entities.Requests;

namespace Pelnero.BillingStatements.Entities.Daos {
	public interface IBillingStatementsRequestDao {
		List<BillingStatementsRequest> Load();
		ListOfGuarantorsBillingStatementRequest LoadRequestForListOfGuarantors(List<int> guarantorIds);
	}
}
