namespace Report.Common.Models
{
    /// <summary>
    /// A number of minutes shown as whole hours and the remaining minutes (90 gives 1 and 30), as the
    /// schedule reports (257, 261) print booked and open time. With units the texts read "1 hr" and
    /// "30 min", as 261's empty TimeData shows them.
    /// </summary>
    public class TimeSpanString
    {
        public TimeSpanString(int totalMinutes)
            : this(totalMinutes, false)
        {
        }

        public TimeSpanString(int totalMinutes, bool withUnits)
        {
            int hours = totalMinutes / 60;
            int minutes = totalMinutes % 60;
            Hours = withUnits ? $"{hours:N0} hr" : hours.ToString("N0");
            Minutes = withUnits ? $"{minutes:N0} min" : minutes.ToString("N0");
        }

        public string Hours { get; }

        public string Minutes { get; }
    }
}
