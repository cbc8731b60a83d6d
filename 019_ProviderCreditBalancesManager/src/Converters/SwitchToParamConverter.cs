/*
 * Packs three or four multi-binding values into a SwitchToParam: module, extension, a balance
 * record for the guarantor ID, and an optional window handle. Any exception, such as too few
 * values or a mistyped module, is caught, and the default of SwitchToParam is returned.
 */
using Rallato.Common;
using ProviderCreditBalancesManager.Business;
using ProviderCreditBalancesManager.Commands;
using System;
using System.Globalization;
using System.Windows.Data;
using static ProviderCreditBalancesManager.Commands.SwitchToMenuCommand;

namespace ProviderCreditBalancesManager.Converters
{
    public class SwitchToParamConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // A third value that is not an IProviderBalanceInfo, including null, gives
                // GuarantorID 0 without failing.
                var guarantorBalanceInfo = values[2] as IProviderBalanceInfo;
                // The handle is read only when exactly four values arrive and the fourth is an
                // IntPtr; otherwise IntPtr.Zero is used.
                return new SwitchToParam
                {
                    PelneroModule = (EPelneroModule)values[0],
                    PelneroExtension = (EPelneroExtension)values[1],
                    GuarantorID = guarantorBalanceInfo?.GuarantorId ?? 0,
                    ParentWindowHandle = (values.Length == 4 && values[3] is IntPtr) ? (IntPtr)values[3] : IntPtr.Zero
                };
            }
            catch
            {
                return default(SwitchToParam);
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
