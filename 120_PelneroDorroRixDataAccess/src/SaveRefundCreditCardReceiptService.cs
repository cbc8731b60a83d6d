/*
 * Refund variant of the receipt service. It adds no behaviour of its own: it passes the DAOs to
 * the base and fixes the status written to the original receipt as Refunded.
 */
using Pelnero.Common.DataAccess;
using Brivino.Pos.Core.Refund;
using Brivino.Pos.Entities;

namespace Pelnero.DorroRix.DataAccess
{
    public class SaveRefundCreditCardReceiptService : CreditCardReceiptService, ISaveRefundCreditCardReceiptService
    {
        public SaveRefundCreditCardReceiptService(CreditCardReceiptDao creditCardReceiptDao, AdjustmentDao adjustmentDao, IPaymentAgreementPaymentDao paymentAgreementPaymentDao)
            : base(creditCardReceiptDao, adjustmentDao, CreditCardReceiptTransactionStatus.Refunded, paymentAgreementPaymentDao)
        {
        }
    }
}
