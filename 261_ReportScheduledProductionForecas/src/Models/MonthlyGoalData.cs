/*
 * Holds one month's label, formatted as full month name and year, with a per-provider list and a
 * total row for XML output.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Report.ScheduledProductionForecast.Models
{
    public class MonthlyGoalData
    {
        protected MonthlyGoalData()
        {
        }

        public MonthlyGoalData(DateTime month)
        {
            Month = month.ToString("MMMM yyyy");
        }

        public string Month { get; set; }

        [XmlElement("Providers")]
        public List<ProviderMonthlyGoalData> Providers { get; set; }

        public ProviderMonthlyGoalData Total { get; set; }
    }
}
