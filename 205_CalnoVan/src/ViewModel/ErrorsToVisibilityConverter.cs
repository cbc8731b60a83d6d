/*
 * Chooses whether error markup is visible, using the same provider and operatory checks as the
 * enabled converter, plus a third bound flag and a boolean parameter. values[0] and values[1] are
 * the providers and operatories lists, and a null list is skipped. values[2] must be a bool, and
 * the converter parameter must be a boxed bool. The first inactive provider or failed validation
 * counts as an error, and the parameter then decides which visibility that maps to.
 */
using CalnoVan.Model;
using System;
using System.Windows.Data;

namespace CalnoVan.ViewModel
{
    /// <summary>
    /// Used to determine if error markup should be shown next to Validation string box or not
    /// </summary>
    public class ErrorsToVisibilityConverter : IMultiValueConverter
    {
        /// <summary>
        /// Validation method called to determine visibility of error markup
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A true third value hides the markup before any list is inspected.
            if ((bool)values[2]) return System.Windows.Visibility.Collapsed;

            var providersList = (ProvidersList<ProviderRecordDecorator>) values[0];
            var operatoriesList = (ProvidersList<RscOpRecordDecorator>) values[1];

            // With flipFlop true, the element is Visible when an error exists and Collapsed when
            // none does. With false the mapping is reversed, so two elements can show the error
            // and no-error states in turn.
            var flipFlop = (bool)parameter;

            if (providersList != null)
            {
                for (int i = 0; i < providersList.Count; i++)
                {
                    var provider = (SpecialChangesEntity)providersList[i].Extension;
                    if (provider.NewEntity != null && provider.NewEntity.Inactive)
                    {
                        return flipFlop ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                    }
                    if (!string.IsNullOrEmpty(provider.Validate()))
                    {
                        return flipFlop ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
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
                        return flipFlop ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                    }
                }
            }

            // No list produced an error, so the no-error mapping applies: Collapsed for a true
            // parameter, Visible for false.
            return flipFlop ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
