/*
 * Exception with no message or inner exception of its own; callers can tell it apart only by its
 * type.
 */
using System;

namespace Pelnero.BillingStatements.Entities
{
    public class WriteQuickBillSettingsException : Exception
    {
        public WriteQuickBillSettingsException()
        {
        }
    }
}
