/*
 * Controller over the registration code use case. One call computes the code for the three
 * Worldpay identifiers, and the other checks a supplied code against it. Both pass their arguments
 * straight through, so the "0" result for blank or failing input comes from the use case.
 */
using Brivino.Core;

namespace Rallato.WorldpaySettings
{
    public class WorldpayRegistrationCodeController
    {
        private readonly WorldpayRegistrationCodeUseCase worldpayRegistrationCodeUseCase;
        
        public WorldpayRegistrationCodeController(WorldpayRegistrationCodeUseCase worldpayRegistrationCodeUseCase)
        {
            this.worldpayRegistrationCodeUseCase = worldpayRegistrationCodeUseCase;
        }

        /// <summary>
        /// Static factory slot that this class never assigns; outside code sets it.
        /// </summary>
        public static IFactory<WorldpayRegistrationCodeController> Factory { get; set; }
        
        public string GetRegistrationCode(string worldpayAccountId, string worldpayAccountToken, string worldpayAcceptorId)
        {
            return worldpayRegistrationCodeUseCase.GetRegistrationCode(worldpayAccountId, worldpayAccountToken, worldpayAcceptorId);
        }

        public bool IsRegistrationCodeVerified(string registrationCode, string worldpayAccountId, string worldpayAccountToken, string worldpayAcceptorId)
        {
            return worldpayRegistrationCodeUseCase.IsRegistrationCodeVerified(registrationCode, worldpayAccountId, worldpayAccountToken, worldpayAcceptorId);
        }
    }
}
