/*
 * Sends electronic billing statements when a command string asks for them, then reports the
 * outcome to the user for each saved statement request. Send checks the command, runs a
 * notification step and calls LaunchQuickBill, which loads the pending requests and passes them to
 * BuildBatchAndSubmit. That method opens one connection and shares it across all requests. It
 * marks every report NotSent, then for each request loads, trims and builds statements on a
 * background task before submitting them. The submission result sets the report's final status and
 * picks the dialog shown.
 */
namespace Pelnero.BillingStatements
{
    #region using statements

    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    using Pelnero.BillingStatements.Education;
    using Pelnero.BillingStatements.Entities;
    using Pelnero.BillingStatements.Entities.Daos;
    using Pelnero.BillingStatements.Entities.Requests;
    using Pelnero.BillingStatements.Entities.Responses;
    using Pelnero.BillingStatements.ErrorMessage;
    using Pelnero.BillingStatements.QuickBillUser;
    using Pelnero.BillingStatements.SuccessfullySentStatements;
    using Pelnero.BillingStatements.Submission;

    using Rallato.Common.QuickBill;
    using Rallato.PaymentSettings.Entities;
    using Rallato.Persist.Common;

    using Brivino.Core;
    using Brivino.Core.Entities;
    using Brivino.Logging;

    #endregion using statements

    /// <summary>
    /// Handles the electronic statement run; the shared statement list and display helpers it uses
    /// come from ElectronicBillingStatementsBaseUseCase.
    /// </summary>
    public class ElectronicBillingStatementsUseCase : ElectronicBillingStatementsBaseUseCase
    {
        #region constructors

        /// <summary>
        /// Only stores the collaborators; no work happens until Send is called.
        /// </summary>
        public ElectronicBillingStatementsUseCase(
            IBillingStatementsDao billingStatementsDao,
            IBillingStatementsRequestDao billingStatementsRequestDao,
            IMessagePresenter messagePresenter,
            IQuickBillAccountSettingsDao quickBillAccountSettingsDao,
            IStatementMessageDao statementMessageDao,
            IElectronicStatementUseCase electronicStatementUseCase,
            IErrorMessagePresenter errorMessagePresenter,
            IQuickBillSettingsService settingsService,
            IInsuranceEstimator insuranceEstimator,
            StatementsValidationUseCase statementsValidationUseCase,
            IConnectionDao connectionDao,
            IReportStatusDao reportStatusDao,
            IStatusPresenter statusPresenter,
            IStatementTypeService statementTypeService,
            SuccessfullySentStatementsUseCase successfullySentStatementsUseCase,
            IPaymentSettingsUseCase paymentSettingsUseCase)
        {
            this.billingStatementsDao = billingStatementsDao;
            this.billingStatementsRequestDao = billingStatementsRequestDao;
            this.messagePresenter = messagePresenter;
            this.quickBillAccountSettingsDao = quickBillAccountSettingsDao;
            this.statementMessageDao = statementMessageDao;
            this.electronicStatementUseCase = electronicStatementUseCase;
            this.errorMessagePresenter = errorMessagePresenter;
            this.settingsService = settingsService;
            this.insuranceEstimator = insuranceEstimator;
            this.statementsValidationUseCase = statementsValidationUseCase;
            this.connectionDao = connectionDao;
            this.reportStatusDao = reportStatusDao;
            this.statusPresenter = statusPresenter;
            this.statementTypeService = statementTypeService;
            this.successfullySentStatementsUseCase = successfullySentStatementsUseCase;
            this.paymentSettingsUseCase = paymentSettingsUseCase;
        }

        #endregion constructors

        #region methods

        /// <summary>
        /// Returns false without side effects when the command does not ask for electronic
        /// statements. Otherwise it returns true even when the run later fails, because
        /// LaunchQuickBill reports failures in dialogs rather than by throwing.
        /// </summary>
        public bool Send(string commands)
        {
            // The command is accepted only if it is non-blank and contains the marker checked by
            // IsQuickBillReportRequest.
            if (!IsQuickBillReportRequest(commands))
            {
                return false;
            }

            NotificationController.Factory.Make().Execute();
            LaunchQuickBill();

            return true;
        }

        #endregion methods

        /// <summary>
        /// Shared by the error paths of LaunchQuickBill and LoadAndBuildStatements.
        /// </summary>
        private readonly ILog _log = Logging.MakeLogger(typeof(ElectronicBillingStatementsUseCase));

        private const bool HandleByLegacyBillingStatements = false;

        private const bool HandleByNewWebservice = true;

        private const string UnableToGetProviderInformation = "Unable to get provider information.";

        /// <summary>
        /// Passed to ShowSettingsTab when the QuickBill settings are rejected during submission.
        /// </summary>
        private const int QuickBillAccountSettingsTab = 2;

        /// <summary>
        /// Loads all pending requests and runs the batch, turning any exception into an error
        /// dialog so none reaches Send.
        /// </summary>
        private void LaunchQuickBill()
        {
            try
            {
                var billingRequests = billingStatementsRequestDao.Load();

                BuildBatchAndSubmit(billingRequests);
            }
            catch (ElectronicBillingStatementsUseCaseException exception)
            {
                // ElectronicBillingStatementsUseCaseException carries a user-facing message, so
                // its text is shown as is.
                _log.Error(exception.Message, exception);
                messagePresenter.DisplayErrorMessage(
                    new MessageDetails { Title = BillingStatementErrorTitle, Message = exception.Message });
            }
            catch (Exception exception)
            {
                // Any other exception is logged with its details, but the user sees only the fixed
                // provider-information message.
                _log.Error(UnableToGetProviderInformation, exception);
                messagePresenter.DisplayErrorMessage(
                    new MessageDetails
                    {
                        Title = BillingStatementErrorTitle,
                        Message = UnableToGetProviderInformation
                    });
            }
        }

        /// <summary>
        /// The estimator is initialized before any statement is built and uninitialized after the
        /// loop. The one opened connection is reused for every status update, load and submission.
        /// </summary>
        private void BuildBatchAndSubmit(List<BillingStatementsRequest> billingStatementsRequests)
        {
            insuranceEstimator.Initialize();
            var connection = connectionDao.Get();
            connection.Open();

            // A single update request is created once and reused for every statement request;
            // ConfigureUpdateRequest overwrites its fields before each build.
            var updateBillingStatementRequest = InitializeUpdateBillingStatementRequest(connection);

            // Every report starts as NotSent, so one that is skipped or left unfinished keeps that
            // status.
            SetReportsToNotSent(billingStatementsRequests, connection);

            foreach (var billingStatementsRequest in billingStatementsRequests)
            {
                // Cleared per request so the count check below reflects only statements gathered
                // for the current request.
                billingStatementsAll.Clear();

                // When loading or building fails, LoadAndBuildStatements has already marked the
                // report Failed and shown errors, so the loop moves on.
                if (!LoadAndBuildStatements(billingStatementsRequest, connection, updateBillingStatementRequest))
                {
                    continue;
                }

                if (billingStatementsAll.Count > 0)
                {
                    SubmitAndSaveStatements(billingStatementsAll, billingStatementsRequest, connection);
                }
                else
                {
                    reportStatusDao.Set(ReportStatus.NotSent, billingStatementsRequest.ReportId, connection);
                    ShowStatementsNotFoundMessage();
                }
            }

            insuranceEstimator.UnInitialize();
            connection.Close();
        }

        /// <summary>
        /// Runs before any statement is loaded, so every listed report has a status even if
        /// processing stops early.
        /// </summary>
        private void SetReportsToNotSent(List<BillingStatementsRequest> billingStatementsRequests, IConnection connection)
        {
            foreach (var billingStatementsRequest in billingStatementsRequests)
            {
                reportStatusDao.Set(ReportStatus.NotSent, billingStatementsRequest.ReportId, connection);
            }
        }

        /// <summary>
        /// Maps the submission result to a report status and a message. Warning and
        /// StatementServiceError still count as Sent, Cancel leaves the report NotSent, and every
        /// error kind, including unlisted ones, marks it Failed.
        /// </summary>
        private void SubmitAndSaveStatements(List<BillingStatement> billingStatements, 
                                             BillingStatementsRequest billingStatementsRequest,
                                             IConnection connection)
        {
            try
            {
                var submitResponse = statementsValidationUseCase.SubmitAndSave(billingStatements, billingStatementsRequest, connection);

                switch (submitResponse.SubmissionResponseType)
                {
                    case SubmissionResponse.Success:
                        reportStatusDao.Set(ReportStatus.Sent, billingStatementsRequest.ReportId, connection);
                        DisplaySuccessfullySentDialog(billingStatementsRequest.ReportDate);
                        break;
                    case SubmissionResponse.Warning:
                        reportStatusDao.Set(ReportStatus.Sent, billingStatementsRequest.ReportId, connection);
                        // Only the first message is shown, so a Warning response needs at least
                        // one entry in MessageDetails.
                        messagePresenter.DisplayInfoMessage(submitResponse.MessageDetails[0]);
                        break;
                    case SubmissionResponse.Cancel:
                        reportStatusDao.Set(ReportStatus.NotSent, billingStatementsRequest.ReportId, connection);
                        break;
                    case SubmissionResponse.AccountError:
                    case SubmissionResponse.AuthenticationError:
                        reportStatusDao.Set(ReportStatus.Failed, billingStatementsRequest.ReportId, connection);
                        DisplayAccountError();
                        break;
                    case SubmissionResponse.ConnectionError:
                        reportStatusDao.Set(ReportStatus.Failed, billingStatementsRequest.ReportId, connection);
                        DisplayConnectionError();
                        break;
                    case SubmissionResponse.InternalServerError:
                        reportStatusDao.Set(ReportStatus.Failed, billingStatementsRequest.ReportId, connection);
                        DisplayInternalError();
                        break;
                    case SubmissionResponse.StatementServiceError:
                        reportStatusDao.Set(ReportStatus.Sent, billingStatementsRequest.ReportId, connection);
                        DisplayStatementServiceError(submitResponse);
                        break;
                    default:
                        reportStatusDao.Set(ReportStatus.Failed, billingStatementsRequest.ReportId, connection);
                        ShowErrors(submitResponse.MessageDetails);
                        break;
                }
            }
            catch (QuickBillSettingsNotValidException)
            {
                // Invalid settings are not counted as a failed send: the report stays NotSent and
                // the QuickBill account settings tab opens so they can be corrected.
                reportStatusDao.Set(ReportStatus.NotSent, billingStatementsRequest.ReportId, connection);
                paymentSettingsUseCase.ShowSettingsTab(QuickBillAccountSettingsTab);
            }
        }

        /// <summary>
        /// Returns true only when statements were loaded and built. On a false result from the
        /// build it marks the report Failed and shows the errors. The status dialog is shown on the
        /// calling thread while the work runs on a task.
        /// </summary>
        private bool LoadAndBuildStatements(BillingStatementsRequest billingStatementsRequest,
                                            IConnection connection,
                                            UpdateBillingStatementRequest updateBillingStatementRequest)
        {
            statusPresenter.Update("Gathering billing statements");

            // Assigned inside the task lambda through the closure; it is read only after Wait, so
            // the value set on the worker thread is visible here.
            List<BillingStatement> statements = null;

            try
            {
                // Initialize precedes StartNew so the presenter is ready before the task can call
                // Close.
                statusPresenter.Initialize();

                var buildStatementsTask = Task.Factory.StartNew(() =>
                {
                    try
                    {
                        // Loading must come first: LoadBillingStatements fills the pre-pay fields
                        // on the request that ConfigureUpdateRequest then copies into the update
                        // request.
                        statements = LoadBillingStatements(billingStatementsRequest, connection);

                        SetStatementFormat(billingStatementsRequest);
                        ConfigureUpdateRequest(updateBillingStatementRequest, billingStatementsRequest);

                        var result = BuildStatement(statements, updateBillingStatementRequest, connection);

                        // The task closes the status presenter on both the success and the failure
                        // path, which ends the Show call below.
                        statusPresenter.Close();
                        return result;
                    }
                    catch (Exception exception)
                    {
                        _log.Error("Failed to load billing statements", exception);
                        statusPresenter.Close();
                        // Exceptions inside the task are logged and turned into a false result, so
                        // the failure path below handles them the same as a failed build.
                        return false;
                    }
                });

                statusPresenter.Show();

                buildStatementsTask.Wait();

                if (buildStatementsTask.Result)
                {
                    return true;
                }

                reportStatusDao.Set(ReportStatus.Failed, billingStatementsRequest.ReportId, connection);
                // If loading threw, statements is still null when passed to BuildErrorList.
                ShowErrors(BuildErrorList(statements));
            }
            catch (AggregateException aggregateException)
            {
                // The lambda catches its own exceptions, so this path is reached only by an
                // exception the lambda does not handle.
                _log.Error("Error loading billing statements", aggregateException.InnerException);

                if(aggregateException.InnerException != null)
                {
                    // The inner exception is rethrown so that LaunchQuickBill's catch blocks see
                    // the original type and message rather than the AggregateException wrapper.
                    throw aggregateException.InnerException;
                }
            }

            return false;
        }

        private void SetStatementFormat(BillingStatementsRequest billingStatementsRequest)
        {
            // The format is stored on the request itself; ConfigureUpdateRequest does not copy it
            // into the update request.
            billingStatementsRequest.StatementFormat = statementTypeService.Execute(billingStatementsRequest);
        }

        /// <summary>
        /// The request is refreshed from the payment settings before the query, so the DAO sees the
        /// current pre-pay ids and flags.
        /// </summary>
        private  List<BillingStatement> LoadBillingStatements(BillingStatementsRequest billingStatementsRequest, IConnection connection)
        {
            UpdateTheBillingStatementRequest(billingStatementsRequest);

            var billingStatements =  billingStatementsDao.Load(billingStatementsRequest, connection);

            // In ASCII a space sorts before every letter and '~' after them, so these bounds cover
            // every name starting with a letter and no trimming by guarantor is done. Any other
            // bounds go through Trim, which may still leave the list unchanged.
            if (billingStatementsRequest.StartLastName.StartsWith(" ") && billingStatementsRequest.EndLastName.StartsWith("~"))
            {
                return billingStatements;
            }

            return Trim(billingStatements, billingStatementsRequest);
        }

        /// <summary>
        /// Cuts the list in place to the span between the first occurrence of the start guarantor
        /// and the last occurrence of the end guarantor, compared against PatientId. A zero id, or
        /// an id not found, leaves that end untouched. Example: PatientIds [5, 7, 9, 11] with start
        /// 7 and end 9 gives [7, 9].
        /// </summary>
        private List<BillingStatement> Trim(List<BillingStatement> billingStatements, BillingStatementsRequest billingStatementsRequest)
        {
            if (billingStatementsRequest.StartGuarantorId != 0)
            {
                for (var index = 0; index < billingStatements.Count; index++)
                {
                    if (billingStatements[index].PatientId == billingStatementsRequest.StartGuarantorId)
                    {
                        // A match at index 0 means nothing precedes it, so there is nothing to
                        // remove.
                        if (index <= 0)
                        {
                            break;
                        }
                        billingStatements.RemoveRange(0, index);
                        break;
                    }
                }
            }
            if (billingStatementsRequest.EndGuarantorId != 0)
            {
                for (int index = billingStatements.Count - 1; index >= 0; index--)
                {
                    if (billingStatements[index].PatientId == billingStatementsRequest.EndGuarantorId)
                    {
                        // A match at the last index means nothing follows it, so there is nothing
                        // to remove.
                        if (index >= billingStatements.Count - 1)
                        {
                            break;
                        }
                        // Removes everything after the match: with 4 items and a match at index 1,
                        // RemoveRange(2, 2) drops the last two.
                        billingStatements.RemoveRange(index + 1, billingStatements.Count - index - 1);
                        break;
                    }
                }
            }
            return billingStatements;
        }

        /// <summary>
        /// Matching is a case-sensitive substring test, so the marker counts anywhere in the
        /// command string; a null, empty or whitespace command is rejected.
        /// </summary>
        private static bool IsQuickBillReportRequest(string commands)
        {
            const string ElectronicBillingStatementsParameter = "eb_sel";

            return !string.IsNullOrWhiteSpace(commands) && commands.Contains(ElectronicBillingStatementsParameter);
        }

        /// <summary>
        /// Copies the filter, sort, aging and pre-pay options from the statement request onto the
        /// shared update request. It must run after UpdateTheBillingStatementRequest so the pre-pay
        /// values copied here are the refreshed ones.
        /// </summary>
        private void ConfigureUpdateRequest(UpdateBillingStatementRequest updateRequest, BillingStatementsRequest statementsRequest)
        {
            updateRequest.PrintInsuranceEstimate = statementsRequest.PrintInsuranceEstimate;
            updateRequest.SortByType = statementsRequest.SortType;
            updateRequest.ItemizeProcWithClaimPending = statementsRequest.ItemizeProcWithClaimPending;
            // The due date is derived here and not copied directly; see GetPaymentDueDate.
            updateRequest.PaymentDueDate = GetPaymentDueDate(statementsRequest);
            updateRequest.ExcludeEstPatPortionForClaimsPending = statementsRequest.ExcludeEstPatPortionForClaimsPending;
            updateRequest.PrintPaymentPlanAmtOrMinPayment = statementsRequest.PrintAgreedPaymentOrMinimumAmount;
            updateRequest.PrintDueDate = statementsRequest.PrintDueDate;
            updateRequest.StartLastName = statementsRequest.StartLastName;
            updateRequest.EndLastName = statementsRequest.EndLastName;
            updateRequest.StartFirstName = statementsRequest.StartFirstName;
            updateRequest.EndFirstName = statementsRequest.EndFirstName;
            updateRequest.StartMi = statementsRequest.StartMi;
            updateRequest.EndMi = statementsRequest.EndMi;
            updateRequest.SkipAccountsWithClaimPending = statementsRequest.SkipAccountsWithClaimPending;
            updateRequest.MinPatientPortion = statementsRequest.MinimumPatientPortion;
            updateRequest.IsPrePayAllocEnabled = statementsRequest.IsPrePayAllocEnabled;
            updateRequest.IsItemizeAllocAdjEnabled = statementsRequest.IsItemizeAllocAdjEnabled;
            updateRequest.PrePayCreditAdjustmentId = statementsRequest.PrePayCreditAdjId;
            updateRequest.PrePayDebitAdjustmentId = statementsRequest.PrePayDebitAdjId;
            updateRequest.OnlyForPaymentAgreementsOrPlans = statementsRequest.OnlyForPaymentAgreementsOrPlans;
            updateRequest.DoAgingGreaterThan30 = statementsRequest.DoAgingGreaterThan30;
            updateRequest.DoAgingGreaterThan60 = statementsRequest.DoAgingGreaterThan60;
            updateRequest.DoAgingGreaterThan90 = statementsRequest.DoAgingGreaterThan90;
            updateRequest.PrintCreditBalances = statementsRequest.PrintCreditBalances;
            updateRequest.MinimumBalanceToBill = statementsRequest.MinimumBalanceToBill;
            updateRequest.IncludePartiallyPaid = statementsRequest.IncludePartiallyPaid;
        }

        /// <summary>
        /// Overwrites any pre-pay values already on the request with the current settings.
        /// </summary>
        private void UpdateTheBillingStatementRequest(BillingStatementsRequest request)
        {      
            request.IsPrePayAllocEnabled = GetPaymentAllocationsEnabled();
            request.PrePayDebitAdjId = GetPrePayDebitAdjId();
            request.PrePayCreditAdjId = GetPrePayCreditAdjId();
            
            // Itemized allocation adjustments come from settings only when both adjustment ids are
            // configured; if either is missing, itemizing is forced on.
            if (PrePayCreditAndDebitIdsAreSet(request))
            {
                request.IsItemizeAllocAdjEnabled = GetItemizedAllocAdjEnabled();
            }
            else
            {
                request.IsItemizeAllocAdjEnabled = true;
            }
        }

        private static bool PrePayCreditAndDebitIdsAreSet(BillingStatementsRequest updateBillingStatementRequest)
        {
            // An id equal to its type's default value is treated as not configured.
            return updateBillingStatementRequest.PrePayCreditAdjId != default && updateBillingStatementRequest.PrePayDebitAdjId != default;
        }

        /// <summary>
        /// Adds NumberOfDays only when a due date is printed and the run is not limited to payment
        /// agreements or plans; otherwise it adds 0 days. The base date is StatementDate when it
        /// has been set past DateTime.MinValue, else ReportDate. Example: with a due date printed
        /// and NumberOfDays 30, the result is the statement date plus 30 days.
        /// </summary>
        private DateTime GetPaymentDueDate(BillingStatementsRequest billingStatementsRequest)
        {
            var dueDateDays = (billingStatementsRequest.PrintDueDate && !billingStatementsRequest.OnlyForPaymentAgreementsOrPlans) ?
                              billingStatementsRequest.NumberOfDays :
                              0;

            if (billingStatementsRequest.StatementDate > DateTime.MinValue)
            {
                return billingStatementsRequest.StatementDate.AddDays(dueDateDays);
            }
            return billingStatementsRequest.ReportDate.AddDays(dueDateDays);
        }
    }

    /// <summary>
    /// Its message is shown to the user unchanged by LaunchQuickBill, so it should hold
    /// user-readable text.
    /// </summary>
    internal class ElectronicBillingStatementsUseCaseException : Exception
    {
        public ElectronicBillingStatementsUseCaseException(string message) : base(message)
        { }
    }
}
