/*
 * Reduces a string to its first character, optionally upper-cased. Every markup use gets the one
 * shared static instance.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace Rallato.Controls.WPF.Converters
{
    public class StringToFirstCharConverter : MarkupExtension, IValueConverter
    {
        private static StringToFirstCharConverter _instance;

        private static StringToFirstCharConverter Instance => _instance ?? (_instance = new StringToFirstCharConverter());

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string text = value as string;
            // Null or empty input returns null; otherwise Substring takes the first UTF-16 code
            // unit.
            string firstChar = string.IsNullOrEmpty(text) ? null : text.Substring(0, 1);

            // Upper-casing, done with the current culture, needs a boxed bool true as the
            // parameter; a string parameter such as "True" leaves the case unchanged.
            if (firstChar != null && parameter is bool && (bool) parameter)
                firstChar = firstChar.ToUpper();

            return firstChar;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return Instance;
        }
    }
}
