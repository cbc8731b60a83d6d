/*
 * Shows an element only while neither bound list has pending changes; values[0] is the providers
 * list and values[1] the operatories list, and a null list is skipped. Any provider or operatory
 * whose change action is not None collapses the element. If every entry is None, or both lists are
 * null or empty, the result is Visible.
 */
using CalnoVan.Model;
using CalnoVan.Model.Enum;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace CalnoVan.ViewModel
{
    public class ListsToVisibilityConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var providersList = (ProvidersList<ProviderRecordDecorator>)values[0];
            var operatoriesList = (ProvidersList<RscOpRecordDecorator>)values[1];

            if (providersList != null)
            {
                foreach (var provider in providersList)
                {
                    // Inactive providers count too: inactivating one is itself a pending change.
                    bool haveProvidersBeenAddedRenamedOrInactive = SpecialChangesEntity.GetExtention(provider).Action != ChangesActionEnum.None;

                    if (haveProvidersBeenAddedRenamedOrInactive)
                    {
                        return Visibility.Collapsed;
                    }
                }
            }

            if (operatoriesList != null)
            {
                for (int i = 0; i < operatoriesList.Count; i++)
                {
                    // Operatories read the Extension property directly, while providers go through
                    // SpecialChangesEntity.GetExtention. Both paths reach the change entity whose
                    // Action is tested.
                    var operatory = (SpecialChangesEntity)operatoriesList[i].Extension;

                    if (operatory.Action != ChangesActionEnum.None)
                    {
                        return Visibility.Collapsed;
                    }
                }
            }

            return Visibility.Visible;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
