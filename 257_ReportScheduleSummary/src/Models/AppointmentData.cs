/*
 * One output row of the report. The values are held as text, so formatting is done before they are
 * set. ReportData uses this type both for each entry in Appointments and for the single HelpText
 * entry.
 */
namespace Report.ScheduleSummary.Models
{
	public class AppointmentData
	{
		public AppointmentData()
		{
		}

		public string ProviderId { get; set; }
		/// <summary>
		/// These hold hour-based and percentage figures. The fields after the blank line hold the
		/// same totals as minutes.
		/// </summary>
		public string TotalHoursForAppointments { get; set; }
		public string TotalScheduledHours { get; set; }
		public string TotalUnscheduledHours { get; set; }
		public string PercentOfScheduledHours { get; set; }
		public string PercentOfUnscheduledHours { get; set; }
		public string TotalNumberOfAppointments { get; set; }
		public string TotalProductionAmount { get; set; }
		public string AverageProductionPerAppointment { get; set; }
		public string AverageProductionPerScheduledHour { get; set; }
		public string TotalBrokenAppointments { get; set; }
		public string PercentOfBrokenAppointments { get; set; }
		public string TotalPatientsScheduled { get; set; }
		public string TotalNewPatientsScheduled { get; set; }
		public string PercentOfNewPatients { get; set; }
		public string AveragePatientsScheduledPerHourForAppointments { get; set; }
		public string AveragePatientsScheduledPerScheduledHour { get; set; }

		public string TotalMinutesForAppointments { get; set; }
		public string TotalScheduledMinutes { get; set; }
		public string TotalUnscheduledMinutes { get; set; }
		/// <summary>
		/// The only non-text field; the flag travels with the row.
		/// </summary>
		public bool NotAllDataIsZero { get; set; }
	}
}
