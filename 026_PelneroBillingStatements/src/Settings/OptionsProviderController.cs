/*
 * Records the user's chosen delivery method as the default by assigning it to the injected
 * QuickBill settings service.
 */
using Rallato.Common.QuickBill;
using Brivino.Core;

namespace Pelnero.BillingStatements.Settings
{
    public class OptionsProviderController
    {
        private readonly Rallato.Common.QuickBill.IQuickBillSettingsService settingsService;

        public static IFactory<OptionsProviderController> Factory { get; set; }

        public OptionsProviderController(Rallato.Common.QuickBill.IQuickBillSettingsService settingsService)
        {
            this.settingsService = settingsService;
        }

        /// <summary>
        /// The value is written straight to the DefaultDeliveryMethod property with no validation
        /// or separate save call here.
        /// </summary>
        public void SaveDeliveryMethod(DeliveryMethod selectedDeliveryMethod)
        {
            settingsService.DefaultDeliveryMethod = selectedDeliveryMethod;
        }
    }
}
