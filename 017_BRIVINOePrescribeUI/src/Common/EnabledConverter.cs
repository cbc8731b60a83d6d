/*
 * WPF binding converter between a nullable bool and the words "Enabled" or "Disabled". A null
 * value converts to an empty string, and converting back yields true only for the exact text
 * "Enabled".
 */
using System;
using System.Windows.Data;

namespace BRIVINO.ePrescribe.UI.Common {
	public class EnabledConverter : IValueConverter {
		
		public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			string returnValue = "";
			if (value != null) {
				bool? enabled = (bool?)value;
				if (enabled == true) {
					returnValue = "Enabled";
				}
				else {
					returnValue = "Disabled";
				}
			}
			return (returnValue);
		}

		public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture) {

			bool? returnValue = null;
			// Any other string, null included, gives false, so ConvertBack never returns null.
			if ((string)value == "Enabled") {
				returnValue = true;
			}
			else {
				returnValue = false;
			}
			return (returnValue);
		}
	}
}
