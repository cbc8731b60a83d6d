/*
 * Void variant of the receipt service. It passes the DAOs to the base and fixes the status written
 * to the original receipt as Voided.
 */
using Pelnero.Common.DataAccess;
using Brivino.Pos.Core.Void;
using Brivino.Pos.Entities;

namespace Pelnero.DorroRix.DataAccess
{
    public class VoidCreditCardReceiptService : CreditCardReceiptService, ISaveVoidCreditCardReceiptService
    {
        public VoidCreditCardReceiptService(CreditCardReceiptDao creditCardReceiptDao, AdjustmentDao adjustmentDao, IPaymentAgreementPaymentDao paymentAgreementPaymentDao)
            : base(creditCardReceiptDao, adjustmentDao, CreditCardReceiptTransactionStatus.Voided, paymentAgreementPaymentDao)
        {
        }
    }
}
