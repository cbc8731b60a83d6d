/*
 * Authorization request with no fields or serializer names of its own; everything comes from
 * BaseTransactionRequest.
 */
namespace Brivino.TriPos.Api.RequestModels
{
    public class AuthorizationRequest : BaseTransactionRequest
    {
    }
}
