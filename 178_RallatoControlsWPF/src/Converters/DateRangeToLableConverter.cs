/*
 * Multi-binding converter that turns a from/to date pair into a label. A one-day range equal to
 * today, yesterday or tomorrow gets that word after the short date, and anything else prints as
 * "from - to". ConvertBack is unsupported, and ProvideValue returns a converter cached on the
 * extension object.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using Rallato.Common.Helpers;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media.TextFormatting;
using System.Globalization;

namespace Rallato.Controls.WPF.Converters
{
    public class DateRangeToLableConverter : MarkupExtension, IMultiValueConverter
    {
        /// <summary>
        /// Replaceable clock for the relative labels; the converter that ProvideValue creates keeps
        /// this default.
        /// </summary>
        public Func<DateTime> GetToday = () => DateTime.Today;
        
        private DateRangeToLableConverter _instance;

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var from = values.ElementAtOrDefault(0) as DateTime?;
            var to = values.ElementAtOrDefault(1) as DateTime?;

            if (from != null && to != null)
            {
                // Example: with today 10 May and both values 10 May, the result is the short date
                // plus " (today)". string.Format here uses the current thread culture rather than
                // the culture argument.
                if (from == to && from == GetToday())
                {
                    return string.Format("{0:d} (today)", from.Value);
                }
                if (from == to && from == GetToday().AddDays(-1))
                {
                    return string.Format("{0:d} (yesterday)", from.Value);
                }
                if (from == to && from == GetToday().AddDays(1))
                {
                    return string.Format("{0:d} (tomorrow)", from.Value);
                }
            }

            // Both values are passed as nullables here, so a missing end is shown blank.
            return string.Format("{0:d} - {1:d}", from, to);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return _instance ?? (_instance = new DateRangeToLableConverter());
        }
    }
}
