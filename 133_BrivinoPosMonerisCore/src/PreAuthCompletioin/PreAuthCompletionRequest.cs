/*
 * Gathers everything the pre-auth completion service needs: the order and transaction to complete,
 * the host, the Moneris credentials and the response message table.
 */
using Brivino.Pos.Moneris.Core.ResponseMessages;

namespace Brivino.Pos.Moneris.Core.PreAuthCompletioin
{
    public class PreAuthCompletionRequest
    {
        public string OrderId { get; set; }

        public string TransactionNumber { get; set; }

        public string Host { get; set; }

        public string StoreId { get; set; }

        public string ApiToken { get; set; }

        public ResponseMessages.ResponseMessages ResponseMessages { get; set; }
    }
}
