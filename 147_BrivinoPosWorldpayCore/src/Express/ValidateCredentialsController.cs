/*
 * Passes a credential check straight to the health check use case and returns its result. Errors
 * are already shown to the user there and turned into an unsuccessful response.
 */
using Brivino.Core.Entities;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Worldpay.Core.Express
{
    public partial class ValidateCredentialsController
    {

        private readonly WorldpayExpressHealthCheckUseCase healthCheckUseCase;

        public ValidateCredentialsController(WorldpayExpressHealthCheckUseCase healthCheckUseCase)
        {
            this.healthCheckUseCase = healthCheckUseCase;
        }

        public HealthCheckResponse Execute(IDataId dataId, string accountId, string accountToken, string acceptorId)
        {
            return healthCheckUseCase.Execute(dataId, accountId, accountToken, acceptorId);
        }
    }
}
