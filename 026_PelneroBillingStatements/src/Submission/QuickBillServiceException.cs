/*
 * Exception type that BillingStatementsSubmissionService catches and reports as a connection
 * error.
 */
using System;

namespace Pelnero.BillingStatements.Submission
{
    public class QuickBillServiceException : Exception
    {
        public QuickBillServiceException()
        {
        }

        public QuickBillServiceException(string message) : base(message)
        {            
        }
    }
}
