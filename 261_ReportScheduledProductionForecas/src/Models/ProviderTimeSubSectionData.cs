/*
 * Abstract base for time-based figures: working, scheduled and unscheduled time, plus money per
 * unit of that time. Derived constructors compute the Value properties and then call FillStrings
 * to fill the string properties. Only the strings are serialized, because the numeric values are
 * ignored by XML.
 */
using System.Xml.Serialization;

namespace Report.ScheduledProductionForecast.Models
{
	public abstract class ProviderTimeSubSectionData : ProviderSubSectionBase
	{
		[XmlIgnore]
		public double WorkingTimeForAppointmentsValue { get; set; }
		public string WorkingTimeForAppointments { get; set; }

		[XmlIgnore]
		public double TimeScheduledValue { get; set; }
		public string TimeScheduled { get; set; }

		[XmlIgnore]
		public double TimeNotScheduledValue { get; set; }
		public string TimeNotScheduled { get; set; }

		[XmlIgnore]
		public decimal ScheduledAmountPerWorkingTimePerAppointmentValue { get; set; }
		public string ScheduledAmountPerWorkingTimePerAppointment { get; set; }

		[XmlIgnore]
		public decimal GoalAmountPerTimeValue { get; set; }
		public string GoalAmountPerTime { get; set; }

		[XmlIgnore]
		public decimal VariancePerTimeValue { get; set; }
		public string VariancePerTime { get; set; }

		[XmlIgnore]
		public decimal PotentialProductionForTimeNotScheduledValue { get; set; }
		public string PotentialProductionForTimeNotScheduled { get; set; }

		/// <summary>
		/// maxFloatPoint sets the decimal places for the three time values, so 0 gives whole
		/// numbers. The money values always use the culture's currency format.
		/// </summary>
		protected void FillStrings(int maxFloatPoint)
		{
			WorkingTimeForAppointments = WorkingTimeForAppointmentsValue.ToString($"N{maxFloatPoint}");
			TimeScheduled = TimeScheduledValue.ToString($"N{maxFloatPoint}");
			TimeNotScheduled = TimeNotScheduledValue.ToString($"N{maxFloatPoint}");
			ScheduledAmountPerWorkingTimePerAppointment = ScheduledAmountPerWorkingTimePerAppointmentValue.ToString("C");
			GoalAmountPerTime = GoalAmountPerTimeValue.ToString("C");
			VariancePerTime = VariancePerTimeValue.ToString("C");
			PotentialProductionForTimeNotScheduled = PotentialProductionForTimeNotScheduledValue.ToString("C");
		}
	}
}
