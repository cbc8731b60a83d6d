using System;

namespace Rallato.AccountAPI.Payments
{
    /// <summary>
    /// An edit of one payment row: the row, the name of the edited property and the value typed in.
    /// </summary>
    public class PaymentDisplayDataEventArgs : EventArgs
    {
        public PaymentDisplayDataEventArgs(IPaymentDisplayData paymentDisplayData, string propertyName, object newValue)
        {
            PaymentDisplayData = paymentDisplayData;
            PropertyName = propertyName;
            NewValue = newValue;
        }

        public IPaymentDisplayData PaymentDisplayData { get; private set; }

        public string PropertyName { get; private set; }

        public object NewValue { get; private set; }
    }
}
