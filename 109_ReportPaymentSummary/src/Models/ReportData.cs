using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Report.Common.Models;
using Report.Common.Models.Charts;

namespace Report.PaymentSummary.Models
{
    /// <summary>
    /// Represents data used to generate a report. It contains all the necessary information required for generting report.
    /// </summary>
    [Serializable]
    [XmlRoot("Report")]
    public class ReportData : ReportDataBase
    {
        /// <summary>
        /// Gets or sets the header data for the report.
        /// </summary>
        [XmlElement("Header")]
        public HeaderData Header { get; set; }

        /// <summary>
        /// Gets or sets the options for the report.
        /// </summary>
        [XmlElement("Options")]
        public ReportOptionsData Options { get; set; }

        /// <summary>
        /// Gets or sets the list of summary sections for the report.
        /// </summary>
        [XmlElement("SummarySections")]
        public List<SummarySectionData> SummarySections { get; set; }

        /// <summary>
        /// Gets or sets the list of charts for the report.
        /// </summary>
        [XmlElement("Charts")]
        public List<ChartData> Charts { get; set; }
    }
}
