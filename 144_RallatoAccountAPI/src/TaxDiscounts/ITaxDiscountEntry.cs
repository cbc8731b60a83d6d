/*
 * Common row for tax discount procedures and adjustments: guarantor, patient, provider,
 * description, date and amount, all settable.
 */
using System;
using Rallato.POAssist.Account;

namespace Rallato.AccountAPI.TaxDiscounts
{
    public interface ITaxDiscountEntry
    {
        ITransactionPatient Guarantor { get; set; }
        ITransactionPatient Patient { get; set; }
        ITransactionProvider Provider { get; set; }
        string Description { get; set; }
        DateTime Date { get; set; }
        decimal Amount { get; set; }
    }
}
