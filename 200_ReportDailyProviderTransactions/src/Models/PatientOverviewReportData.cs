/*
 * XML-serializable payload for the report: options, per-provider appointment lists, a display date
 * and a header, each under the fixed element name from its XmlElement attribute.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Report.Common.Models;

namespace Report.DailyProviderTransactions.Models
{
    [Serializable]
    public class PatientOverviewReportData : ReportDataBase
    {
        /// <summary>
        /// Only Header is created here; Options and Providers stay null until they are assigned.
        /// </summary>
        public PatientOverviewReportData()
        {
            Header = new ReportHeaderData();
        }

        [XmlElement(ElementName = "Options")]
        public ReportOptionsData Options { get; set; }

        [XmlElement(ElementName = "Providers")]
        public List<ProviderAppointment> Providers { get; set; }

        [XmlElement(ElementName = "IsAnyAppointments")]
        public bool IsAnyAppointments { get; set; }

        [XmlElement(ElementName = "DisplayDate")]
        public string DisplayDate { get; set; }

        [XmlElement("Header")]
        public ReportHeaderData Header { get; set; }
        }
}
