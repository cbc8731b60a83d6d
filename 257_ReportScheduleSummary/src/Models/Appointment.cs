using Report.Common.Models;
using System;
using Rallato.Common;
using Rallato.Common.Helpers;
using Report.ScheduleSummary.Data;

namespace Report.ScheduleSummary.Models
{
	public class Appointment : IAppointment
	{
		public Appointment()
		{
		}

		/// <summary>
		/// Broken appointments are dated by their broken date, matching the query's OR on
		/// BrokenDate, so each appointment falls in one period.
		/// </summary>
		public Appointment(AppointmentPersistent record)
		{
			CloneHelper.ShallowClone(record, this);
			Date = record.IsBroken ? record.BrokenDate : record.AppointmentDate;
			// Length is copied by hand because the source property is named AppointmentLength and
			// so is missed by the copy by name.
			Length = record.AppointmentLength;
		}

		/// <summary>
		/// Date of appointment
		/// </summary>
		public DateTime Date { get; set; }

		/// <summary>
		/// The provider ID
		/// </summary>
		public string ProviderId { get; set; }

		/// <summary>
		/// Determines if the appointment was broken
		/// </summary>
		public bool IsBroken { get; set; }

		/// <summary>
		/// Determines the status of the appointment
		/// </summary>
		public Rallato.Common.Appointment.EAppointmentStatus AppointmentStatus { get; set; }

		/// <summary>
		/// The length of the appointment in minutes
		/// </summary>
		public short Length { get; set; }

		/// <summary>
		/// The start hour of the appointment
		/// </summary>
		public byte StartHour { get; set; }

		/// <summary>
		/// The start minute of the appointment
		/// </summary>
		public byte StartMinute { get; set; }

		/// <summary>
		/// The patient's id number
		/// </summary>
		public int PatientId { get; set; }

		/// <summary>
		/// Determines if this is the patient's first visit appointment
		/// </summary>
		public bool IsFirstVisitAppointment { get; set; }

		/// <summary>
		/// Set from the record's IsNewPatient column through the copy by name.
		/// </summary>
		public bool IsNewPatient { get; set; }
	}
}
