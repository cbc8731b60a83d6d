/*
 * Relays a parameterless Execute call to the injected consent service and holds nothing else.
 */
using Rallato.PaymentSettings.Entities;
using Brivino.Core;

namespace Pelnero.BillingStatements.Settings
{
    public class OpenTextConsentController
    {
        private readonly IShowConsentService showConsentService;

        public OpenTextConsentController(IShowConsentService showConsentService)
        {
            this.showConsentService = showConsentService;
        }

        public static IFactory<OpenTextConsentController> Factory { get; set; }

        /// <summary>
        /// Adds no checks of its own, so the consent service's Execute is the whole effect.
        /// </summary>
        public void Execute()
        {
            showConsentService.Execute();
        }
    }
}
