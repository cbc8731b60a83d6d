/*
 * Sends billing statements electronically for a chosen list of guarantors. It loads the request
 * for those IDs, opens one connection, and gathers and builds the statements on a background task
 * while a status dialog is shown. It then submits and saves them and turns the submission outcome
 * into one user message. The dependencies are set once in the constructor into fields this class
 * does not declare, and the estimator and connection are set up before loading and released after
 * submission returns. Failures reach the user as message dialogs rather than as exceptions to the
 * caller.
 */
using System;
using Pelnero.BillingStatements.Entities.Daos;
using Pelnero.BillingStatements.Entities.Requests;
using Pelnero.BillingStatements.ErrorMessage;
using Pelnero.BillingStatements.Submission;
using Pelnero.BillingStatements.SuccessfullySentStatements;
using Pelnero.BillingStatements.Education;
using Rallato.Shared.Legacy;
using Brivino.Core;
using Brivino.Core.Entities;
using Brivino.Logging;
using Rallato.Common.QuickBill;
using Pelnero.Common;
using Rallato.PaymentSettings.Entities;
using Pelnero.BillingStatements.Entities.Responses;
using Rallato.Persist.Common;
using System.Collections.Generic;
using System.Threading.Tasks;
using Pelnero.BillingStatements.Entities;
using Pelnero.BillingStatements.QuickBillUser;

namespace Pelnero.BillingStatements
{
	public class ElectronicOnlyBillingStatementsUseCase : ElectronicBillingStatementsBaseUseCase
	{
	    private readonly ILog _log = 
			Logging.MakeLogger(typeof (ElectronicOnlyBillingStatementsUseCase));

		/// <summary>
		/// Only stores each dependency in its field; no loading or connection work happens here.
		/// </summary>
		public ElectronicOnlyBillingStatementsUseCase(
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
			IConnectionDao connectionDao, IReportStatusDao reportStatusDao, IStatusPresenter statusPresenter,
            IStatementTypeService statementTypeService, SuccessfullySentStatementsUseCase successfullySentStatementsUseCase,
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

		/// <summary>
		/// Runs the notification controller first, then the whole QuickBill flow on the caller's
		/// thread, passing the ID list to the request DAO as given.
		/// </summary>
		public void SendForGuarantors(List<int> guarantorIds)
		{
			NotificationController.Factory.Make().Execute();
			LaunchQuickBill(guarantorIds);
		}

		/// <summary>
		/// Nothing escapes to the caller: a use-case exception shows its own message, and any other
		/// exception shows a fixed provider-information message under the same title.
		/// </summary>
		private void LaunchQuickBill(List<int> guarantorIds)
		{
			try
			{
				ListOfGuarantorsBillingStatementRequest billingStatementRequest = billingStatementsRequestDao.LoadRequestForListOfGuarantors(guarantorIds);
				Submit(billingStatementRequest);
			}
			catch (ElectronicBillingStatementsUseCaseException exception)
			{
				_log.Error(exception.Message, exception);
				messagePresenter.DisplayErrorMessage(new MessageDetails { Title = BillingStatementErrorTitle, Message = exception.Message });
			}
			catch (Exception exception)
			{
				_log.Error("Unable to get provider information.", exception);
				messagePresenter.DisplayErrorMessage(new MessageDetails { Title = BillingStatementErrorTitle, Message = "Unable to get provider information." });
			}
		}

		/// <summary>
		/// The teardown calls come after the inner Submit, so the estimator is uninitialized and
		/// the connection closed only when that call returns normally.
		/// </summary>
		private void Submit(ListOfGuarantorsBillingStatementRequest billingStatementRequest)
		{
			insuranceEstimator.Initialize();
			var connection = connectionDao.Get();
			connection.Open();

			Submit(billingStatementRequest, connection);

			insuranceEstimator.UnInitialize();
			connection.Close();
		}

		/// <summary>
		/// Creates the update request from the open connection first. Submission happens only when
		/// loading and building succeeded, and a successful build whose billingStatementsAll list
		/// is empty shows the not-found message instead.
		/// </summary>
		private void Submit(ListOfGuarantorsBillingStatementRequest billingStatementRequest, IConnection connection)
		{
			var updateBillingStatementRequest = InitializeUpdateBillingStatementRequest(connection);

			if (LoadAndBuildStatements(billingStatementRequest, connection, updateBillingStatementRequest))
            {
                if (billingStatementsAll.Count > 0)
                    SubmitAndSaveStatements(billingStatementsAll, billingStatementRequest, connection);
                else
                    ShowStatementsNotFoundMessage();
            }
		}

        /// <summary>
        /// Turns the response type into one dialog: authentication and account errors share the
        /// account dialog, and Cancel shows only the first message detail, so it expects at least
        /// one. Any type not listed goes to ShowErrors with all details.
        /// </summary>
        private void SubmitAndSaveStatements(List<BillingStatement> billingStatements, ListOfGuarantorsBillingStatementRequest billingStatementsRequest, IConnection connection)
        {
            try
            {
                var submissionServiceResponse =  statementsValidationUseCase.SubmitAndSave(billingStatements, billingStatementsRequest, connection);
                switch (submissionServiceResponse.SubmissionResponseType)
                {
                    case SubmissionResponse.Success:
                        DisplaySuccessfullySentDialog(billingStatementsRequest.ReportDate);
                        break;
                    case SubmissionResponse.Cancel:
                        messagePresenter.DisplayInfoMessage(submissionServiceResponse.MessageDetails[0]);
                        break;
                    case SubmissionResponse.AuthenticationError:
                    case SubmissionResponse.AccountError:
                        DisplayAccountError();
                        break;
                    case SubmissionResponse.ConnectionError:
                        DisplayConnectionError();
                        break;
                    case SubmissionResponse.InternalServerError:
                        DisplayInternalError();
                        break;
                    case SubmissionResponse.StatementServiceError:
                        DisplayStatementServiceError(submissionServiceResponse);
                        break;
                    case SubmissionResponse.Unknown:
                        // Unknown deliberately shows nothing here.
                        break;
                        default:
                            ShowErrors(submissionServiceResponse.MessageDetails);
                            break;
                }
            }
            catch (QuickBillSettingsNotValidException)
            {
                paymentSettingsUseCase.ShowSettingsTab(2);
            }
        }


        /// <summary>
        /// Returns true only when the background task both loaded and built statements. The task's
        /// steps run in a fixed order because ConfigureUpdateRequest copies pre-pay values that the
        /// load step writes onto the request. Exceptions inside the task are logged and become
        /// false, and errors are then built from whatever was loaded, which is still null if the
        /// load itself threw.
        /// </summary>
        private bool LoadAndBuildStatements(ListOfGuarantorsBillingStatementRequest billingStatementRequest, IConnection connection, UpdateBillingStatementRequest updateBillingStatementRequest)
        {
            statusPresenter.Update("Gathering billing statements");
            List<BillingStatement> statements = null;
            try
            {
                statusPresenter.Initialize();

                // Closes the status dialog from inside the task on both the success and the
                // failure path.
                var task = Task.Factory.StartNew(() =>
                {
                    try
                    {
                        statements = LoadBillingStatements(billingStatementRequest, connection);
                        SetStatementFormat(billingStatementRequest);
                        ConfigureUpdateRequest(updateBillingStatementRequest, billingStatementRequest);
                        var result = BuildStatement(statements, updateBillingStatementRequest, connection);
                        statusPresenter.Close();
                        return result;
                    }
                    catch (Exception exception)
                    {

                        _log.Error("Failed to load billing statements", exception);
                        statusPresenter.Close();
                    }
                    return false;
                });
                // Show is called after the task has started, and Wait then blocks until the task
                // finishes before its Result is read.
                statusPresenter.Show();
                task.Wait();
                if (task.Result)
                {
                    return true;
                }

                ShowErrors(BuildErrorList(statements));
            }
            catch (AggregateException e)
            {
                _log.Error("Error loading billing statements", e.InnerException);
                if (e.InnerException != null)
                {
                    throw e.InnerException;
                }
            }
            return false;
        }

        private void SetStatementFormat(ListOfGuarantorsBillingStatementRequest billingStatementsRequest)
        {
            // The statement type service chooses the format from the request, and the result is
            // stored back on the same request.
            billingStatementsRequest.StatementFormat = statementTypeService.Execute(billingStatementsRequest);
        }

        private List<BillingStatement> LoadBillingStatements(ListOfGuarantorsBillingStatementRequest billingStatementRequest, IConnection connection)
        {
            // Writes the pre-pay allocation settings onto the request before the DAO load, so the
            // load sees them.
            UpdateTheBillingStatementRequest(billingStatementRequest);
            var statements = billingStatementsDao.Load(billingStatementRequest, connection);

            return statements;
        }

		/// <summary>
		/// Copies filter, aging, pre-pay and printing options from the statements request to the
		/// update request, with a few renamed along the way (SortType to SortByType,
		/// MinimumPatientPortion to MinPatientPortion). Only PaymentDueDate is computed rather than
		/// copied.
		/// </summary>
		private void ConfigureUpdateRequest(UpdateBillingStatementRequest updateRequest, ListOfGuarantorsBillingStatementRequest statementsRequest)
		{
			updateRequest.PrintInsuranceEstimate = statementsRequest.PrintInsuranceEstimate;
			updateRequest.SortByType = statementsRequest.SortType;
			updateRequest.ItemizeProcWithClaimPending = statementsRequest.ItemizeProcWithClaimPending;
            updateRequest.PaymentDueDate = GetPaymentDueDate(statementsRequest);
		    updateRequest.ExcludeEstPatPortionForClaimsPending =
		        statementsRequest.ExcludeEstPatPortionForClaimsPending;
			updateRequest.PrintPaymentPlanAmtOrMinPayment =
				statementsRequest.PrintAgreedPaymentOrMinimumAmount;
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
		/// Itemized allocation adjustment follows the stored setting only when both pre-pay IDs are
		/// non-zero; if either is 0 it is forced to true. For example, credit ID 5 with debit ID 0
		/// gives true whatever the setting says.
		/// </summary>
		private void UpdateTheBillingStatementRequest(ListOfGuarantorsBillingStatementRequest request)
		{
			request.IsPrePayAllocEnabled = GetPaymentAllocationsEnabled();
			request.PrePayDebitAdjId = GetPrePayDebitAdjId();
			request.PrePayCreditAdjId = GetPrePayCreditAdjId();
			if (PrePayCreditAndDebitIdsAreSet(request))
			{
				request.IsItemizeAllocAdjEnabled = GetItemizedAllocAdjEnabled();
			}
			else
			{
				request.IsItemizeAllocAdjEnabled = true;
			}
		}

		private static bool PrePayCreditAndDebitIdsAreSet(ListOfGuarantorsBillingStatementRequest updateBillingStatementRequest)
		{
			return updateBillingStatementRequest.PrePayCreditAdjId != 0 && updateBillingStatementRequest.PrePayDebitAdjId != 0;
		}

        /// <summary>
        /// The base is the statement date, or the report date when the statement date is
        /// DateTime.MinValue. NumberOfDays is added only when due dates are printed and the run is
        /// not limited to agreements or plans. For example, with NumberOfDays 30 the result is
        /// statement date D plus 30, but with plans-only set it is D itself.
        /// </summary>
        private DateTime GetPaymentDueDate(ListOfGuarantorsBillingStatementRequest billingStatementsRequest)
        {
            int numberOfDays = billingStatementsRequest.PrintDueDate &&
                               !billingStatementsRequest.OnlyForPaymentAgreementsOrPlans
                ? billingStatementsRequest.NumberOfDays
                : 0;

            if (billingStatementsRequest.StatementDate > DateTime.MinValue)
                return billingStatementsRequest.StatementDate.AddDays(numberOfDays);

                return billingStatementsRequest.ReportDate.AddDays(numberOfDays);
        }
	}
}
