/*
 * One-way converter that shows a boolean as "Staff" when true and "Provider" when false;
 * ConvertBack is not supported and throws.
 */
using System;
using System.Windows.Data;

namespace BRIVINO.ePrescribe.UI.Common {
	public class StaffConverter : IValueConverter {

		public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			if ((bool)value == false) {
				return "Provider";
			}
			else {
				return "Staff";
			}
		}

		public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			throw new NotImplementedException();
		}
	}
}
