/*
 * Root of the serialized report. XmlRoot names it "Report", and each property maps to its own
 * element; GrandTotal is written under the element name "Total".
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Report.Common.Models;

namespace Report.InsuranceTransactionAnalysis.Models
{
    [Serializable]
    [XmlRoot("Report")]
    public class ReportData : ReportDataBase
    {
        [XmlElement("Options")]
        public ReportOptionsData Options { get; set; }

        [XmlElement("Header")]
        public HeaderData Header { get; set; }

        [XmlElement("IsAnyTransactions")]
        public bool IsAnyTransactions { get; set; }

        [XmlElement("Carriers")]
        public List<CarrierData> Carriers { get; set; }

        [XmlElement("Total")]
        public Total GrandTotal { get; set; }
    }
}
