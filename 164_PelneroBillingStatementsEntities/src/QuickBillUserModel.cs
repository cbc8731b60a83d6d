/*
 * Pairs a list of QuickBill accounts with a missing-eTrans-account flag. The list is not
 * initialized.
 */
using System.Collections.Generic;

namespace Pelnero.BillingStatements.Entities
{
    public class QuickBillUserModel
    {
        public List<QuickBillAccount> QuickBillAccounts { get; set; }
        public bool IsMissingEtransAccount { get; set; }       
    }
}
