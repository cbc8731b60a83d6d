/*
 * An exception that wraps another, reusing its message and keeping it as the inner exception.
 */
using System;

namespace Rallato.PaymentImport.Entities.Daos
{
    public class AccountSubmissionException : Exception
    {
        public AccountSubmissionException(Exception exception) : base(exception.Message, exception)
        {
        }
    }
}
