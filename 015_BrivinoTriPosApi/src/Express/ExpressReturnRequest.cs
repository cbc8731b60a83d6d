/*
 * Input for BuildCreditCardReturn. The amount is a decimal that is copied into the request
 * unchanged, and LaneId 0 becomes lane 1.
 */
namespace Brivino.TriPos.Api.Express
{
    public class ExpressReturnRequest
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
