/*
 * Supplies the local current date and time, and the same moment as a six-digit string of two-digit
 * month, day and year.
 */
using System ;

namespace Brivino.Pos.Core.Date
{
    public class DateProviderService : IDateProviderService
    {
        public DateTime GetCurrentDateTime()
        {
            return DateTime.Now;
        }

        public string GetCurrentDateTimeMMDDYY()
        {
            return GetCurrentDateTime().ToString("MMddyy");
        }
    }
}
