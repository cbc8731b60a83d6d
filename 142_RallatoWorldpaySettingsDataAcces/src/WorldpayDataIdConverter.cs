using Pelnero.BillingStatements.Entities;
using Pelnero.Common.Entities;
using Brivino.Core.Entities;
using Rallato.Common;
using Rallato.PaymentImport.Entities;

namespace Rallato.WorldpaySettings.DataAccess
{
    /// <summary>
    /// Centralize this into one class so it's easier to modify when more DataIds are added in the future.
    /// </summary>
    public static class WorldpayDataIdConverter
    {
        public static string GetName(IDataId dataId)
        {
            // InsurancePayDataId shares the DorroRix display name, but GetTerminalId gives it
            // its own terminal identifier. Any type not listed here yields an empty string.
            if (dataId is InsurancePayDataId || dataId is DorroRixDataId) return "DorroRix";
            else if (dataId is QuickBillDataId) return "QuickBill";
            else if (dataId is DataServicesSettings) return "PracticePay";
            else if (dataId is RequestToPayDataId) return "RequestToPay";
            else return string.Empty;
        }

        /// <summary>
        /// Unlike GetName, each listed type gets a distinct terminal identifier. Unknown types
        /// yield an empty string.
        /// </summary>
        public static string GetTerminalId(IDataId dataId)
        {
            if (dataId is DorroRixDataId) return "DorroRixTerminal";
            else if (dataId is QuickBillDataId) return "QuickBillTerminal";
            else if (dataId is DataServicesSettings) return "OnlinePaymentTerminal";
            else if (dataId is RequestToPayDataId) return "RequestToPayTerminal";
            else if (dataId is InsurancePayDataId) return "InsurancePayTerminal";
            else return string.Empty;
        }

        /// <summary>
        /// The settings key comes from a different property per type: AccountId for QuickBill and
        /// UserName for DataServicesSettings. Unknown types yield an empty string, which then
        /// becomes the key used for lookups.
        /// </summary>
        public static string GetSettingsId(IDataId dataId)
        {
            if (dataId is DorroRixDataId) return (dataId as DorroRixDataId).SettingsId;
            else if (dataId is QuickBillDataId) return (dataId as QuickBillDataId).AccountId;
            else if (dataId is DataServicesSettings) return (dataId as DataServicesSettings).UserName;
            else if (dataId is RequestToPayDataId) return (dataId as RequestToPayDataId).SettingsId;
            else if (dataId is InsurancePayDataId) return (dataId as InsurancePayDataId).SettingsId;
            else return string.Empty;
        }
    }
}
