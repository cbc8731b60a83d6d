using System;
using System.Globalization;
using System.Windows.Data;

namespace Rallato.PaymentSettings.UI
{
    /// <summary>
    /// The <see cref="SaveButtonEnabledIfWorldpaySettingsAreValidConverter"/> determines if the Save Button is enabled or not
    /// based on if the Worldpay settings are valid.
    /// </summary>
    public class SaveButtonEnabledIfWorldpaySettingsAreValidConverter : IMultiValueConverter
    {
        /// <summary>
        /// This converter enables the save button if the values passed to it are true:
        /// 0. The Worldpay settings are valid: <see cref="WorldpaySettingsViewModel.AreWorldpaySettingsValid"/>
        /// 1. The save button is enabled: <see cref="WorldpaySettingsViewModel.IsSaveButtonAllowedtoBeEnabled"/>.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                var areWorldpaySettingsValid = (bool)values[0];
                var isSaveButtonAllowedtoBeEnabled = (bool)values[1];
                // Save is enabled only when both inputs are true, for example true and false gives
                // false.
                return areWorldpaySettingsValid && isSaveButtonAllowedtoBeEnabled;
            }
            catch
            {
                // ignored
            }

            return false;
        }

        /// <summary>
        /// One-way only; binding this converter two-way throws.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
