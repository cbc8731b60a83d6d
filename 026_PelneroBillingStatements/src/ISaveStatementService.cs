/*
 * A named save service that executes a save request, given a sender service and a multi-status
 * presenter.
 */
using Pelnero.BillingStatements.Submission;

namespace Pelnero.BillingStatements
{
    public interface ISaveStatementService
    {
        string Name { get; }
        SaveStatementServicesResponse Execute(SaveStatementServicesRequest request, ISenderService senderService, IMultiStatusPresenter multiStatusPresenter);
    }
}
