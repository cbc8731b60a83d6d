/*
 * Carries the billing type id taken from a transaction record; the parameterless constructor
 * leaves it at 0.
 */
using System;
using Report.DailyProviderTransactions.Data;

namespace Report.DailyProviderTransactions.Models
{
    public class Aging
    {
        public Aging()
        { }

        public Aging(TransactionPersistent record)
        {
             if(record == null)
                throw new ArgumentNullException(nameof(record));

             BillingTypeId = record.BillingTypeId;
        }

        public byte BillingTypeId { get; set; }
    }
}
