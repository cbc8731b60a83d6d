/*
 * Root of the report as serialized to XML under the element Report. XmlElement on each list writes
 * every item as a repeated element with that name, without a wrapping element.
 */
using Report.Common.Models;
using Report.Common.Models.Charts;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Report.ScheduledProductionForecast.Models
{
	[Serializable]
	[XmlRoot("Report")]
	public class ReportData : ReportDataBase
	{
		[XmlElement("Options")]
		public ReportOptionsData Options { get; set; }
		[XmlElement("Header")]
		public HeaderData Header { get; set; }
		[XmlElement("Providers")]
		public List<ProviderData> Providers { get; set; }
		[XmlElement("DailyData")]
		public List<DailyGoalData> DailyData { get; set; }
		[XmlElement("DailyTotal")]
		public DailyGoalData DailyTotal { get; set; }
		[XmlElement("MonthlyData")]
		public List<MonthlyGoalData> MonthlyData { get; set; }
		[XmlElement("Charts")]
		public List<ChartData> Charts { get; set; }
	}
}
