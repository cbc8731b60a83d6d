using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using Rallato.Common.Helpers;

namespace Rallato.Controls.WPF.Converters
{
    /// <summary>
    /// Shows an enum value by its description (the region's, or the alternative one when
    /// UseAltDescription is set, e.g. fiscal instead of calendar year names).
    /// </summary>
    public class ValueToDescriptionConverter : MarkupExtension, IValueConverter
    {
        public bool UseAltDescription { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return string.Empty;
            if (!(value is Enum))
                return value.ToString();
            var description = value.RegionSpecificStringValue(UseAltDescription);
            return string.IsNullOrEmpty(description) ? value.ToString() : description;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
