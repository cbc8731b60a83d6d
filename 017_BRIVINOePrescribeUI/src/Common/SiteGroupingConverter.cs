/*
 * One-way converter that turns a site grouping number into its label from a fixed table; 0 gives
 * an empty string rather than "Unknown".
 */
using System.Windows.Data;

namespace BRIVINO.ePrescribe.UI.Common {
	public class SiteGroupingConverter : IValueConverter {

		private string[] locationGroupingDescription = new string[] { "Unknown", "Stand-Alone", "Group", "Member" };

		public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			string returnValue = "";
			
			if ((int)value != 0) {
				// The value indexes the table directly, so 1 gives "Stand-Alone", 2 "Group" and 3
				// "Member".
				returnValue = locationGroupingDescription[((int)value)];
			}
			return (returnValue);
		}

		public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			throw new System.NotImplementedException();
		}
	}
}
