/*
 * Contract that applies an update request to an electronic statement and returns a response; one
 * overload takes the caller's connection.
 */
using Pelnero.BillingStatements.Entities.Requests;
using Pelnero.BillingStatements.Entities.Responses;
using Rallato.Persist.Common;

namespace Pelnero.BillingStatements
{
    public interface IElectronicStatementUseCase
    {
        ElectronicStatementUpdateResponse Update(UpdateBillingStatementRequest updateRequest);
        ElectronicStatementUpdateResponse Update(UpdateBillingStatementRequest updateRequest, IConnection connection);
    }
}
