/*
 * Holds a family's billing type and statement date, copied from an aging record; a null record
 * yields zero and DateTime.MinValue, which later code treats as no statement date.
 */
using System;
using Report.ProviderAging.Data;

namespace Report.ProviderAging.Models
{
    public class FamilyInformation
    {
        public FamilyInformation()
        {
            
        }

        public FamilyInformation(Aging record)
        {
            BillingType = record?.BillingType ?? 0;
            StatementDate = record?.StatementDate ?? DateTime.MinValue;
        }

        public byte BillingType { get; set; }
        public DateTime StatementDate { get; set; }
    }
}
