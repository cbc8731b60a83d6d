/*
 * One row of the summary, per carrier or for the total. Numeric working values marked XmlIgnore
 * stay out of the XML, and their formatted string counterparts are written instead. PaidAmount is
 * the only decimal amount serialized as a number as well as a string. Rows sort by DisplayName.
 */
using System;
using System.Xml.Serialization;

namespace Report.InsurancePaymentSummary.Models
{
    public class InsuranceData : IComparable<InsuranceData>
    {
        public string DisplayName { get; set; }
        public string CarrierName { get; set; }
        public string CarrierGroup { get; set; }
        public int ClaimsPaid { get; set; }
        public int PartialPaid { get; set; }
        public string DisplayBilledAmount { get; set; }

        /// <summary>
        /// Excluded from XML; the report shows DisplayBilledAmount instead, so the formatted text
        /// must be filled for it to appear.
        /// </summary>
        [XmlIgnore]
        public decimal BilledAmount { get; set; }

        public decimal PaidAmount { get; set; }

        public string DisplayPaidAmount { get; set; }

        [XmlIgnore]
        public double MinDayToPay { get; set; }

        public string MinDayToPayDisplay { get; set; }

        [XmlIgnore]
        public double MaxDayToPay { get; set; }

        public string MaxDayToPayDisplay { get; set; }

        public string AverageDayToPay { get; set; }

        [XmlIgnore]
        public double AverageDayToPayValue { get; set; }

        [XmlIgnore]
        public double TotalDaysToPay { get; set; }

        [XmlIgnore]
        public decimal PercentagePaidValue { get; set; }

        public string PercentagePaid { get; set; }

        [XmlIgnore]
        public decimal PercentageTotalPaidValue { get; set; }

        public int TotalOfPayments { get; set; }
        public string AveragePayment { get; set; }

        /// <summary>
        /// Same reference gives 0, and a null other gives 1, so nulls sort first. Otherwise the
        /// names are compared ordinally without regard to case, so "abc" and "ABC" are equal.
        /// </summary>
        public int CompareTo(InsuranceData other)
        {
            if (ReferenceEquals(this, other))
            {
                return 0;
            }

            return ReferenceEquals(null, other)
                ? 1
                : string.Compare(DisplayName, other.DisplayName, StringComparison.OrdinalIgnoreCase);
        }
    }
}
