/*
 * Carrier identity, either empty or taken from the insurance id, name and group columns of a
 * persisted payment record that also fills a Claim.
 */
using Report.InsurancePaymentSummary.Data;

namespace Report.InsurancePaymentSummary.Models
{
    public class InsuranceCarrier
    {
        public InsuranceCarrier()
        {
        }

        public InsuranceCarrier(InsurancePaymentPersistent record)
        {
            Id = record.InsuranceId;
            Name = record.InsuranceName;
            Group = record.InsuranceGroup;

        }

        public int Id { get; set; }
        public string Name { get; set; }
        public string Group { get; set; }

    }
}
