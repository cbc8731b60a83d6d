/*
 * Decides whether charts can be offered from two bound values, a flag and a count, and serves as
 * its own markup extension so XAML can use it inline. The result is true only when the flag
 * converts to true and the count converts to a number above one.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace Report.ContinuingCareStatistics.Converters
{
    public class CanSelectChartsFromCountConverter : MarkupExtension, IMultiValueConverter
    {
        private CanSelectChartsFromCountConverter _instance;

        /// <summary>
        /// Any failed input gives false. For example, (true, 2) gives true and (true, 1) gives
        /// false. If the flag converts but the count throws, the count stays 0, so the result is
        /// still false.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if((values == null || values.Length != 2) || values.Any(x => x == DependencyProperty.UnsetValue))
            {
                return false;
            }

            var isConvertSuccessful = false;
            var count = 0;

            try
            {
                isConvertSuccessful = System.Convert.ToBoolean(values[0]);
                count = System.Convert.ToInt32(values[1]);
            }
            catch(Exception ex)
            {
                // The conversion error is only logged to the console. Both locals keep whatever
                // they held at the moment of the exception.
                System.Console.WriteLine($"[E] Error converting input parameters: {ex.Message}");
            }

            return isConvertSuccessful && count > 1;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Creates the converter on the first call and hands back that same object on later calls
        /// to this extension instance.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return _instance ?? (_instance = new CanSelectChartsFromCountConverter());
        }
    }
}
