/*
 * Binding converter that shows an element when a bool value equals the bool converter parameter
 * and collapses it otherwise; converting back is not supported.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using System.Windows;

namespace CalnoVan.ViewModel
{
    public class BoolToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool isValueCollapsed = (bool)value;
            bool whatCheck = (bool)parameter;
            // For example, value true with parameter false gives Collapsed; both must be boxed
            // bools or the casts throw.
            return !(isValueCollapsed ^ whatCheck) ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
