/*
 * Loads the procedure log records of a guarantor's family and wraps each record as a Transaction
 * model.
 */
using Rallato.POAssist.Repository;
using Rallato.PORep.Production;
using Rallato.Persist.Common;
using Rallato.POAssist;
using Rallato.PORep.Finance;
using Rallato.Common.Finance;
using Rallato.Persist;
using System.Collections.Generic;
using System;
using System.Linq.Expressions;
using System.Linq;

namespace Pelnero.Family.Data
{
    /// <summary>
    /// Provides repository for accessing procedures, lab cases and adjustments
    /// </summary>
    public class TransactionRepository : PersistentBaseRepository<Models.Transaction, ProcLogRecord>
    {
        public TransactionRepository(IConnection connection) : base(connection)
        { }

        public virtual IEnumerable<Models.Transaction> LoadForFamily(Int32 guarantorId)
        {
            EntityCollection<ProcLogRecord> records = ProcLogRecord.ByGuarantorID(guarantorId, Connection);
            // A null collection gives an empty sequence. Otherwise Select is deferred, so records
            // are converted only as the caller enumerates.
            return records == null ? Enumerable.Empty<Models.Transaction>() : records.Select(p => Convert(p));
        }

        #region Protected Methods

        protected override Models.Transaction Convert(ProcLogRecord persistentObject)
        {
            // The model keeps the record itself, and its properties read and write through that
            // record.
            return new Pelnero.Family.Models.Transaction(persistentObject);
        }
        #endregion
    }

}
