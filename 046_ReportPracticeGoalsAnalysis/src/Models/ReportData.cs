/*
 * Root of the report's XML. Because the lists carry XmlElement, each goal or chart item is written
 * as a repeated Providers or Charts element with no wrapper element.
 */
using Report.Common.Models;
using Report.Common.Models.Charts;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Report.PracticeGoalsAnalysis.Models
{
    [XmlRoot("Report")]
    [System.Serializable]
    public class ReportData : ReportDataBase
    {
        [XmlElement("Options")]
        public ReportOptionsData Options { get; set; }

        [XmlElement("Header")]
        public HeaderData Header { get; set; }

        [XmlElement("Providers")]
        public List<PracticeGoalData> PracticeGoalData { get; set; }

        [XmlElement("Charts")]
        public List<ChartData> Charts { get; set; }
    }
}
