/*
 * Loads the ProcLogRecord rows for a guarantor ID and wraps each one in a Transaction model;
 * everything else is inherited from PersistentBaseRepository.
 */
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.POAssist.Repository;
using Rallato.PORep.Production;
using ProviderCreditBalancesManager.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ProviderCreditBalancesManager.Data
{
	public class TransactionRepository : PersistentBaseRepository<Transaction, ProcLogRecord>
	{
		public TransactionRepository(IConnection connection)
			: base(connection) { }

		public virtual IEnumerable<Transaction> LoadForFamily(int guarantorId)
		{
			var transactions = ProcLogRecord.ByGuarantorID(guarantorId, Connection);
			// A null result from ByGuarantorID becomes an empty sequence, so callers can always
			// enumerate.
			if(transactions != null)
			{
				// Select is deferred, so Convert runs during enumeration and again on each further
				// pass, creating new Transaction objects every time.
				return transactions.Select(p => Convert(p));
			}

			return Enumerable.Empty<Transaction>();
		}

		protected override Transaction Convert(ProcLogRecord persistentObject)
		{
			return new Transaction(persistentObject);
		}
	}
}
