/*
 * Holds the values of one tax or discount entry: its date, amount, note and description, plus the
 * guarantor, patient and provider it is posted against.
 */
using System;
using Rallato.POAssist.Account;

namespace Rallato.AccountAPI.TaxDiscounts.Business
{
    internal class TaxDiscountEntry : ITaxDiscountEntry
    {
        public DateTime Date { get; set; }
        
        public decimal Amount { get; set; }
        
        public string Note { get; set; }
        
        public string Description { get; set; }
        
        public ITransactionPatient Guarantor { get; set; }
        
        public ITransactionPatient Patient { get; set; }
        
        public ITransactionProvider Provider { get; set; }
    }
}
