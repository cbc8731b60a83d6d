/*
 * One-way converter that reads the Enabled flag of a bound UserListItem and shows "Enabled" or
 * "Disabled"; ConvertBack throws.
 */
using System;
using System.Windows.Data;
using BRIVINO.ePrescribe.Data.Common;

namespace BRIVINO.ePrescribe.UI.Common {
	public class UserStatusConverter : IValueConverter {

		public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			string returnValue = "";
			UserListItem user = (UserListItem)value;
			// A null binding value gives an empty string.
			if (value != null) {
				if (user.Enabled == false) {
					returnValue = "Disabled";
				}
				else if (user.Enabled == true) {
					returnValue = "Enabled";
				}
			}
			return (returnValue);
		}
		
		public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			throw new NotImplementedException();
		}
	}
}
