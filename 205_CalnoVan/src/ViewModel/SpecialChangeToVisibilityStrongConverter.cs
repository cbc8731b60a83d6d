using System;
using System.Windows.Data;
using CalnoVan.Model.Enum;
using CalnoVan.Model;
using System.Windows;

namespace CalnoVan.ViewModel
{
    public class SpecialChangeToVisibilityStrongConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A value that is not a SpecialChangesEntity, including null, gives Collapsed instead
            // of an exception.
            var val = value as  SpecialChangesEntity;
            // The parameter must be a ChangesActionEnum, so XAML has to pass it as an x:Static
            // value, not a string.
            ChangesActionEnum param = (ChangesActionEnum)parameter;
            // Only an exact match on the entity's action gives Visible.
            if ( val != null && val.Action == param)
            {
                return Visibility.Visible;
            }
            else
            {
                return Visibility.Collapsed;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
