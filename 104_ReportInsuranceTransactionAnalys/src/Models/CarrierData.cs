/*
 * Holds one carrier's claims and totals for the report, and sorts carriers by name and then by
 * group, ignoring case.
 */
using System;
using System.Collections.Generic;

namespace Report.InsuranceTransactionAnalysis.Models
{
    public class CarrierData : IComparable<CarrierData>
    {
        public string CarrierName { get; set; }

        public string CarrierGroup { get; set; }

        public string CarrierNumber { get; set; }

        public List<ClaimData> Claims { get; set; }

        public Total Total { get; set; }

        public int CompareTo(CarrierData other)
        {
            if (ReferenceEquals(this, other)) return 0;
            // A null other sorts before this instance.
            if (other == null) return 1;
            var result = string.Compare(CarrierName, other.CarrierName, StringComparison.OrdinalIgnoreCase);
            // Group breaks only name ties: "ACME"/"B" against "acme"/"A" ties on name, so group
            // decides and the first sorts after the second.
            return result == 0 ?
                string.Compare(CarrierGroup, other.CarrierGroup, StringComparison.OrdinalIgnoreCase) :
                result;
        }
    }
}
