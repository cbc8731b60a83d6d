using System;
using Rallato.POAssist.Repository;
using Rallato.Common.Progress;
using Rallato.Persist.Core;
using Rallato.Persist.Core.Events;

using Rallato.Persist.Common;
using Report.ProviderAging.Models;

namespace Report.ProviderAging.Data
{
    public class TransactionRepository : ReadonlyAdhocRepository<Transaction, global::Report.ProviderAging.Data.TransactionPersistent>
    {
        public TransactionRepository(IConnection connection) : base(connection)
        {
        }

        #region Implementation of ReadonlyAdhocRepository<Transaction, TransactionPersistent>

        /// <summary>
        /// Each row becomes a Transaction, which throws on a null row and derives its claims and
        /// adjustment flag as it is built.
        /// </summary>
        protected override Transaction Convert(TransactionPersistent persistentObject)
        {
            return new Transaction( persistentObject );
        }

        #endregion
    }
}
