/*
 * Payload of PublicKeyResponse, holding the public key as a string.
 */
namespace Pelnero.BillingStatements.Entities.Responses.QuickBillService.PublicKeyResponseData
{
    public class Data
    {
        public string PublicKey { get; set; }
    }
}
