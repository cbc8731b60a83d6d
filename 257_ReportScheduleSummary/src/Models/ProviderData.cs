/*
 * Internal working figures for a single provider. It holds numeric totals of minutes,
 * appointments, production and patients, the matching display strings, and hour values as doubles.
 */
namespace Report.ScheduleSummary.Models
{
	internal sealed class ProviderData
	{
		public string Provider { get; set; }

		public int TotalMinutes { get; set; }

		public int ScheduledMinutes { get; set; }

		public int UnscheduledMinutes { get; set; }

		public int AppointmentsCount { get; set; }

		public int BrokenAppointmentsCount { get; set; }

		public decimal TotalProduction { get; set; }

		public int PatientAppointmentsCount { get; set; }

		public int NewPatientAppointmentsCount { get; set; }

		public string TotalHoursDisplay { get; set; }

		public string TotalMinutesDisplay { get; set; }

		public string ScheduledHoursDisplay { get; set; }

		public string ScheduledMinutesDisplay { get; set; }

		public string UnscheduledHoursDisplay { get; set; }

		public string UnscheduledMinutesDisplay { get; set; }

		/// <summary>
		/// These hold hours as doubles, unlike the whole-minute integers above.
		/// </summary>
		public double ScheduledHour { get; set; }

		public double TotalHour { get; set; }

		public bool NotAllDataIsZero { get; set; }
	}
}
