/*
 * Joins a sequence of strings into one comma-separated label for WPF bindings, showing each
 * distinct value once, with a count when it repeats; as a markup extension it can be placed in
 * XAML directly, and it converts in one direction only.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using System.Windows.Markup;

namespace ClaimsManager.UI.Converters
{
    public class AttachmentTypesToStringConverter : MarkupExtension, IValueConverter
    {
        private AttachmentTypesToStringConverter _instance;

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var list = value as IEnumerable<string>;

            if (list != null)
            {
                // GroupBy keeps the order in which each value first appears, so
                // ["PDF","Image","PDF"] gives "PDF (2), Image".
                return string.Join(", ", list
                    .GroupBy(t => t)
                    .Select(g => g.Key + GetTypeCountSufix(g.Count())));
            }

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return _instance ?? (_instance = new AttachmentTypesToStringConverter());
        }

        private string GetTypeCountSufix(int count)
        {
            if (count <= 1)
                return string.Empty;

            return string.Format(" ({0})", count);
        }

    }
}
