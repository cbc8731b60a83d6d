/*
 * Formats a stored phone number for display in a one-way binding.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace BRIVINO.ePrescribe.UI.Default
{
	internal class PhoneNumberConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			string displayText = "";
			if (value != null)
			{
				string phoneNumber = (string)value;
				// Only 10-character values are reformatted: "1234567890" becomes "(123) 456-7890".
				// Any other length is shown as is, and null becomes an empty string.
				displayText = ((phoneNumber.Length != 10) ? phoneNumber : ("(" + phoneNumber.Substring(0, 3) + ") " + phoneNumber.Substring(3, 3) + "-" + phoneNumber.Substring(6, 4)));
			}
			return displayText;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
