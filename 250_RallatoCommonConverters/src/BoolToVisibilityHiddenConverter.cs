/*
 * Maps a bool to Visibility for WPF bindings and Visibility back to bool for two-way bindings.
 * True shows the element, and false hides it while it still keeps its layout space. Both
 * directions accept only the exact source and target types and throw ArgumentException otherwise.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Rallato.Common.Converters
{
    [ValueConversion(typeof(bool), typeof(Visibility))]
    public class BoolToVisibilityHiddenConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is bool)
            {
                var b = (bool)value;
                if (targetType == typeof(Visibility))
                {
                    // Hidden is used rather than Collapsed, so surrounding elements do not shift
                    // position when the value turns false.
                    return b ? Visibility.Visible : Visibility.Hidden;
                }
            }
            throw new ArgumentException(
                    "Cannot convert from " + value.GetType() + " to " + targetType + ".\r\n" +
                    "This converter is for converting a Boolean value to a Visibility value.");        
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is Visibility)
            {
                var b = (Visibility)value;
                if (targetType == typeof(bool))
                {
                    // Any state other than Visible reads back as false, including Collapsed, which
                    // this converter never produces itself.
                    switch (b)
                    {
                        case Visibility.Visible:
                            return true;
                        case Visibility.Collapsed:
                        case Visibility.Hidden:
                        default:
                            return false;
                    }
                }
            }
            throw new ArgumentException(
                    "Cannot convert from " + value.GetType() + " to " + targetType + ".\r\n" +
                    "This converter is for converting a Visibility value to a Boolean value.");                    
        }
    }
}
