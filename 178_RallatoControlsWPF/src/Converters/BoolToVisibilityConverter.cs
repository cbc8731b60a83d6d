/*
 * Maps a bool to Visibility and back. IsInverted flips the mapping, and HideInsteadOfCollapse
 * picks Hidden over Collapsed for the non-visible case; as a markup extension it supplies itself.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace Rallato.Controls.WPF.Converters
{
    public class BoolToVisibilityConverter : MarkupExtension, IValueConverter
    {
        public bool IsInverted { get; set; }
        public bool HideInsteadOfCollapse { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool? flag = value as bool?;

            if (IsInverted)
                flag = !flag;

            return flag == true ? Visibility.Visible : HideInsteadOfCollapse ? Visibility.Hidden : Visibility.Collapsed;
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
        
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is Visibility visibility)
            {
                // Hidden and Collapsed both read back as not visible; for example, Collapsed with
                // IsInverted set gives true.
                return IsInverted ? visibility != Visibility.Visible : visibility == Visibility.Visible;
            }

            return false;
        }
    }
}
