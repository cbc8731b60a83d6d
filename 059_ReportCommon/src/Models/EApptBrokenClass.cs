namespace Report.Common.Models
{
    /// <summary>
    /// The broken class of a row of the appointment table (admin.appt.apptbrokenclass): 0 for a scheduled
    /// appointment (as Appointment maps it), 1 for an entry that is no scheduled appointment (an unscheduled
    /// one, 262's UnscheduledAppointmentClass). 200's patient overview leaves the latter out.
    /// </summary>
    public enum EApptBrokenClass : byte
    {
        Scheduled = 0,
        NonAppt = 1
    }
}
