/*
 * Maps a transaction row's claim id and partial-payment flag into the IClaim shape that
 * Transaction exposes.
 */
using System;
using Report.Common.Models;
using Report.DailyProviderTransactions.Data;

namespace Report.DailyProviderTransactions.Models
{
    public class Claim : IClaim
    {
        public Claim()
        { }

        public Claim(TransactionPersistent record)
        {
            if(record == null)
                throw new ArgumentNullException(nameof(record));

            // Id comes from the record's ClaimId, not from the transaction's own Id.
            Id = record.ClaimId;
            PartiallyPaid = record.PartiallyPaid;
        }
        public int Id { get; set; }
        public bool PartiallyPaid { get; set; }
    }
}
