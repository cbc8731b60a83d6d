/*
 * Combines a multi-binding's values into a SelectGuarantorParam: the first value must be a
 * SelectGuarantorRangeOption and the second a string, in that order. A missing, null or mistyped
 * first value makes the cast throw, while a null second value simply gives a null name. Converting
 * back is not supported.
 */
using ProviderCreditBalancesManager.ViewModels;
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using static ProviderCreditBalancesManager.ViewModels.ProviderCreditBalancesSettingsViewModel;

namespace ProviderCreditBalancesManager.Converters
{
    public class SelectGuarantorParamConverter : MarkupExtension, IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            return new SelectGuarantorParam
            {
                RangeOption = (SelectGuarantorRangeOption)values[0],
                NameToSerach = (string)values[1]
            };
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
