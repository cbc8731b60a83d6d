/*
 * Binding converter that wraps a Color in a SolidColorBrush. Any other value, including null,
 * yields null, and converting back throws NotSupportedException.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace UpdateManager.Core.Converters
{
	public class ColorConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var color = value as Color?;

			if (!color.HasValue)
				return null;

			return new SolidColorBrush(color.Value);
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
			=> throw new NotSupportedException();
	}
}
