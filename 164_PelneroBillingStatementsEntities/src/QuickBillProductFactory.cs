/*
 * Supplies a fixed QuickBill product name and support contact details for IProductFactory.
 */
using Brivino.Core;

namespace Pelnero.BillingStatements.Entities
{
    public class QuickBillProductFactory : IProductFactory
    {
        public string ApplicationName => "QuickBill";

        public string SupportName => "QuickBill Support";

        public string SupportPhoneNumber => "1-800-555-0100";
    }
}
