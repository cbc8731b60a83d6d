using System;
using System.Globalization;
using System.Text;
using System.Windows.Data;
using Rallato.PaymentImport.Entities;

namespace Rallato.PaymentImport.UI
{
	/// <summary>
	/// Shows selected payment address of transaction
	/// </summary>
	[ValueConversion (typeof (OnlinePaymentWithPatientData), typeof (string))]
	public class SelectedPaymentToAddressConverter : IValueConverter
	{
		/// <summary>
		/// Converts a payment to its address text
		/// </summary>
		/// <param name="value">The source</param>
		/// <param name="targetType">Target type of the value</param>
		/// <param name="parameter">An optional parameter</param>
		/// <param name="culture">Info about conversion culture</param>
		/// <returns></returns>
		public object Convert(object value, Type targetType,object parameter, CultureInfo culture)
		{
			// A null value or any other type gives an empty string, so the panel stays blank when
			// nothing is selected.
			if (!(value is OnlinePaymentWithPatientData onlinePaymentWithPatientData))
				return string.Empty;
			var addressBuilder = new StringBuilder();
			// Each part carries its own trailing separator, so a missing part also drops its
			// separator. For example, street "1 Main", city "Troy", zip "12180" gives "1
			// Main\r\nTroy, 12180".
			addressBuilder.Append(AddressAppender(onlinePaymentWithPatientData.AddressStreet1, "\r\n"));
			addressBuilder.Append(AddressAppender(onlinePaymentWithPatientData.AddressStreet2, "\r\n"));
			addressBuilder.Append(AddressAppender(onlinePaymentWithPatientData.AddressCity, ", "));
			addressBuilder.Append(AddressAppender(onlinePaymentWithPatientData.AddressState, " "));
			addressBuilder.Append(AddressAppender(onlinePaymentWithPatientData.AddressZip, string.Empty));
			return addressBuilder.ToString();
		}

		private string AddressAppender(string source, string postfix)
		{
			// Null and empty parts both produce nothing.
			if(string.IsNullOrEmpty(source))
				return string.Empty;
			return source + postfix;
		}

		/// <summary>
		/// Converting back is not supported
		/// </summary>
		/// <param name="value">The source</param>
		/// <param name="targetType">Target type of the value</param>
		/// <param name="parameter">An optional parameter</param>
		/// <param name="culture">Info about conversion culture</param>
		/// <returns></returns>
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
