using System;
using System.Globalization;
using System.Windows.Data;

namespace BRIVINO.ePrescribe.UI.Default
{
	internal class PhoneNumberConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Null becomes an empty string; only exactly ten characters are formatted, e.g.
			// "5551234567" gives "(555) 123-4567", other lengths pass through.
			string text = "";
			if (value != null)
			{
				string text2 = (string)value;
				text = ((text2.Length != 10) ? text2 : ("(" + text2.Substring(0, 3) + ") " + text2.Substring(3, 3) + "-" + text2.Substring(6, 4)));
			}
			return text;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// One-way only; binding this in two-way mode throws.
			throw new NotSupportedException();
		}
	}
}
