/*
 * Records a statement status by passing it unchanged to the status DAO's Add, with no checks or
 * handling around the call.
 */
using Pelnero.Common.Entities;
using Brivino.Logging;

namespace Pelnero.BillingStatements
{
    public class ProcessQuickBillStatusesUseCase
    {
        private readonly IStatementStatusDao statementStatusDao;
        private static readonly ILog log = Logging.MakeLogger(typeof(ProcessQuickBillStatusesUseCase));

        public ProcessQuickBillStatusesUseCase(IStatementStatusDao statementStatusDao)
        {
            this.statementStatusDao = statementStatusDao;
        }

        public void Execute(StatementStatus status)
        {
            statementStatusDao.Add(status);
        }
    }
}
