/*
 * Contract for a health check, card tokenizing, token query and token deletion, with one request
 * type and one response type per call.
 */
using Brivino.TriPos.Api.Tokenize;

namespace Brivino.TriPos.Api.Express
{
    public interface IExpressService
    {
        ExpressHealthCheckResponse HealthCheck(ExpressHealthCheckRequest healthCheckRequest);
        ExpressTokenizedCardResponse TokenizeCreditCard(ExpressTokenizeRequest tokenizeCardRequest);
        PaymentAccountQueryResponse TokenQueryData(ExpressPaymentAccountQueryRequest paymentAccountQueryRequest);
        PaymentAccountDeleteResponse DeleteToken(ExpressDeleteTokenRequest expressDeleteTokenRequest);
    }

}
