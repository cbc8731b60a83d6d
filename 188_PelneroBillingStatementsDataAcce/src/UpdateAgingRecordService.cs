/*
 * Records the billing date on the guarantor aging record for each sent statement, over one
 * connection opened and closed in Execute. A statement that fails is logged in the helper and
 * skipped, and the response is false, with a generic message, when any update failed.
 */
using System;
using Pelnero.BillingStatements.Entities.Daos;
using Pelnero.BillingStatements.Submission;
using Rallato.Persist.Common;
using Brivino.Logging;

namespace Pelnero.BillingStatements.DataAccess
{
    public class UpdateAgingRecordService : ISaveStatementService
    {
        private readonly IAgingDao agingDao;
        private readonly IConnectionDao connectionDao;
        private readonly ILog log = Logging.MakeLogger(typeof(UpdateAgingRecordService));

        public UpdateAgingRecordService(IAgingDao agingDao, IConnectionDao connectionDao)
        {
            this.agingDao = agingDao;
            this.connectionDao = connectionDao;
        }

        public string Name
        {
            get { return "Updating Statement Status"; }
        }

        public SaveStatementServicesResponse Execute(SaveStatementServicesRequest request,
            ISenderService senderService, IMultiStatusPresenter multiStatusPresenter)
        {
            IConnection connection = connectionDao.Get();
            connection.Open();

            // Only sent statements are counted and processed; removed statements get no aging
            // update.
            var index = multiStatusPresenter.Add(Name, request.BillingStatements.Count);

            var allOk = true;

            foreach (var billingStatement in request.BillingStatements)
            {
                multiStatusPresenter.Increment(index);
                var bill = billingStatement;
                // No warning names the failing guarantor here; only the helper's error log records
                // the exception.
                if (!UpdateAgingRecordLastBilledDate(bill.PatientId, bill.ReportDate, connection))
                {
                    allOk = false;
                }
            }

            connection.Close();
            multiStatusPresenter.Close();

            var response = new SaveStatementServicesResponse { Result = allOk };

            response.Message = allOk ? null : new Brivino.Core.Entities.MessageDetails()
            {
                Message = "Error saving Statement Status for one or more guarantors."
            };

            return response;
        }

        /// <summary>
        /// Passes the statement's report date to IAgingDao.UpdateBillingDateIfNewer, which decides
        /// whether the stored date changes; any exception becomes false so the loop goes on.
        /// </summary>
        private bool UpdateAgingRecordLastBilledDate(int guarId, DateTime billingStatementReportDate,
            IConnection connection)
        {
            try
            {
                agingDao.UpdateBillingDateIfNewer(guarId, billingStatementReportDate, connection);
                return true;
            }
            catch (Exception e)
            {
                log.Error("Unable to update aging record", e);
            }

            return false;
        }
    }
}
