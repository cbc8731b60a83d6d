/*
 * XML root of one generated report, named "Report". It carries the options used, the header, one
 * InsuranceData per row plus a total row in the same shape, the chart data, and a flag telling
 * whether any rows exist.
 */
using System;
using System.Collections.Generic;
using Rallato.Common.Helpers;
using Rallato.Common.Progress;
using Report.Common.Models;
using Report.Common.Models.Charts;
using Report.Common.Properties;
using Report.InsurancePaymentSummary.Data;
using System.Xml.Serialization;
using Report.InsurancePaymentSummary.Properties;
using Resources = Report.InsurancePaymentSummary.Properties.Resources;

namespace Report.InsurancePaymentSummary.Models
{
    [Serializable]
    [XmlRoot("Report")]
    public class ReportData : ReportDataBase
    {
        [XmlElement("Options")]
        public ReportOptionsData Options { get; set; }

        [XmlElement("Header")]
        public HeaderData Header { get; set; }

        /// <summary>
        /// XmlElement on a list makes XmlSerializer write each item as its own repeated
        /// "Insurances" element directly under the root, with no wrapping element; Charts is
        /// written the same way.
        /// </summary>
        [XmlElement("Insurances")] 
        public List<InsuranceData> Insurances { get; set; }
        
        [XmlElement("IsAnyInsurances")] 
        public bool IsAnyInsurances { get; set; }

        /// <summary>
        /// Uses the row type, so the totals line serializes with the same element names as each
        /// carrier row.
        /// </summary>
        [XmlElement("Total")]
        public InsuranceData Total { get; set; }

        [XmlElement("Charts")]
        public List<ChartData> Charts { get; set; }

       
        [XmlElement("CustomScripts")]
        public string CustomScripts { get; set; }
    }
}
