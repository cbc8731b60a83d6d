using Pelnero.BillingStatements.Entities;
using Pelnero.BillingStatements.Submission;
using Pelnero.BillingStatements.Entities.Requests;

namespace Pelnero.BillingStatements.DataAccess
{
    /// <summary>
    /// Maps the four print options to one of sixteen layouts. Branches test minimum amount, then
    /// insurance estimate, then aging, then credit card.
    /// </summary>
    public class StatementTypeService : IStatementTypeService
    {
        /// <summary>
        /// Each option only ever adds to the layout. Changing an enum name here changes which form
        /// is printed, so keep the mapping one to one.
        /// </summary>
        public StatementType Execute(BillingStatementsRequest billingStatementsRequest)
        {
            // Without agreed-payment or minimum amount, the PatientEstimate family is used.
            if (billingStatementsRequest.PrintAgreedPaymentOrMinimumAmount == false)
            {
                if (billingStatementsRequest.PrintInsuranceEstimate == false)
                {
                    if (billingStatementsRequest.PrintAging == false)
                    {
                        if (billingStatementsRequest.AllowCreditCardPayment == false)
                        {
                            return StatementType.PatientEstimateSquared;
                        }
                        return StatementType.PatientEstimateSquaredNeutral;
                    }
                    if (billingStatementsRequest.AllowCreditCardPayment == false)
                    {
                        return StatementType.PatientEstimateSquaredMatrix;
                    }
                    return StatementType.PatientEstimateSquaredNeutralMatrix;
                }
                if (billingStatementsRequest.PrintAging == false)
                {
                    if (billingStatementsRequest.AllowCreditCardPayment == false)
                    {
                        return StatementType.PatientEstimateMatrix;
                    }
                    return StatementType.PatientEstimateMatrixNeutral;
                }
                if (billingStatementsRequest.AllowCreditCardPayment == false)
                {
                    return StatementType.PatientEstimateNeutralMatrix;
                }
                return StatementType.PatientEstimateNeutralMatrixNeutral;
            }
            // With agreed-payment or minimum amount, the Minimum family is used. The branches
            // below follow the same nesting as those above.
            if (billingStatementsRequest.PrintInsuranceEstimate == false)
            {
                if (billingStatementsRequest.PrintAging == false)
                {
                    if (billingStatementsRequest.AllowCreditCardPayment == false)
                    {
                        return StatementType.MinimumMatrix;
                    }
                    return StatementType.MinimumMatrixNeutral;
                }
                if (billingStatementsRequest.AllowCreditCardPayment == false)
                {
                    return StatementType.MinimumNeutralMatrix;
                }
                return StatementType.MinimumNeutralMatrixNeutral;
            }
            if (billingStatementsRequest.PrintAging == false)
            {
                if (billingStatementsRequest.AllowCreditCardPayment == false)
                {
                    return StatementType.MinimumSquared;
                }
                return StatementType.MinimumSquaredMatrixNeutral;
            }
            if (billingStatementsRequest.AllowCreditCardPayment == false)
            {
                return StatementType.MinimumSquaredNeutralMatrix;
            }
            return StatementType.MinimumSquaredNeutralMatrixNeutral;
        }
    }
}
