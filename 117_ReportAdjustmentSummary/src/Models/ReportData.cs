using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Report.Common.Models;
using Report.Common.Models.Charts;

namespace Report.AdjustmentSummary.Models
{
    /// <summary>
    /// Data about report
    /// </summary>
    [Serializable]
    [XmlRoot("Report")]
    public class ReportData : ReportDataBase
    {
        /// <summary>
        /// Report header data
        /// </summary>
        [XmlElement("Header")]
        public HeaderData Header { get; set; }

        /// <summary>
        /// Report options data
        /// </summary>
        [XmlElement("Options")]
        public ReportOptionsData Options { get; set; }

        /// <summary>
        /// Report summary sections
        /// </summary>
        [XmlElement("SummarySections")]
        public List<SummarySectionData> SummarySections { get; set; }

        /// <summary>
        /// Report charts
        /// </summary>
        [XmlElement("Charts")]
        public List<ChartData> Charts { get; set; }

        /// <summary>
        /// Report grand total data
        /// </summary>
        [XmlElement("GrandTotals")]
        public ReportGrandTotalsData GrandTotals { get; set; }
    }
}
