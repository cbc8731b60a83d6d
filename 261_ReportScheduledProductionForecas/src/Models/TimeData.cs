/*
 * Display values for a time amount as hours, minutes and units; the parameterless form shows zero
 * for each.
 */
using Report.Common.Models;

namespace Report.ScheduledProductionForecast.Models
{
	public class TimeData
	{
		public TimeData()
		{
			Hour = $"{0:N0} hr";
			Unit = 0.ToString("N0");
			Minute = $"{0:N0} min";
		}
		public TimeData(TimeSpanString timeSpan, int totalMinutes, byte unit)
		{
			TotalMinutes = totalMinutes;
			Hour = timeSpan.Hours;
			Minute = timeSpan.Minutes;
			// Units are hours times units per hour: 90 minutes with 4 units gives 6.
			Unit = (totalMinutes / 60d * unit).ToString("N0");
		}
		public string Hour { get; set; }
		public string Minute { get; set; }
		public int TotalMinutes { get; set; }
		public string Unit { get; set; }
	}
}
