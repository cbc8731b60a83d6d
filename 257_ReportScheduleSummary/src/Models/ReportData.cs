/*
 * The serializable root of report output. It is written as the "Report" element, with options,
 * header, the appointment rows and one help-text row as child elements.
 */
using Rallato.Common.Helpers;
using System;
using System.Xml.Serialization;
using Newtonsoft.Json;
using System.Collections.Generic;
using Rallato.Common;
using Report.Common.Helpers;
using Report.ScheduleSummary.Data;
using Report.ScheduleSummary.Properties;
using Report.Common.Properties;
using Report.Common.Services;
using Report.Common.Models;

namespace Report.ScheduleSummary.Models
{
	[Serializable]
	[XmlRoot("Report")]
	public class ReportData : ReportDataBase
	{
		[XmlElement("Options")]
		public ReportOptionsData Options { get; set; }

		[XmlElement("Header")]
		public HeaderData Header { get; set; }

		[XmlElement("Appointments")]
		public List<AppointmentData> Appointments { get; set; }

		[XmlElement("HelpText")]
		public AppointmentData HelpText { get; set; }
    }
}
