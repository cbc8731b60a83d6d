/*
 * Binding converter from a bool to Visibility, in which null counts as false. With no parameter,
 * or with "Normal", true gives Visible and false gives Collapsed; the parameter "Inverted" swaps
 * the two. Any other parameter text makes Enum.Parse throw, and ConvertBack returns null.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace UpdateManager.Core.Converters
{
	public class InvertibleBooleanToVisibilityConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var booleanValue = value != null && (bool)value;

			if (parameter == null)
				return booleanValue ? Visibility.Visible : Visibility.Collapsed;

			// Parsing is case-sensitive, so "inverted" throws rather than inverting.
			var param = (Parameters)Enum.Parse(typeof(Parameters), (string)parameter);

			switch (param)
			{
				case Parameters.Normal:
					return booleanValue ? Visibility.Visible : Visibility.Collapsed;

				case Parameters.Inverted:
					return booleanValue ? Visibility.Collapsed : Visibility.Visible;

				default:
					return booleanValue ? Visibility.Visible : Visibility.Collapsed;
			}
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return null;
		}

		#region Nested type: Parameters

		private enum Parameters
		{
			Normal,
			Inverted
		}

		#endregion
	}
}
