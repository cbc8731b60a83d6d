/*
 * Picks one of sixteen statement types from four yes/no options on the request. The nested checks
 * read the options like a four-bit number: PrintAgreedPaymentOrMinimumAmount is the highest bit,
 * then PrintInsuranceEstimate, then PrintAging, and AllowCreditCardPayment is the lowest. The
 * result is DLSTM(1 + 8a + 4i + 2g + c), where each letter is 1 when its option is true.
 */
using Pelnero.BillingStatements.Entities;
using Pelnero.BillingStatements.Submission;
using Pelnero.BillingStatements.Entities.Requests;

namespace Pelnero.BillingStatements.DataAccess
{
    public class StatementTypeService : IStatementTypeService
    {
        public StatementType Execute(BillingStatementsRequest billingStatementsRequest)
        {
            // For example, agreed payment off, insurance estimate on, aging off and credit card on
            // give 1 + 0 + 4 + 0 + 1 = 6, so DLSTM6 is returned.
            if (billingStatementsRequest.PrintAgreedPaymentOrMinimumAmount == false)
            {
                if (billingStatementsRequest.PrintInsuranceEstimate == false)
                {
                    if (billingStatementsRequest.PrintAging == false)
                    {
                        if (billingStatementsRequest.AllowCreditCardPayment == false)
                        {
                            return StatementType.DLSTM1;
                        }
                        return StatementType.DLSTM2;
                    }
                    if (billingStatementsRequest.AllowCreditCardPayment == false)
                    {
                        return StatementType.DLSTM3;
                    }
                    return StatementType.DLSTM4;
                }
                if (billingStatementsRequest.PrintAging == false)
                {
                    if (billingStatementsRequest.AllowCreditCardPayment == false)
                    {
                        return StatementType.DLSTM5;
                    }
                    return StatementType.DLSTM6;
                }
                if (billingStatementsRequest.AllowCreditCardPayment == false)
                {
                    return StatementType.DLSTM7;
                }
                return StatementType.DLSTM8;
            }
            // From here on the agreed-payment option is on, so the result is DLSTM9 or higher; all
            // four options on give DLSTM16.
            if (billingStatementsRequest.PrintInsuranceEstimate == false)
            {
                if (billingStatementsRequest.PrintAging == false)
                {
                    if (billingStatementsRequest.AllowCreditCardPayment == false)
                    {
                        return StatementType.DLSTM9;
                    }
                    return StatementType.DLSTM10;
                }
                if (billingStatementsRequest.AllowCreditCardPayment == false)
                {
                    return StatementType.DLSTM11;
                }
                return StatementType.DLSTM12;
            }
            if (billingStatementsRequest.PrintAging == false)
            {
                if (billingStatementsRequest.AllowCreditCardPayment == false)
                {
                    return StatementType.DLSTM13;
                }
                return StatementType.DLSTM14;
            }
            if (billingStatementsRequest.AllowCreditCardPayment == false)
            {
                return StatementType.DLSTM15;
            }
            return StatementType.DLSTM16;
        }
    }
}
