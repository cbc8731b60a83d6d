/*
 * Binding converter that shows an element only when the bound ConnectionStatus equals the member
 * named by the string parameter. A missing value or parameter shows the element, an unknown name
 * makes Enum.Parse throw, and ConvertBack returns null.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using UpdateManager.Core.Utils;

namespace UpdateManager.Core.Converters
{
	public class ConnectionStatusToVisibilityConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value == null)
				return Visibility.Visible;

			if (parameter == null)
				return Visibility.Visible;

			var statusValue = (ConnectionStatus)value;
			var statusParameter = (ConnectionStatus)Enum.Parse(typeof(ConnectionStatus), (string)parameter);

			return statusValue == statusParameter ? Visibility.Visible : Visibility.Collapsed;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return null;
		}
	}
}
