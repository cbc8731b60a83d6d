/*
 * Read-only summary of one batch payment: provider, patient name, amount, record id and date.
 */
using System;

namespace Rallato.AccountAPI.Payments
{
    public interface IBatchPaymentData
    {
    	string ProvId { get; }
    	string PatName{ get; }
    	decimal PayAmt { get; }
    	int PaymentDBId { get; }
    	DateTime Date { get; }
    }
}
