/*
 * Decides whether the wizard's Next button is enabled from two bound lists: values[0] must be the
 * providers list and values[1] the operatories list, and a null list is skipped. It returns false
 * as soon as any provider is inactive in its new state, or any provider or operatory returns a
 * validation message. Otherwise it returns true. Only one-way binding works, since ConvertBack
 * throws.
 */
using CalnoVan.Model;
using System;
using System.Windows.Data;

namespace CalnoVan.ViewModel
{
    /// <summary>
    /// Used to determine if "Next" button on the bottom should be enabled or not
    /// </summary>
    public class ErrorsToEnabledConverter : IMultiValueConverter
    {
        /// <summary>
        /// Validation method called to determine state of "Next" button
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var providersList = (ProvidersList<ProviderRecordDecorator>)values[0];
            var operatoriesList = (ProvidersList<RscOpRecordDecorator>)values[1];

            if (providersList != null)
            {
                for (int i = 0; i < providersList.Count; i++)
                {
                    var provider = (SpecialChangesEntity)providersList[i].Extension;
                    // An inactive provider blocks Next even when its validation text is empty.
                    if (provider.NewEntity != null && provider.NewEntity.Inactive)
                    {
                        return false;
                    }
                    // Any non-empty text from Validate is treated as an error; a null or empty
                    // string passes.
                    if (!string.IsNullOrEmpty(provider.Validate()))
                    {
                        return false;
                    }
                }
            }

            if (operatoriesList != null)
            {
                for (int i = 0; i < operatoriesList.Count; i++)
                {
                    var provider = (SpecialChangesEntity)operatoriesList[i].Extension;
                    if (!string.IsNullOrEmpty(provider.Validate()))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
