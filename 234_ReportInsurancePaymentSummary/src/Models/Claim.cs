/*
 * Holds one insurance claim, either empty or copied field by field from a persisted payment
 * record; the same record also fills the nested carrier.
 */
using System;
using Report.InsurancePaymentSummary.Data;

namespace Report.InsurancePaymentSummary.Models
{
    public class Claim
    {
        public int Id { get; set; }
        public bool PartiallyPaid { get; set; }

        public decimal TotalBilled { get; set; }
        public DateTime DateSent { get; set; }

        public InsuranceCarrier Carrier { get; set; }

        public Claim()
        {
            // Carrier is never null after this constructor, so callers can set carrier fields
            // without creating one first.
            Carrier = new InsuranceCarrier();
        }


        public Claim(InsurancePaymentPersistent record)
        {
            Id = record.ClaimId;
            PartiallyPaid = record.PartiallyPaid;
            DateSent = record.DateSent;
            TotalBilled = record.TotalBilled;
            Carrier = new InsuranceCarrier(record);
        }
    }
}
