/*
 * Declares sending the statements for a list of guarantor ids either to print or to a batch.
 */
using System.Collections.Generic;

namespace Pelnero.BillingStatements.Entities.Generate {
	public interface ISendBillingStatementsToBatchOrPrintUseCase {
		void SendToPrint(List<int> guarantorIds);
		void SendToBatch(List<int> guarantorIds);
	}
}
