/*
 * Converts an hours-based section into units, with practiceUnitValue as units per hour: times are
 * multiplied by it, and per-hour money is divided by it.
 */
using System;

namespace Report.ScheduledProductionForecast.Models
{
	public class ProviderUnitsSubSectionData : ProviderTimeSubSectionData
	{
		protected ProviderUnitsSubSectionData() { }
		public ProviderUnitsSubSectionData(ProviderTimeSubSectionData hours, byte practiceUnitValue)
		{
			var workingTimeForAppointmentsValue = hours.WorkingTimeForAppointmentsValue * practiceUnitValue;
			var timeScheduledValue = hours.TimeScheduledValue * practiceUnitValue;
			// Example with 6 units an hour: 30 working hours and 24 scheduled become 180 and 144
			// units, leaving 36 not scheduled.
			var timeNotScheduledValue = workingTimeForAppointmentsValue - timeScheduledValue;
			var perUnitValue = (decimal)practiceUnitValue;
			var scheduledAmountPerWorkingTimePerAppointmentValue =
				Divide(hours.ScheduledAmountPerWorkingTimePerAppointmentValue, perUnitValue);
			// Per-hour amounts of 120 scheduled and 150 goal become 20 and 25 per unit. Their
			// difference, -5, is what gets stored as VariancePerTimeValue, and 36 units times 25
			// gives 900 potential production. A unit value of 0 makes every figure 0 through the
			// multiplications and Divide.
			var perUnitGoalAmountPerTimeValue = Divide(hours.GoalAmountPerTimeValue, perUnitValue);
			var goalAmountPerTimeValue = scheduledAmountPerWorkingTimePerAppointmentValue - perUnitGoalAmountPerTimeValue;
			var potentialProductionForTimeNotScheduledValue = Convert.ToDecimal(timeNotScheduledValue) * perUnitGoalAmountPerTimeValue;

			WorkingTimeForAppointmentsValue = workingTimeForAppointmentsValue;
			TimeScheduledValue = timeScheduledValue;
			TimeNotScheduledValue = timeNotScheduledValue;
			ScheduledAmountPerWorkingTimePerAppointmentValue = scheduledAmountPerWorkingTimePerAppointmentValue;
			GoalAmountPerTimeValue = perUnitGoalAmountPerTimeValue;
			VariancePerTimeValue = goalAmountPerTimeValue;
			PotentialProductionForTimeNotScheduledValue = potentialProductionForTimeNotScheduledValue;
			FillStrings(maxFloatPoint: 0);
		}
		/// <summary>
		/// Runs the same conversion, then replaces the potential production with the given amount
		/// and reformats only that string.
		/// </summary>
		public ProviderUnitsSubSectionData(ProviderTimeSubSectionData hours, byte practiceUnitValue, decimal potentialProduction) :
			this(hours, practiceUnitValue)
		{
			PotentialProductionForTimeNotScheduledValue = potentialProduction;
			PotentialProductionForTimeNotScheduled = PotentialProductionForTimeNotScheduledValue.ToString("C");
		}
	}
}
