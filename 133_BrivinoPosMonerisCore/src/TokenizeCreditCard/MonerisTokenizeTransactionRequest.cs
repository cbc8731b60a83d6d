/*
 * Carries a generic tokenize request plus the Moneris store id, API token and host it is sent
 * with.
 */
using Brivino.Pos.Entities;

namespace Brivino.Pos.Moneris.Core.TokenizeCreditCard
{
    public class MonerisTokenizeTransactionRequest
    {
        public string StoreId { get; set; }
        public string ApiToken { get; set; }
        public string Host { get; set; }
        public TokenizeTransactionRequest TokenizeRequest { get; set; }
    }
}
