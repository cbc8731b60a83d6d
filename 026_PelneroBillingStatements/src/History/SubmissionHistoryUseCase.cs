/*
 * Shows billing statement submission history for all guarantors, one guarantor or one submission
 * date, and moves history rows from one guarantor id to another. Each display method first checks
 * the billing statements permission. On success it opens a connection and loads the history. A new
 * presenter gets the history, the open connection and the statement dao, and a finally block
 * closes the connection. Load and display failures are logged and shown as an error message, not
 * rethrown.
 */
using Brivino.Core;
using Brivino.Core.Entities;
using Brivino.Logging;
using Brivino.Pos.Entities;
using Rallato.Common.Security;
using Pelnero.BillingStatements.Education;
using System;
using Pelnero.BillingStatements.Entities.Daos;
using Rallato.Persist.Common;
using Pelnero.BillingStatements.Entities.History;

namespace Pelnero.BillingStatements.History
{
    public class SubmissionHistoryUseCase
    {
        /// <summary>
        /// Records failures from every method in this class.
        /// </summary>
        ILog log = Logging.MakeLogger(typeof (SubmissionHistoryUseCase));
        private readonly ISubmissionHistoryDao submissionHistoryDao;
        private readonly IMessagePresenter messagePresenter;
        private readonly ISubmissionHistoryView submissionHistoryView;
        private readonly IPermissionsUseCase permissionsUseCase;
        private readonly IConnectionDao connectionDao;
        /// <summary>
        /// Handed to each presenter; this class does not call it itself.
        /// </summary>
        private readonly ISerializeStatementDao eBillDocCenterDao;

        public SubmissionHistoryUseCase(
            ISubmissionHistoryDao submissionHistoryDao,
            IMessagePresenter messagePresenter, 
            ISubmissionHistoryView submissionHistoryView,
            IPermissionsUseCase permissionsUseCase,
            IConnectionDao connectionDao,
            ISerializeStatementDao eBillDocCenterDao)
        {
            this.submissionHistoryDao = submissionHistoryDao;
            this.messagePresenter = messagePresenter;
            this.submissionHistoryView = submissionHistoryView;
            this.permissionsUseCase = permissionsUseCase;
            this.connectionDao = connectionDao;
            this.eBillDocCenterDao = eBillDocCenterDao;
        }

        public void Execute()
        {
            // When the permission is denied, nothing happens: no dialog and no message.
            if (permissionsUseCase.CheckPermissions(Rallato.Common.Security.EPermission.BillingStatements))
            {
                var connection = connectionDao.Get();
                // Open sits before the try, so a failure to open propagates to the caller without
                // being logged or shown.
                connection.Open();
                try
                {
                    var history = submissionHistoryDao.LoadSubmissionsForAllGuarantors();

                    // The presenter gets the open connection, and the finally block closes it as
                    // soon as Present returns; any later use by the presenter finds it closed
                    // unless it reopens it.
                    var submissionHistoryPresenter = new SubmissionHistoryPresenter(
                        submissionHistoryView,
                        permissionsUseCase,
                        connection, eBillDocCenterDao);
                    submissionHistoryPresenter.Present(history, SubmissionHistoryFilterType.MostRecentForEachGuarantor);
                }
                catch (Exception ex)
                {
                    // Each display method tags its log entry and message with [All], [Guarantor]
                    // or [Date], so errors from the three paths can be told apart.
                    log.Error("Error reading Submission History data. [All]", ex);

                    var messageDetails = new MessageDetails
                    {
                        Title = BrivinoProductFactory.ApplicationName,
                        Message = "Error reading Submission History data. [All]",
                        ActionStep = "Please try again later. If the problem persists, please contact support."
                    };
                    messagePresenter.DisplayErrorMessage(messageDetails);
                }
                finally
                {
                    connection.Close();
                }
            }
        }

        /// <summary>
        /// Hides statements that were not sent; call the two-argument overload with false to
        /// include them.
        /// </summary>
        public void ExecuteForGuarantor(int guarId)
        {
            ExecuteForGuarantor(guarId, true);
        }

        /// <summary>
        /// Same permission, open, load, present and close sequence as Execute, limited to one
        /// guarantor.
        /// </summary>
        public void ExecuteForGuarantor(int guarId, bool hideNotSentStatements)
        {
            if (permissionsUseCase.CheckPermissions(Rallato.Common.Security.EPermission.BillingStatements))
            {
                var connection = connectionDao.Get();
                connection.Open();
                try
                {
                    var history = submissionHistoryDao.LoadSubmissionsByGuarantor(guarId, hideNotSentStatements);

                    var submissionHistoryPresenter = new SubmissionHistoryPresenter(
                        submissionHistoryView,
                        permissionsUseCase,
                        connection, eBillDocCenterDao);
                    submissionHistoryPresenter.Present(history, SubmissionHistoryFilterType.SpecificGuarantor);
                }
                catch (Exception ex)
                {
                    log.Error("Error reading Submission History data. [Guarantor]", ex);

                    var messageDetails = new MessageDetails
                    {
                        Title = BrivinoProductFactory.ApplicationName,
                        Message = "Error reading Submission History data. [Guarantor]",
                        ActionStep = "Please try again later. If the problem persists, please contact support."
                    };
                    messagePresenter.DisplayErrorMessage(messageDetails);
                }
                finally
                {
                    connection.Close();
                }
            }
        }

        /// <summary>
        /// Like the guarantor overload, hides not-sent statements by default.
        /// </summary>
        public void ExecuteForDate(DateTime submissionDate)
        {
            ExecuteForDate(submissionDate, true);
        }

        public void ExecuteForDate(DateTime submissionDate, bool hideNotSentStatements)
        {
            if (permissionsUseCase.CheckPermissions(Rallato.Common.Security.EPermission.BillingStatements))
            {
                var connection = connectionDao.Get();
                connection.Open();
                try
                {
                    var history = submissionHistoryDao.LoadSubmissionsBySubmissionDate(submissionDate, hideNotSentStatements);

                    var submissionHistoryPresenter = new SubmissionHistoryPresenter(
                        submissionHistoryView,
                        permissionsUseCase,
                        connection, eBillDocCenterDao);
                    submissionHistoryPresenter.Present(history,
                        SubmissionHistoryFilterType.BySubmissionDate);
                }
                catch (Exception ex)
                {
                    log.Error("Error reading Submission History data. [Date]", ex);

                    var messageDetails = new MessageDetails
                    {
                        Title = BrivinoProductFactory.ApplicationName,
                        Message = "Error reading Submission History data. [Date]",
                        ActionStep = "Please try again later. If the problem persists, please contact support."
                    };
                    messagePresenter.DisplayErrorMessage(messageDetails);
                }
                finally
                {
                    connection.Close();
                }
            }
        }

        /// <summary>
        /// Reassigns every submission history row from oldGuarantorId to newGuarantorId. Unlike the
        /// display methods, it checks no permission and shows no message; a failure is logged and
        /// reported only through the false return.
        /// </summary>
        public bool UpdateSubmissionHistoryHeadOfHousehold(int oldGuarantorId, int newGuarantorId)
        {
            var connection = connectionDao.Get();
            connection.Open();
            try
            {
                // newGuarantorId fills {0} and oldGuarantorId fills {1}; old 12 and new 40 give
                // "UPDATE admin.accountsubmissions SET guarid = 40 WHERE guarid = 12".
                var statement = string.Format("UPDATE admin.accountsubmissions SET guarid = {0} WHERE guarid = {1}", newGuarantorId, oldGuarantorId);
                // The call's result is not read; only whether it throws decides the return value.
                connection.ExecuteSQLScalarQuery(statement);
            }
            catch (Exception ex)
            {
                log.Error(string.Format("Error updating head of household in submission history from {0} to {1}.", oldGuarantorId, newGuarantorId), ex);
                // The finally block still closes the connection before this false reaches the
                // caller.
                return false;
            }
            finally
            {
                connection.Close();
            }
            // Reached whenever the update did not throw, so an update matching zero rows still
            // returns true.
            return true;
        }
    }
}
