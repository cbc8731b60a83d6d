using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Report.Common.Models;
using SignatureManager.Reports;

namespace Report.ProcedureSummary.Models
{
    /// <summary>
    /// Root object for list report data
    /// </summary>
    [Serializable]
    [XmlRoot("Report")]
    // ReSharper disable once InconsistentNaming
    public class ListReportData : ReportDataBase
    {
        /// <summary>
        /// Options section
        /// </summary>
        [XmlElement("Options")]
        public ListReportOptionsData Options { get; set; }

        /// <summary>
        /// Header section
        /// </summary>
        [XmlElement("Header")]
        public HeaderData Header { get; set; }

        /// <summary>
        /// List of note data
        /// </summary>
        [XmlElement("Notes")]
        public List<ListReportPartData> Notes { get; set; }
    }
}
