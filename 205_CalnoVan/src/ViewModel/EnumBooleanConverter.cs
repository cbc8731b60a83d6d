using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace CalnoVan.ViewModel
{
    /// <summary>
    /// Binds radio buttons to an enum: the converter parameter names the constant each button
    /// stands for.
    /// </summary>
    public class EnumBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // If not passed a string, returns "unset value", which tells 
            // the binding engine to use the fallback value if it exists, 
            // or default value for target dependency property otherwise.
            if (!(parameter is string enumString)) return DependencyProperty.UnsetValue;

            // Validate that the bound value is a defined constant of its enum.
            if (Enum.IsDefined(value.GetType(), value) == false)
            {
                return DependencyProperty.UnsetValue;
            }

            // Return true if the enum constant named by the parameter equals the value.
            return Enum.Parse(value.GetType(), enumString).Equals(value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // If not passed a string, returns "unset value", which tells the binding engine to 
            // use the fallback value if it exists, or 
            // default value for target dependency property otherwise.
            if (!(parameter is string enumString)) return DependencyProperty.UnsetValue;

            // A button being unchecked pushes false: it leaves the value to the button now checked.
            if (Equals(value, false)) return Binding.DoNothing;

            // Return the enum matching passed enum name ("Visible", "Collapsed" etc).
            return Enum.Parse(targetType, enumString);
        }
    }
}
