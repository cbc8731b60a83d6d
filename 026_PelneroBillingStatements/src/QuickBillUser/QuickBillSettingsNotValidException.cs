/*
 * Thrown when the QuickBill settings hold no usable accounts; it carries only a message.
 */
using System;

namespace Pelnero.BillingStatements.QuickBillUser
{
    public class QuickBillSettingsNotValidException : Exception
    {
        public QuickBillSettingsNotValidException(string message) : base(message) { }
    }
}
