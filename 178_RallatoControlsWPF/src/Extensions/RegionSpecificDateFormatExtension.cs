/*
 * Supplies XAML with the short date format string from
 * RegionSpecificStringGetter.GetSmallDateFormat and does not use the service provider.
 */
using System;
using Rallato.Common;

using System.Windows.Markup;

namespace Rallato.Controls.WPF.Extensions
{
    public class RegionSpecificDateFormatExtension : MarkupExtension
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return RegionSpecificStringGetter.GetSmallDateFormat();
        }
    }
}
