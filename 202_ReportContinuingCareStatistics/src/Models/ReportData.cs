/*
 * The XML root named "Report". It holds the options, the header and the three report sections, and
 * each one is written as an element with the name given in its attribute.
 */
using System;
using System.Xml.Serialization;
using Report.Common.Models;

namespace Report.ContinuingCareStatistics.Models
{
    [XmlRoot("Report")]
    [Serializable]
    public class ReportData : ReportDataBase
    {
        [XmlElement("Options")] 
        public ReportOptionsData Options { get; set; }

        [XmlElement("Header")] 
        public HeaderData Header { get; set; }

        [XmlElement("GeneralStatistic")]
        public GeneralStatisticData GeneralStatistic { get; set; }

        [XmlElement("CCDueByMonth")]
        public CCDueByMonthData CCDueByMonth { get; set; }

        [XmlElement("ComparisonByType")]
        public ComparisonByTypeData ComparisonByType { get; set; }
    }
}
