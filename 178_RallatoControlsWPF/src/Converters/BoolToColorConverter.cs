/*
 * Maps a bool to one of two configurable color strings, which are returned as strings rather than
 * brushes; converting back is not supported.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Rallato.Controls.WPF.Converters
{
    public class BoolToColorConverter : IValueConverter
    {
        private const string Blue = "#4780c1";
        private const string Red = "#f05252";

        public string TrueColor { get; set; } = Blue;
        public string FalseColor { get; set; } = Red;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is bool b)
            {
                return b == true ? TrueColor : FalseColor;
            }

            // Null and any non-bool value take FalseColor, so only a real true gives TrueColor.
            return FalseColor;
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
