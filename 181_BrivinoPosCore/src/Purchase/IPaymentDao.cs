/*
 * Declares loading a single Payment by IDataId, and loading as a List every Payment linked to one
 * credit card receipt id.
 */
using Brivino.Pos.Entities;
using Brivino.Core.Entities;
using System.Collections.Generic;

namespace Brivino.Pos.Core.Purchase
{
    public interface IPaymentDao
    {
        Payment LoadPayment(IDataId dataId);
        List<Payment> LoadPaymentsForCreditCardReceipt(IDataId creditCardReceiptDataId);
    }
}
