/*
 * Adds a numeric offset, taken from the converter parameter, to a bound double value; other values
 * pass through unchanged.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

namespace Rallato.Controls.WPF.Converters
{
    [ValueConversion(typeof(decimal), typeof(decimal))]
    public class AdjustDoubleConverter : MarkupExtension, IValueConverter
    {
        private AdjustDoubleConverter _instance;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double fltValue;

            double? flValue = value as double?;

            // A string parameter is parsed with the current culture, not the culture argument. If
            // parsing fails and the parameter is a boxed double, that double is used. Otherwise
            // the offset stays 0, because a failed TryParse sets it to 0.
            if (!double.TryParse(parameter as string, out fltValue) && parameter is double)
            {
                double dbl = (double) parameter;
                fltValue = dbl;
            }

            // Example: value 10.0 with parameter "2.5" gives 12.5, while a non-double value such
            // as a boxed int is returned as is.
            if (flValue != null)
                return flValue + fltValue;

            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return _instance ?? (_instance = new AdjustDoubleConverter());
        }
    }
}
