/*
 * Aging totals for one month, with the month's date, a text label and a list of per-provider rows
 * that the constructor leaves unset.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Report.AccountsReceivableTrends.Models
{
    public class MonthAgingsData : AgingsData
    {
        public MonthAgingsData()
        {
        }

        public MonthAgingsData(DateTime agingDate, decimal bucket0To30, decimal bucket31To60, decimal bucket61To90, decimal bucketOver90)
            : base(bucket0To30, bucket31To60, bucket61To90, bucketOver90)
        {
            AgingDate = agingDate;
            // The label is the four-digit year, the two-digit month and the full month name.
            AgingDateLabel = agingDate.ToString("yyyy-MM MMMM");
        }

        public string AgingDateLabel { get; set; }

        [XmlIgnore]
        public DateTime AgingDate { get; set; }

        public List<ProviderAgingsData> Agings { get; set; }
    }
}
