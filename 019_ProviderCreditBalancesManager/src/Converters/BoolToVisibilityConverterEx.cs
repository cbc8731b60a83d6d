/*
 * Maps a bool to Visibility like BoolToVisibilityConverter but can invert the value first. As a
 * MarkupExtension that returns itself, it can be written inline in XAML with IsInverted set there.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace ProviderCreditBalancesManager.Converters
{
    public class BoolToVisibilityConverterEx : MarkupExtension, IValueConverter
    {
        public bool IsInverted { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool? boolValue = value as bool?;
            // The lifted ! keeps null as null, so a null or non-bool value gives Collapsed even
            // when inverted; an inverted false becomes true and gives Visible.
            boolValue = IsInverted ? !boolValue : boolValue;
            return boolValue == true ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
