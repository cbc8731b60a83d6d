/*
 * Grid view of split payment rows and provider balances with the remaining balance. It reports row
 * edits, priority changes and provider additions as events, and AddProvider returns a Provider.
 */
using System;
using System.Collections.Generic;
using Rallato.Common.Finance;
using Rallato.Common.MVPCore;
using Rallato.POAssist;

namespace Rallato.AccountAPI.Payments.Views
{
    public interface ISplitPaymentView : IView
    {
        decimal RemainingBalance { get; set; }
        EPaymentAllocationType AllocationType { get; set; }
        IEnumerable<IPaymentDisplayData> SelectedPayments { get; }
        IPaymentDisplayData SelectedPayment { get; set; }
        IEnumerable<IPaymentDisplayData> Payments { get; set; }
        IEnumerable<IProviderBalanceData> Providers { get; set; }
        Provider AddProvider();
        event EventHandler<PaymentDisplayDataEventArgs> PaymentDisplayDataEdited;
        event ViewEventHandler PaymentPriorityChanged;
        event ViewEventHandler<IPaymentDisplayData> ProviderAdding;
    }
}
