/*
 * Wraps a DateTime so lists sort by the full date and time while showing only the short date, or
 * an empty string for year-9999 values.
 */
using System;
namespace Rallato.PORep
{
    public class SortableDateString : IComparable
    {
        private readonly DateTime _dateTime;

        public SortableDateString(DateTime dt)
        {
            _dateTime = dt;
        }

        public int CompareTo(Object obj)
        {
            return _dateTime.CompareTo((obj as SortableDateString)._dateTime);
        }

        public override string ToString()
        {
            if (_dateTime.Year < 9999)
                return _dateTime.ToShortDateString();
            else
                return string.Empty;
        }
    }
}
