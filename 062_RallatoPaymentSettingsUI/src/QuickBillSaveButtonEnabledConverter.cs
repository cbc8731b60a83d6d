using System;
using System.Globalization;
using System.Windows.Data;

namespace Rallato.PaymentSettings.UI
{
    /// <summary>
    /// The <see cref="QuickBillSaveButtonEnabledConverter"/> is for the QuickBill user control.
    /// It determines if the Save Button is enabled or not based on the selected QuickBill settings.
    /// </summary>
    public class QuickBillSaveButtonEnabledConverter : IMultiValueConverter
    {
        /// <summary>
        /// This converter enables the save button if 0 and 1 are true, 2 or 3 is true, and 4 is true or 5 is false:
        /// 0. The Worldpay settings are valid: <see cref="WorldpaySettingsViewModel.AreWorldpaySettingsValid"/>.
        /// 1. The QucikBill data is valid: <see cref="WorldpaySettingsViewModel.IsQuickBillInformationValid"/>.
        /// 2. The QuickBill panel is valid: <see cref="WorldpaySettingsViewModel.IsValidQuickBillSettings"/>.
        /// 3. The QuickBill panel had been changed to invalid: <see cref="WorldpaySettingsViewModel.QuickBillSettingsChangedToInvalid"/>.
        /// 4. The save button is enabled: <see cref="WorldpaySettingsViewModel.IsSaveButtonAllowedtoBeEnabled"/>.
        /// 5. The 'Show this confirmation dialog before charging card on file' checkbox is checked: <see cref="WorldpaySettingsViewModel.RequireConfirmationBeforeChargingCardOnFile"/>.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                var areWorldpaySettingsValid = (bool)values[0];   

                var isQuickBillInputValid = (bool)values[1];

                var isValidQuickBillSettings = (bool)values[2];

                var quickBillSettingsChangedToInvalid = (bool)values[3];

                var isSaveButtonAllowedtoBeEnabled = (bool)values[4];

                var requireConfirmationBeforeChargingCardOnFile = (bool)values[5];

                // Output is the culmination of all 6 variables.
                return areWorldpaySettingsValid &&
                       isQuickBillInputValid &&
                       (isValidQuickBillSettings || quickBillSettingsChangedToInvalid) &&
                       (isSaveButtonAllowedtoBeEnabled || !requireConfirmationBeforeChargingCardOnFile);
            }
            catch
            {
                // ignored
            }

            // Reached only when a cast or index fails, so Save stays disabled until every binding
            // supplies a bool.
            return false;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
