/*
 * Turns a month number into its full name and back. It formats a date in year 1 with the "MMMM"
 * pattern, and for the reverse it matches the string against the names of months 1 to 12.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Rallato.Common.Converters
{
    [ValueConversion(typeof(int), typeof(string))]
    public class IntToMonthStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is int)
            {
                var month = (int)value;
                if (targetType == typeof(string))
                {
                    // The name follows the current culture, so 12 gives "December" in English. A
                    // value of 0 or 13 makes the DateTime constructor throw
                    // ArgumentOutOfRangeException.
                    return new DateTime(1, month, 1).ToString("MMMM");
                }
            }
            throw new ArgumentException(
                    "Cannot convert from " + value.GetType() + " to " + targetType + ".\r\n" +
                    "This converter is for converting integers to a month equivalent of type string.");                                
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var month = value as string;
            if (month != null && targetType == typeof(int))
            {
                // Only an exact, case-sensitive full name matches, so an abbreviation such as
                // "Dec" or any other string yields 0.
                return Enumerable.Range(1, 12).FirstOrDefault(x => month == new DateTime(1, x, 1).ToString("MMMM"));                                
            }            
            throw new ArgumentException(
                    "Cannot convert from " + value.GetType() + " to " + targetType + ".\r\n" +
                    "This converter is for converting string versions of months into integer equivalents.");
        }
    }
}
