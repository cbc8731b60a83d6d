/*
 * Container for the comparison-by-type section: per-type rows, a totals row, an inclusion flag and
 * charts.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Report.Common.Models.Charts;
using Report.ContinuingCareStatistics.Properties;

namespace Report.ContinuingCareStatistics.Models
{
    public class ComparisonByTypeData 
    {
        public ComparisonByTypeData()
        {
            ContinuingCareData = new List<ComparisonByTypeRecord>();
            TotalsRecord = new ComparisonByTypeRecord();
            // Defaults to true until the caller clears it.
            IsAnyDataIncluded = true;
            Charts = new List<ChartData>();
        }


        [XmlElement("ContinuingCareData")]
        public List<ComparisonByTypeRecord> ContinuingCareData { get; set; }

        [XmlElement("TotalsRecord")]
        public ComparisonByTypeRecord TotalsRecord { get; set; }

        [XmlElement("IsAnyDataIncluded")]
        public bool IsAnyDataIncluded { get; set; }

        [XmlElement("Charts")]
        public List<ChartData> Charts { get; set; }
    }
}
