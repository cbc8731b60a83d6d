/*
 * Turns a boolean into a bold TextBlock, for one-way bindings: dark green 'Enabled' for true, dark
 * red 'Disabled' for false. ConvertBack throws. It is also a markup extension that returns itself,
 * so XAML can use it inline without a resource entry.
 */
using System;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace FeatureFlipperOverride
{
    // Override the enabled value with word and adjust color
    public class OverrideEnabledContentConverter : System.Windows.Markup.MarkupExtension, IValueConverter
    {
        public object Convert(object value, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            // create text block
            var stackPanel = new StackPanel();
            stackPanel.Orientation = Orientation.Horizontal;
            var textBlock = new TextBlock();
            textBlock.FontWeight = System.Windows.FontWeights.Bold;
            textBlock.Padding = new System.Windows.Thickness(0);
            textBlock.Margin = new System.Windows.Thickness(0);

            // The value is cast directly, so a non-boolean or null value throws rather than
            // falling back.
            if ((bool)value)
            {
                textBlock.Foreground = Brushes.DarkGreen;
                textBlock.Text = "Enabled";
            }
            else
            {
                textBlock.Foreground = Brushes.DarkRed;
                textBlock.Text = "Disabled";
            }

            // The result is a UI element, not a string, so the binding target must accept content.
            return textBlock;
        }

        public object ConvertBack(object value, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
