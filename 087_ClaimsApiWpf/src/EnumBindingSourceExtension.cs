/*
 * Markup extension that gives XAML every value of an enum type, for example as an ItemsSource.
 */
using System;
using System.Windows.Markup;

namespace ClaimsApi.Wpf
{
    public class EnumBindingSourceExtension : MarkupExtension
    {
        public Type EnumType { get; private set; }

        public EnumBindingSourceExtension(Type enumType)
        {
            // Checked at construction, so a null or non-enum type fails as soon as the extension
            // is created.
            if (enumType == null || !enumType.IsEnum)
                throw new Exception("EnumType must not be null and of type Enum");

            this.EnumType = enumType;
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return Enum.GetValues(this.EnumType);
        }
    }
}
