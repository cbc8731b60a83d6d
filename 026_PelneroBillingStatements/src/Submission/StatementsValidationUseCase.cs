/*
 * Sends a batch of billing statements after a verification prompt. Each statement's delivery
 * channels are first narrowed to what the chosen QuickBill account and the statement itself allow,
 * and statements left with no channel are dropped. The rest are submitted, and every save service
 * then runs in parallel. The send and save work runs on a background task while the multi-status
 * presenter is shown, and the calling thread waits for that task's response. The list passed in is
 * changed in place: flags are rewritten and unsendable statements are removed.
 */
using Pelnero.BillingStatements.Entities;
using Pelnero.BillingStatements.Entities.Daos;
using Pelnero.BillingStatements.Entities.Requests;
using Pelnero.BillingStatements.Entities.Responses;
using Pelnero.BillingStatements.VerifyStatements;
using Brivino.Core.Entities;
using Brivino.Core.UI;
using Brivino.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;


namespace Pelnero.BillingStatements.Submission
{
    public class StatementsValidationUseCase
    {
        private readonly Brivino.Logging.ILog log = Logging.MakeLogger(typeof(StatementsValidationUseCase));

        /// <summary>
        /// Each service runs once per successful submission, all at the same time, so a failure in
        /// one does not stop the others.
        /// </summary>
        private readonly IEnumerable<ISaveStatementService> saveStatementServices;
        private readonly BillingStatementsSubmissionService submissionService;
        private readonly ISenderService senderService;
        private readonly VerifyStatementsUseCase verifyStatementsUseCase;
        private readonly IQuickBillAccountSettingsDao quickBillAccountSettingsDao;
        private readonly IMultiStatusPresenter multiStatusPresenter;

        public StatementsValidationUseCase(ISaveStatementService[] saveStatementServices, BillingStatementsSubmissionService submissionService, ISenderService senderService, VerifyStatementsUseCase verifyStatementsUseCase, IQuickBillAccountSettingsDao quickBillAccountSettingsDao, IMultiStatusPresenter multiStatusPresenter)
        {
            this.saveStatementServices = saveStatementServices;
            this.submissionService = submissionService;
            this.senderService = senderService;
            this.verifyStatementsUseCase = verifyStatementsUseCase;
            this.quickBillAccountSettingsDao = quickBillAccountSettingsDao;
            this.multiStatusPresenter = multiStatusPresenter;
        }


        /// <summary>
        /// Returns Cancel if verification answers No; otherwise it returns the background task's
        /// response.
        /// </summary>
        public SubmissionServiceResponse SubmitAndSave(List<BillingStatement> billingStatements, BillingStatementsRequest request, Rallato.Persist.Common.IConnection connection)
        {
            VerifyStatementsResponse verifyStatementsResponse = verifyStatementsUseCase.Execute(billingStatements, request, connection);

            if (verifyStatementsResponse.Result == Brivino.Core.UI.BrivinoDialogResult.No)
            {
                return new SubmissionServiceResponse { SubmissionResponseType = Entities.Responses.SubmissionResponse.Cancel };
            }

            // If no stored account has this id, Find returns null; the first statement processed
            // then throws inside the task, and the catch turns that into the generic Error
            // response.
            var quickBillUser = GetQuickBillUserAccount(verifyStatementsResponse.QuickBillUserId);

            // Initialize runs on the calling thread before the task starts, so the presenter is
            // ready before save services are handed it.
            multiStatusPresenter.Initialize();

            var task = Task.Factory.StartNew(() =>
            {
                try
                {
                    // Must run before removal, because removal reads the flags this step clears.
                    SetForRemoval(billingStatements, quickBillUser);

                    var removedStatements = RemoveStatementsNotSelectedToBeSent(billingStatements);

                    // An empty list here means every statement lost all its channels, or none was
                    // passed in, so nothing is submitted.
                    if (billingStatements.Count > 0)
                    {
                        var response = submissionService.Execute(billingStatements, senderService, quickBillUser, request.ReportId.ToString(), request.StatementFormat);
                        // Any non-success submission response is returned as is, and no save
                        // services run.
                        if (response.SubmissionResponseType == Entities.Responses.SubmissionResponse.Success)
                        {
                            var saveRequest = new SaveStatementServicesRequest
                            {
                                BillingStatements = billingStatements,
                                RemovedStatements = removedStatements,
                                SubmissionId = response.SubmissionId,
                                UserId = quickBillUser.AccountId,
                                StatementType = request.StatementFormat
                            };

                            // From here on the caller sees the save outcome: Success if every save
                            // service succeeded, Warning otherwise.
                            response = SaveStatementServices(saveRequest);
                        }
                        return response;
                    }

                    // Each removed statement yields one message such as "<reason> for C, A" for
                    // LastName C and FirstName A; if the input list was empty, MessageDetails is
                    // empty too.
                    return new SubmissionServiceResponse
                    {
                        SubmissionResponseType = Entities.Responses.SubmissionResponse.Error,
                        MessageDetails = removedStatements.ConvertAll(x => new MessageDetails
                        {
                            Message = $"{BillingStatement.GetSubmissionFailReason(x)} for {x.LastName}, {x.FirstName}"
                        })
                    };
                }
                catch (Exception e)
                {
                    log.Error("Unknown send statement error", e);
                    // Exceptions from flagging, submitting or saving all end here, so the caller
                    // gets an Error response instead of the wait rethrowing.
                    return new SubmissionServiceResponse
                    {
                        SubmissionResponseType = Entities.Responses.SubmissionResponse.Error,
                        MessageDetails = new List<MessageDetails>
                        {
                            new MessageDetails
                            {
                                Message = "Unable to send statements.",
                                ActionStep = "Please try again later. If the problem persists, please contact support."
                            }
                        }
                    };
                }
                finally
                {
                    // Runs whether the work succeeded or threw, so the presenter is always closed.
                    multiStatusPresenter.Close();
                }
            });

            // Called only after the task has started, so the work runs while the presenter is
            // displayed.
            multiStatusPresenter.Show();

            // Blocks the calling thread until the background work, including the parallel saves,
            // has finished.
            task.Wait();

            return task.Result;
        }

        private static void SetForRemoval(List<BillingStatement> billingStatements, QuickBillAccount quickBillUser)
        {
            billingStatements.ForEach(s =>
            {
                // A channel stays on only if the account allows it, the statement asked for it and
                // the statement is valid for it; for example, an account with EstatementsEnabled
                // false clears SendElectronically for every statement.
                s.SendElectronically = quickBillUser.EstatementsEnabled && s.SendElectronically && s.IsValidForSendEmail();
                s.SendByMail = quickBillUser.MailedStatementsEnabled && s.SendByMail && s.IsValidForSendMail();
                // Text also needs consent at both levels: the account's TextConsentGiven and the
                // statement's PhoneTextConsent.
                s.SendByText = quickBillUser.TextStatementsEnabled && quickBillUser.TextConsentGiven && s.SendByText && s.PhoneTextConsent && s.IsValidForSendText();

                // Depends on the flags just computed: email is turned off whenever electronic
                // sending is off, and the mobile number is cleared whenever text sending is off.
                DoNotSendByEmail_IfSendElectronicallyIsOff(s);
                RemoveCellPhoneIfSendByTextIsOff(s);
            });
        }

        private static void DoNotSendByEmail_IfSendElectronicallyIsOff(BillingStatement s)
        {
            if (!s.SendElectronically)
            {
                s.SendByEmail = false;
            }
        }

        private static void RemoveCellPhoneIfSendByTextIsOff(BillingStatement s)
        {
            if (!s.SendByText)
            {
                s.Address.MobilePhone = null;
            }
        }

        private QuickBillAccount GetQuickBillUserAccount(string quickBillUserId)
        {
            return quickBillAccountSettingsDao.Load().QuickBillAccounts.Find(m => m.AccountId == quickBillUserId);
        }

         /// <summary>
         /// Walks backward so that RemoveAt never shifts an index still to be visited; for [A, B,
         /// C] where A and C have no channel, the list becomes [B] and the removed list is [C, A].
         /// </summary>
         private List<BillingStatement> RemoveStatementsNotSelectedToBeSent(List<BillingStatement> billingStatements)
        {
            List<BillingStatement> removedStatements = new List<BillingStatement>();
            for (int i = billingStatements.Count - 1; i >= 0; i--)
            {
                var billingStatement = billingStatements[i];
                if (!billingStatement.SendElectronically && !billingStatement.SendByMail && !billingStatement.SendByText)
                {
                    billingStatements.RemoveAt(i);
                    removedStatements.Add(billingStatement);
                }
            }
            return removedStatements;
        }

        /// <summary>
        /// Runs every save service concurrently and waits for all of them; any failure or exception
        /// turns the result into Warning with collected messages.
        /// </summary>
        private SubmissionServiceResponse SaveStatementServices(SaveStatementServicesRequest saveStatementServicesRequest)
        {
            var success = true;
            // Starts with a summary header, so a Warning always carries that header first,
            // followed by one message per failing service.
            List<MessageDetails> listOfMessageDetails = SetInitialErrorMessage();

            var tasksToExecute = new List<Task>(saveStatementServices.Count());

            foreach (var statementService in saveStatementServices)
            {
                // Each iteration gets its own statementService variable, so every task calls a
                // different service.
                tasksToExecute.Add(new TaskFactory().StartNew(() =>
                    {
                        try
                        {
                            SaveStatementServicesResponse saveStatementServicesResponse = statementService.Execute(saveStatementServicesRequest, senderService, multiStatusPresenter);

                            if (!saveStatementServicesResponse.Result)
                            {
                                // One lock guards both the shared list, which is not thread-safe,
                                // and the success flag written by several tasks.
                                lock (listOfMessageDetails)
                                {
                                    success = false;
                                    listOfMessageDetails.Add(saveStatementServicesResponse.Message);
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            log.Error($"{statementService.Name} encountered an error.", e);
                            lock (listOfMessageDetails)
                            {
                                success = false;
                                listOfMessageDetails.Add(new MessageDetails { Message = $"{statementService.Name} encountered an error." });
                            }
                        }
                    }));
            }

            Task.WaitAll(tasksToExecute.ToArray());

            // For example, with three services where one returns Result false, the response is
            // Warning with two details: the header and that service's message.
            if (!success)
            {
                return new SubmissionServiceResponse { SubmissionResponseType = Entities.Responses.SubmissionResponse.Warning, MessageDetails = listOfMessageDetails };
            }

            return new SubmissionServiceResponse { SubmissionResponseType = Entities.Responses.SubmissionResponse.Success };
        }

        private static List<MessageDetails> SetInitialErrorMessage()
        {
            return new List<MessageDetails>
            {
                new MessageDetails
                {
                    Title = "QuickBill",
                    Message = $"Your statements have been successfully sent, but billing statement information for this electronic submission could not be added for one or more guarantors.",
                    ActionStep = "Please review the Submission History for details on this submission.\r\n\r\nFor details please see the Pelnero log file.\r\n\r\n"
                }
            };
        }
    }
}
