/*
 * Decides whether a year-to-date option can be selected from two bound values. Convert yields true
 * only for exactly two DateTime values, and ProvideValue lets XAML use the class inline, handing
 * out one converter cached per extension object.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Windows.Markup;

namespace Report.ProcedureSummary.Converters
{
    public class CanSelectYTDConverter : MarkupExtension, IMultiValueConverter
    {
        private CanSelectYTDConverter _instance;

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Null or non-DateTime entries, such as an unset binding, give false.
            var result = values != null
                && values.Length == 2
                && !values.Any(x => x == null)
                && values.All(x => x is DateTime);

            return result;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return _instance ?? (_instance = new CanSelectYTDConverter());
        }
    }
}
