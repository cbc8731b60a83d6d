/*
 * Wraps a DateTime for sorting and display by weekday and time of day alone, with year-9999 values
 * treated as unscheduled and shown as a fixed label after all others.
 */
using System;
namespace Rallato.PORep
{
    public class SortableTimeString : IComparable
    {
        private readonly DateTime _dateTime;

        public SortableTimeString(DateTime dt)
        {
            _dateTime = dt;
        }

        public int CompareTo(Object obj)
        {
            // Dates in year 9999 are unscheduled. Returning a positive value puts this entry after
            // any scheduled one; two unscheduled entries tie.
            if (_dateTime.Year >= 9999)
                return (obj as SortableTimeString)._dateTime.Year >= 9999 ? 0 : DayOfWeek.Tuesday.CompareTo(DayOfWeek.Monday);
            else
            {
                if ((obj as SortableTimeString)._dateTime.Year >= 9999)
                    return DayOfWeek.Monday.CompareTo(DayOfWeek.Tuesday);
                else
                {
                    // The calendar date is ignored: a Monday 9:00 from a later week still sorts
                    // before a Tuesday 8:00, and since DayOfWeek starts at Sunday, Sunday entries
                    // sort first.
                    if (_dateTime.DayOfWeek == (obj as SortableTimeString)._dateTime.DayOfWeek)
                        return _dateTime.TimeOfDay.CompareTo((obj as SortableTimeString)._dateTime.TimeOfDay);
                    else
                        return _dateTime.DayOfWeek.CompareTo((obj as SortableTimeString)._dateTime.DayOfWeek);
                }
            }
        }

        public override string ToString()
        {
            if (_dateTime.Year < 9999)
                return _dateTime.DayOfWeek.ToString() + ", " + _dateTime.ToShortTimeString();
            else
                return "<Unscheduled Appt>";
        }
    }
}
