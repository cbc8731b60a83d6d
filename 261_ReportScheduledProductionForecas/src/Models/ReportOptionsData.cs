/*
 * The options used for report generation, filled from a theme through CloneHelper.ShallowClone or
 * set property by property.
 */
using Rallato.Common.Helpers;
using Rallato.Common.Interfaces.Settings;
using System;
using System.IO;
using System.Xml.Serialization;

namespace Report.ScheduledProductionForecast.Models
{
	public class ReportOptionsData : ICloneable
	{
		public ReportOptionsData() { }
		public ReportOptionsData(IThemeEngineTheme theme)
		{
			CloneHelper.ShallowClone(theme, this);
		}
		public string[] Providers { get; set; }

		public DateTime RangeStartDate { get; set; }
		public DateTime RangeEndDate { get; set; }
		public bool AreProviderSectionsIncluded { get; set; }
		public bool AreMonthlyGoalsIncluded { get; set; }
		public bool IsScheduledVsNotScheduledChartIncluded { get; set; }
		public bool IsScheduledVsGoalChartIncluded { get; set; }
		public bool IsProviderGoalsComparisonChartIncluded { get; set; }
		public bool IsDoubleTimeIncluded { get; set; }

		/// <summary>
		/// Makes a deep copy by an XML round trip through memory, so only what XmlSerializer
		/// writes, the public read-write properties, survives. Position must be reset to 0 so that
		/// Deserialize reads from the start of what was just written.
		/// </summary>
		public ReportOptionsData Clone()
		{
			using (var stream = new MemoryStream())
			{
				var serializer = new XmlSerializer(this.GetType());
				serializer.Serialize(stream, this);
				stream.Position = 0;
				return serializer.Deserialize(stream) as ReportOptionsData;
			}
		}
		object ICloneable.Clone()
		{
			return Clone();
		}
	}
}
