/*
 * Converts a DateTime into its full month name with the "MMMM" format and returns null for
 * anything else. ConvertBack is unsupported, and ProvideValue returns a converter cached on the
 * extension object.
 */
using System;
using System.Windows.Controls;
using Rallato.Common.Helpers;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media.TextFormatting;
using System.Globalization;

namespace Rallato.Controls.WPF.Converters
{
	[ValueConversion(typeof(decimal), typeof(decimal))]
	public class DateToMonthConverter : MarkupExtension, IValueConverter
	{
		private DateToMonthConverter _instance;

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value is DateTime)
			{
				var date = (DateTime)value;
				// The month name follows the current thread culture, not the culture argument.
				return date.ToString("MMMM");
			}
			return null;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}

		public override object ProvideValue(IServiceProvider serviceProvider)
		{
			return _instance ?? (_instance = new DateToMonthConverter());
		}
	}
}
