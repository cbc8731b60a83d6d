/*
 * Bundles QuickBill settings with the statement color choices, Worldpay identifiers, a delivery
 * method, the account in use and its data ID. No member is initialized, so each starts as null or
 * its default.
 */
using Rallato.Common.QuickBill;
using Brivino.Pos.Worldpay.Core.Settings;

namespace Pelnero.BillingStatements.Entities
{
    public class QuickBillSettingsModel
    {
        public QuickBillSettings QuickBillSettings { get; set; }

        public string[] StatementColors { get; set; }

        public string WorldpayAccountId { get; set; }

        public string WorldpayAcceptorId { get; set; }

        public string WorldpayAccountToken { get; set; }

        public DeliveryMethod DeliveryMethod { get; set; }

        public QuickBillAccount CurrentAccount { get; set; }

        public QuickBillDataId DataId { get; set; }
    }
}
