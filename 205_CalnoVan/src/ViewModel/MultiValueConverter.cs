/*
 * Multi-binding converter that turns two bools into a Visibility; converting back is not
 * supported.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace CalnoVan.ViewModel
{
    public class MultiValueConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            bool val1 = (bool)values[0];
            bool val2 = (bool)values[1];

            // Collapsed only when the first value is false and the second true; for example
            // (false, false) still gives Visible. At least two boxed bools are required.
            if (val1 || !val2)
            {
                return Visibility.Visible;
            }
            return Visibility.Collapsed;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
