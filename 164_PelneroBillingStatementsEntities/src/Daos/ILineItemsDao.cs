/*
 * Declares loading a statement's line items as a LoadLineItemsRequest describes them, optionally
 * on a caller-supplied connection.
 */
using System.Collections.Generic;
using Pelnero.BillingStatements.Entities.Requests;
using Rallato.Persist.Common;

namespace Pelnero.BillingStatements.Entities.Daos {
	public interface ILineItemsDao {
		List<LineItem> Load(LoadLineItemsRequest loadLineItemsRequest);
		List<LineItem> Load(LoadLineItemsRequest loadLineItemsRequest, IConnection connection);
	}
}
