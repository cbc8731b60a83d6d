/*
 * Wraps a single value in a DependencyObject so a rule parameter such as IsActive can be set or
 * bound in XAML; ContentProperty lets the value be written as element content.
 */
using System.Windows;
using System.Windows.Markup;

namespace Rallato.Controls.WPF.ValidationRules
{
    [ContentProperty("Value")]
    public class ValidationParameter : DependencyObject
    {
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(object), typeof(ValidationParameter), new PropertyMetadata(null));

        public object Value
        {
            get { return GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }
    }
}
