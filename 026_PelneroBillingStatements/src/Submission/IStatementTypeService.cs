/*
 * Decides the StatementType to use for a billing statements request.
 */
using Pelnero.BillingStatements.Entities;
using Pelnero.BillingStatements.Entities.Requests;
using Pelnero.BillingStatements.Entities.Responses;

namespace Pelnero.BillingStatements.Submission
{
    public interface IStatementTypeService
    {
       StatementType Execute(BillingStatementsRequest billingStatementsRequest);
    }
}
