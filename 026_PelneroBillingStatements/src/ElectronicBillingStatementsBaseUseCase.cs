/*
 * Shared base for the electronic billing statement use cases. It runs each selected statement
 * through the electronic statement update, collects the ones that succeed, and turns failures into
 * logged and displayed error messages. Its dependencies are protected fields that this class never
 * assigns, so a derived class must set each one it relies on before calling these methods.
 * Settings from the QuickBill settings service are read lazily and cached per instance.
 * BuildErrorList depends on BuildStatement having set each statement's UpdateResponse first.
 */
using Pelnero.BillingStatements.Entities;
using Pelnero.BillingStatements.Entities.Daos;
using Pelnero.BillingStatements.Entities.Requests;
using Pelnero.BillingStatements.Entities.Responses;
using Pelnero.BillingStatements.ErrorMessage;
using Pelnero.BillingStatements.Submission;
using Pelnero.BillingStatements.SuccessfullySentStatements;
using Rallato.Common.QuickBill;
using Rallato.PaymentSettings.Entities;
using Brivino.Core;
using Brivino.Core.Entities;
using Brivino.Logging;
using Rallato.Persist.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pelnero.BillingStatements
{
    public class ElectronicBillingStatementsBaseUseCase
    {
        private readonly ILog _log = Logging.MakeLogger(typeof(ElectronicBillingStatementsBaseUseCase));
        protected IBillingStatementsDao billingStatementsDao;
        protected IBillingStatementsRequestDao billingStatementsRequestDao;
        /// <summary>
        /// Gathers every statement whose update succeeded, across all BuildStatement calls on this
        /// instance. Nothing here clears it, so a second run on the same instance appends to the
        /// earlier results.
        /// </summary>
        protected List<BillingStatement> billingStatementsAll = new List<BillingStatement>();
        protected IMessagePresenter messagePresenter;
        protected IQuickBillAccountSettingsDao quickBillAccountSettingsDao;
        protected IStatementMessageDao statementMessageDao;
        protected IElectronicStatementUseCase electronicStatementUseCase;
        /// <summary>
        /// Submission error lists go to this presenter as one joined text, while the fixed account,
        /// service and connection errors use messagePresenter.
        /// </summary>
        protected IErrorMessagePresenter errorMessagePresenter;
        protected IQuickBillSettingsService settingsService;
        protected IInsuranceEstimator insuranceEstimator;
        protected StatementsValidationUseCase statementsValidationUseCase;
        protected IConnectionDao connectionDao;
        protected IReportStatusDao reportStatusDao;
        protected IStatusPresenter statusPresenter;
        protected IStatementTypeService statementTypeService;
        protected SuccessfullySentStatementsUseCase successfullySentStatementsUseCase;
        protected IPaymentSettingsUseCase paymentSettingsUseCase;

        #region Error Messages

        protected const string BillingStatementErrorTitle = "QuickBill";
        protected const int QuickbillSettingsTab = 2;

        #endregion

        #region Errors

        /// <summary>
        /// Shows the service's message details only when the list is non-empty.
        /// </summary>
        protected void DisplayStatementServiceError(SubmissionServiceResponse result)
        {
            ShowErrors(result.MessageDetails);
        }

        /// <summary>
        /// Each of these three writes a short line to the log, then shows a fixed dialog titled
        /// with BillingStatementErrorTitle; none takes detail from the failing call.
        /// </summary>
        protected void DisplayAccountError()
        {
            _log.Error("Error with QuickBill account.");

            messagePresenter.DisplayErrorMessage(
                new MessageDetails()
                {
                    Title = BillingStatementErrorTitle,
                    Message = "Could not complete electronic submission process due to a problem with your " +
                              "QuickBill account.",
                    ActionStep = "If the problem persists, contact Support at 800-555-0100."
                });
        }

        protected void DisplayInternalError()
        {
            _log.Error("Internal Server Error");

            messagePresenter.DisplayErrorMessage(
                new MessageDetails()
                {
                    Title = BillingStatementErrorTitle,
                    Message = "Could not complete electronic submission process due to a problem with " +
                              "the QuickBill service.",
                    ActionStep = "Please try again later. If the problem persists, contact Support at 800-555-0100."
                });
        }

        protected void DisplayConnectionError()
        {
            _log.Error("Could not connect to the QuickBill server.  Please check your Internet connection and try again.");

            messagePresenter.DisplayErrorMessage(
                new MessageDetails()
                {
                    Title = BillingStatementErrorTitle,
                    Message = "Could not connect to the QuickBill server.  Please check your Internet connection " +
                              "and try again.",
                    ActionStep = "If the problem persists, contact Support at 800-555-0100."
                });
        }

        #endregion

        protected void DisplaySuccessfullySentDialog(DateTime reportDate)
        {
            successfullySentStatementsUseCase.Execute(reportDate);
        }

        /// <summary>
        /// Returns true only when no statement reports Error, and an empty list returns true. A
        /// status other than Success or Error leaves the statement out of billingStatementsAll
        /// without failing the result. Example: Success, Error, Success adds two statements and
        /// returns false.
        /// </summary>
        protected bool BuildStatement(List<BillingStatement> statements,
                                         UpdateBillingStatementRequest updateBillingStatementRequest,
                                         IConnection connection)
        {
            bool allUpdated = true;

            for (int x = 0; x < statements.Count; x++)
            {
                var billingStatement = statements[x];

                // The counter is one-based for display, for example "Evaluating statement 1 of 3"
                // for the first of three.
                statusPresenter.Update(string.Format("Evaluating statement {0} of {1}", x + 1, statements.Count));

                // The same request object is reused, so only the statement changes between
                // iterations, and the message and flags set by
                // InitializeUpdateBillingStatementRequest carry over to all.
                updateBillingStatementRequest.BillingStatement = billingStatement;
                ElectronicStatementUpdateResponse updateResponse = electronicStatementUseCase.Update(
                    updateBillingStatementRequest,
                    connection);
                // Stored on the statement so BuildErrorList can later read the outcome and the
                // error text.
                billingStatement.UpdateResponse = updateResponse;

                if (updateResponse.Type == StatementUpdateResponse.Success)
                {
                    // Only statements that report Success are collected for submission.
                    billingStatementsAll.Add(billingStatement);
                }
                else if (updateResponse.Type == StatementUpdateResponse.Error)
                {
                    allUpdated = false;
                }
            }

            return allUpdated;
        }

        protected void ShowErrors(List<MessageDetails> submissionErrors)
        {
            if (submissionErrors.Count > 0)
            {
                ShowSubmissionErrors(submissionErrors);
            }
        }

        private void ShowSubmissionErrors(List<MessageDetails> submissionErrors)
        {
            // Each error becomes one line, with its action step after a colon when present.
            // Message "A" with ActionStep "B" gives "A:B", and a blank ActionStep gives just "A".
            // Lines are joined with CRLF, and the same text is logged and shown.
            IEnumerable<string> errorMessages = submissionErrors.Select(e => e.Message + (string.IsNullOrWhiteSpace(e.ActionStep) ? string.Empty : ":" + e.ActionStep));
            var errors = string.Join("\r\n", errorMessages);
            _log.Error(errors);
            errorMessagePresenter.ShowError(BillingStatementErrorTitle, errors);
        }

        /// <summary>
        /// Display flags come from the account settings, loaded without the connection, and the
        /// statement message from the given connection. BillingStatement is left unset for
        /// BuildStatement to fill per statement.
        /// </summary>
        protected UpdateBillingStatementRequest InitializeUpdateBillingStatementRequest(IConnection connection)
        {
            QuickBillSettings settings = quickBillAccountSettingsDao.Load();

            return new UpdateBillingStatementRequest
            {
                StatementMessage = statementMessageDao.Load(connection),
                ShowInsurance = settings.InsuranceFlag,
                ShowAdaProcCodeDescription = settings.AdaInProcCodeDescription,
                ShowProvIdInProcCodeDescription = settings.ProviderIdInProcCodeDescription
            };
        }

        protected List<MessageDetails> BuildErrorList(List<BillingStatement> billingStatements)
        {
            if (billingStatements == null || billingStatements.Count == 0)
            {
                return new List<MessageDetails>();
            }

            // Reads UpdateResponse on every statement, so each must have been through
            // BuildStatement. Only Error outcomes are listed, each with an empty title and the
            // response's error text.
            return billingStatements.Where(m => m.UpdateResponse.Type == StatementUpdateResponse.Error).ToList().ConvertAll(x => new MessageDetails { Title = "", Message = x.UpdateResponse.ErrorMessage });
        }

        protected void ShowStatementsNotFoundMessage()
        {
            messagePresenter.DisplayInfoMessage(
                new MessageDetails()
                {
                    Title = BillingStatementErrorTitle,
                    Message = "There are no statements found",
                    ActionStep = "Refine your search filters and try again."
                });
        }

        /// <summary>
        /// Per-instance caches are null until first use and then fixed for the life of the object,
        /// so a later settings change is not seen by this instance.
        /// </summary>
        private bool? _itemizedAllocAdjEnabled;
        private int? _prePayChargeAdjId;
        private int? _prePayCreditAdjId;
        private bool? _paymentAllocationsEnabled;

        protected bool GetItemizedAllocAdjEnabled()
        {
            if (!_itemizedAllocAdjEnabled.HasValue)
            {
                _itemizedAllocAdjEnabled = settingsService.IsItemizeAllocationOffsettingEnabled;
            }
            return _itemizedAllocAdjEnabled.Value;
        }

        protected int GetPrePayCreditAdjId()
        {
            if (!_prePayCreditAdjId.HasValue)
            {
                _prePayCreditAdjId = settingsService.DefaultAllocationCreditAdjustmentTypeId;
            }
            return _prePayCreditAdjId.Value;
        }

        /// <summary>
        /// Reads the charge adjustment type id, cached in _prePayChargeAdjId.
        /// </summary>
        protected int GetPrePayDebitAdjId()
        {
            if (!_prePayChargeAdjId.HasValue)
            {
                _prePayChargeAdjId = settingsService.DefaultAllocationChargeAdjustmentTypeId;
            }
            return _prePayChargeAdjId.Value;
        }

        protected bool GetPaymentAllocationsEnabled()
        {
            if (!_paymentAllocationsEnabled.HasValue)
            {
                _paymentAllocationsEnabled = settingsService.IsPrePaymentAllocationEnabled;
            }
            return _paymentAllocationsEnabled.Value;
        }
    }
}
