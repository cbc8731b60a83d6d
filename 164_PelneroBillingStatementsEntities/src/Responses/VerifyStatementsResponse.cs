/*
 * Result of a verify dialog together with a QuickBill user ID.
 */
using Brivino.Core.UI;

namespace Pelnero.BillingStatements.Entities.Responses
{
    public class VerifyStatementsResponse
    {
        public BrivinoDialogResult Result { get; set; }

        public string QuickBillUserId { get; set; }
    }
}
