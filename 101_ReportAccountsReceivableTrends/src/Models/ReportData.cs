/*
 * XML root of the report, serialized as Report. It holds a list of monthly aging rows, the header,
 * the monthly, provider and percent average rows, and chart data, each written under an element
 * named like its property.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Report.Common.Models;
using Report.Common.Models.Charts;

namespace Report.AccountsReceivableTrends.Models
{
    [Serializable]
    [XmlRoot("Report")]
    public class ReportData : ReportDataBase
    {
        [XmlElement("Agings")]
        public List<MonthAgingsData> Agings { get; set; }

        [XmlElement("Header")]
        public HeaderData Header { get; set; }

        [XmlElement("MonthlyAverage")]
        public AverageAgingsData MonthlyAverage { get; set; }

        [XmlElement("ProviderAverage")]
        public AverageAgingsData ProviderAverage { get; set; }

        [XmlElement("PercentAverage")]
        public PercentAgingsData PercentAverage { get; set; }

        [XmlElement("Charts")]
        public List<ChartData> Charts { get; set; }
    }
}
