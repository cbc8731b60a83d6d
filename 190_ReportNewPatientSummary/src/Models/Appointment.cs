/*
 * Carries a patient's next appointment date from a report record; the empty constructor leaves it
 * at DateTime.MinValue.
 */
using System;
using Report.NewPatientSummary.Data;

namespace Report.NewPatientSummary.Models;

public class Appointment
{
    public Appointment(NewPatientSummaryPersistent record)
    {
        AppointmentDate = record.NextAppointmentDate;
    }

    public Appointment()
    {
    }

    public DateTime AppointmentDate { get; set; }
}
