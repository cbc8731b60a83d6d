namespace RptDailyHuddle
{
    /// <summary>The appointment list's sort (HuddleOptions.SortOptions, as AppointedPatListSetup saves it).</summary>
    public enum RptDailyHuddleSortOptions
    {
        Provider = 0,
        Time = 1,
        Patient = 2
    }

    /// <summary>The patient summary's sort, under the same codes (HuddleOptions.SortOptions).</summary>
    public enum EPatientAppointmentSort
    {
        ByTimeAndProv = 0,
        ByTimeAndAlpha = 1
    }

    /// <summary>How PatientData sorts (its m_sortOption): by earliest appointment then name, or then by provider.</summary>
    public enum EPatientSortArrangment
    {
        ByAppointmentTime = 2,
        ByApptTimeAndAlpha = ByAppointmentTime,
        ByApptTimeAndProvider = 3
    }

    /// <summary>The days whose appointments the patient lists use (HuddleOptions.UseAppointmentsFor, an int).</summary>
    public static class EUseAppointmentsFor
    {
        public const int OnlyToday = 0;
        public const int OnlyTomorrow = 1;
        public const int Today_and_Tomorrow = 2;
    }

    /// <summary>The days the route slips are for (HuddleOptions.TodaysAppointments: 1 today, 2 tomorrow, 3 both).</summary>
    public enum ETodaysAppointments
    {
        TaskList = 1,
        TomorrowsAppointments = 2
    }

    /// <summary>A report request's minimum past-due date (StandardReport_DODA.Min_Past_Due_Date): none.</summary>
    public enum EPastDueMinimumDate
    {
        _0Day = 0
    }

    /// <summary>A practice schedule exception's closed flag (PracticeScheduleException.Closed_flag).</summary>
    public enum EClosedFlag
    {
        Closed = 1
    }
}
