/*
 * XML root of the finished report. It holds the options, header, per-category rows, grand totals
 * overall and by provider, the YTD visibility flag and the charts. Element names come from the
 * attributes, so renaming a property does not change the XML.
 */
using Report.Common.Models;
using Report.Common.Models.Charts;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Report.ProcedureSummary.Models
{
    [Serializable]
    [XmlRoot("Report")]
    public class ReportData : ReportDataBase
    {
        [XmlElement("Options")]
        public ReportOptionsData Options { get; set; }

        [XmlElement("Header")]
        public HeaderData Header { get; set; }

        [XmlElement("Categories")]
        public List<CategoryData> Categories { get; set; }

        [XmlElement("GrandTotal")]
        public RecordData<string> GrandTotal { get; set; }

        [XmlElement("ProvidersGrandTotal")]
        public List<RecordData<string>> ProvidersGrandTotal { get; set; }

        [XmlElement("AreYTDVisible")]
        public bool AreYTDVisible { get; set; }

        [XmlElement("Charts")]
        public List<ChartData> Charts { get; set; }
    }
}
