/*
 * One-way converter that shows an EProviderType value as the text returned by
 * ProviderExtensionHelper.StringValue.
 */
using System;
using System.Windows.Data;
using Rallato.Common.Progress;

namespace CalnoVan.ViewModel
{
    public class ProviderTypeToStatusConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The bound value must be an EProviderType; any other type fails the unboxing cast.
            return ProviderExtensionHelper.StringValue((EProviderType)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
