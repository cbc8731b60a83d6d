/*
 * Returns a registration code for a Worldpay account by relaying the account id, token and
 * acceptor id to the Worldpay registration code use case.
 */
using Rallato.WorldpaySettings;
using Brivino.Core;

namespace Pelnero.BillingStatements.Settings
{
    public class QuickBillAccountRegistrationCodeController
    {
        /// <summary>
        /// Holds the use case that does all the work; this controller only relays its result.
        /// </summary>
        private readonly WorldpayRegistrationCodeUseCase quickBillAccountRegistrationCodeUseCase;
        public static IFactory<QuickBillAccountRegistrationCodeController> Factory { get; set; }

        public QuickBillAccountRegistrationCodeController(WorldpayRegistrationCodeUseCase quickBillAccountRegistrationCodeUseCase)
        {
            this.quickBillAccountRegistrationCodeUseCase = quickBillAccountRegistrationCodeUseCase;
        }

        /// <summary>
        /// All three arguments are strings and go through in this order, so swapped arguments would
        /// not be caught by the compiler.
        /// </summary>
        public string GetRegistrationCode(string worldpayAccountId, string worldpayAccountToken, string worldpayAcceptorId)
        {
            return quickBillAccountRegistrationCodeUseCase.GetRegistrationCode(worldpayAccountId, worldpayAccountToken, worldpayAcceptorId);
        }
    }
}
