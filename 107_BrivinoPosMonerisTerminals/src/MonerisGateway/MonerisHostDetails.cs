/*
 * Connection settings that each gateway service passes to HttpsPostRequest.
 */
namespace Brivino.Pos.Moneris.Terminals.MonerisGateway
{
    public class MonerisHostDetails
    {
        public string ApiToken { get; set; }
        public string HostAddress { get; set; }
        public string StoreId { get; set; }
    }
}
