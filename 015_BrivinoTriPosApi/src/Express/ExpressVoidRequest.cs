/*
 * Input for the void and both reversal builders. Unlike SaleRequest, it carries a TransactionId
 * and holds the amount as a decimal.
 */
namespace Brivino.TriPos.Api.Express
{
    public class ExpressVoidRequest
    {
        #region Public Properties

        public int LaneId { get; set; }
        public decimal TransactionAmount { get; set; }
        public string ReferenceNumber { get; set; }
        public string TicketNumber { get; set; }
        public string TransactionId { get; set; }
        #endregion
    }
}
