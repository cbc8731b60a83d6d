/*
 * Submits a batch of billing statements to the QuickBill service and turns its reply into a
 * SubmissionServiceResponse. Execute resets the per-call grouping state and refuses to send while
 * the tutor DAO reports tutor mode. It then stores the sender service, groups statements by sender
 * name, and wraps them with card, colour and format settings into one request. The status code of
 * the reply picks a response builder, and the error builders log details first. Exceptions inside
 * Execute become connection-error or generic-error responses, so Execute reports failures through
 * its return value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelnero.BillingStatements.Entities;
using Pelnero.BillingStatements.Entities.Daos;
using Pelnero.BillingStatements.Entities.Responses;
using Pelnero.BillingStatements.Entities.Responses.QuickBillService;
using Pelnero.BillingStatements.Entities.Submission;
using Pelnero.BillingStatements.Entities.Requests;
using Brivino.Core.Entities;
using Brivino.Logging;
using Brivino.Pos.Entities;

namespace Pelnero.BillingStatements.Submission
{
    public class BillingStatementsSubmissionService
    {
        private readonly IQuickBillService quickBillService;
        private readonly ITutorDao tutorDao;
        /// <summary>
        /// Not readonly: Execute sets it on every call and GetStatementGroup reads it while
        /// grouping, so it must be assigned before the statements are built.
        /// </summary>
        private ISenderService senderService;
        /// <summary>
        /// Maps sender name to group. Initialize rebuilds it at the start of every Execute so that
        /// groups from an earlier batch are not resubmitted.
        /// </summary>
        private Dictionary<string, StatementGroup> statementGroups;
        private readonly ILog log = Logging.MakeLogger(typeof (BillingStatementsSubmissionService));

        public BillingStatementsSubmissionService(IQuickBillService quickBillService, ITutorDao tutorDao)
        {
            this.quickBillService = quickBillService;
            this.tutorDao = tutorDao;
        }

        public SubmissionServiceResponse Execute(List<BillingStatement> billingStatements, ISenderService senderService, QuickBillAccount quickBillAccount, string reportId,
            StatementType statementFormat)
        {
            try
            {
                // Reset per call, because the grouping below only adds to whatever this map
                // already holds.
                Initialize();

                // In tutor mode nothing is sent, and the caller gets an Error response carrying
                // the sample-database message.
                if (tutorDao.InTutorMode())
                {
                    return BuildTutorErrorResponse();
                }

                this.senderService = senderService;

                var submission = BuildBillingStatements(billingStatements, quickBillAccount, reportId, statementFormat);

                var request = new SubmitBillingStatementsRequest
                {
                    AccountId = quickBillAccount.AccountId,
                    BillingStatementsSubmission = submission,
                    Password = quickBillAccount.Password

                };

                var response = quickBillService.SubmitBillingStatements(request);

                // Status codes are compared as strings. "202" is success with the submission id,
                // "400" returns the service's own error list, "401" is an authentication error,
                // and "403" and "501" are account errors. Every other code, including other 2xx
                // values, becomes an internal server error.
                switch (response.statusCode)
                {
                    case "202":
                        log.Info(string.Format("QuickBill Submission Successful [{0}]", response.data.submissionId));
                        return BuildSuccessResponse(response.data.submissionId);
                    case "400":
                        return BuildErrorResponse(response);
                    case "401":
                        return BuildAuthenticationErrorResponse(response);
                    case "403":
                    case "501":
                        return BuildAccountErrorResponse(response);
                    default:
                        return BuildInternalServerErrorResponse(response);
                }

            }
            catch (QuickBillServiceException)
            {
                 // A QuickBillServiceException maps to ConnectionError with no message details.
                 return BuildConnectionErrorResponse();
            }
            catch (Exception ex)
            {
                // Any other exception goes here, whether it was raised by grouping, by conversion
                // or while reading the reply, and it yields an Error response with one generic
                // message.
                return BuildGenericErrorResponse(ex);
            }
        }

        private void Initialize()
        {
            statementGroups = new Dictionary<string, StatementGroup>();
        }

        private static SubmissionServiceResponse BuildTutorErrorResponse()
        {
            return new SubmissionServiceResponse
            {
                MessageDetails = new List<MessageDetails>{
                    new MessageDetails
                    {
                        Message = "Pelnero is currently connected to the Sample Database. Statements cannot be sent while in the Sample Database.",
                        ActionStep = "To reconnect to your live database close all Pelnero modules and restart Pelnero."
                    }},
                SubmissionResponseType = SubmissionResponse.Error
            };
        }

        /// <summary>
        /// StatementFormat is sent as the enum member's name through the "G" format. The colour
        /// comes from the account, not from each statement.
        /// </summary>
        private Entities.Submission.BillingStatements BuildBillingStatements(List<BillingStatement> billingStatements,QuickBillAccount quickBillAccount, string reportId,  StatementType statementFormat)
        {
            return new Entities.Submission.BillingStatements
            {
                AcceptedCreditCards = CreateAcceptedCreditCards(quickBillAccount),
                CorrelationId = reportId,
                StatementColor = quickBillAccount.Color,
                StatementGroup = CreateStatementGroups(billingStatements),
                StatementFormat = statementFormat.ToString("G")
            };
        }

        /// <summary>
        /// Example: three statements whose providers resolve to senders named P, P and Q yield two
        /// groups, one holding two statements and one holding one.
        /// </summary>
        private List<StatementGroup> CreateStatementGroups(List<BillingStatement> billingStatements)
        {
            foreach (var billingStatement in billingStatements)
            {
                var statementGroup = GetStatementGroup(billingStatement.ProviderId);
                statementGroup.Statements.Add(ConvertToStatementSubmission(billingStatement));
            }
            return statementGroups.Values.ToList();
        }

        private static Statement ConvertToStatementSubmission(BillingStatement billingStatement)
        {
            return SubmissionConverter.Execute(billingStatement);
        }

        /// <summary>
        /// Groups are keyed by sender name, not by provider id. Providers whose senders share a
        /// name, such as several falling back to the practice sender, end up in one group, and that
        /// group keeps the sender from the first statement seen.
        /// </summary>
        private StatementGroup GetStatementGroup(string providerId)
        {
            var senderSubmission = ConvertToSenderSubmission(senderService.Get(providerId));
            var name = senderSubmission.Name;
            if (!statementGroups.ContainsKey(name))
            {
                statementGroups.Add(name, new StatementGroup { Sender = senderSubmission });
            }
            return statementGroups[name];
        }

        private static SenderSubmission ConvertToSenderSubmission(Sender sender)
        {
            return new SenderSubmission(sender)
            {
                Address = new AddressSubmission(sender.Address)
            };
        }

        private SubmissionServiceResponse BuildGenericErrorResponse(Exception ex)
        {
            // The same text is logged and shown whatever exception reached the generic catch, and
            // the exception itself is attached to the log entry.
            log.Error("Unable to deserialize response from QuickBill Endpoint.", ex);
            return new SubmissionServiceResponse
            {
                SubmissionResponseType = SubmissionResponse.Error,
                MessageDetails = new List<MessageDetails>
                {
                    new MessageDetails
                    {
                        Title = BrivinoProductFactory.ApplicationName,
                        Message = "Unable to deserialize response from QuickBill Endpoint."
                    }
                }
            };
        }

        private SubmissionServiceResponse BuildConnectionErrorResponse()
        {
            log.Error("Unable to connect to QuickBill Server");
            return new SubmissionServiceResponse
            {
                SubmissionResponseType = SubmissionResponse.ConnectionError
            };
        }

        private SubmissionServiceResponse BuildAccountErrorResponse(ServiceResponse response)
        {
            LogErrors(response);
            return new SubmissionServiceResponse
            {
                SubmissionResponseType = SubmissionResponse.AccountError
            };
        }

        private SubmissionServiceResponse BuildAuthenticationErrorResponse(ServiceResponse response)
        {
            LogErrors(response);
            return new SubmissionServiceResponse
            {
                SubmissionResponseType = SubmissionResponse.AuthenticationError
            };
        }

        private SubmissionServiceResponse BuildInternalServerErrorResponse(ServiceResponse response)
        {
            LogErrors(response);
            return new SubmissionServiceResponse
            {
                SubmissionResponseType = SubmissionResponse.InternalServerError
            };
        }

        private SubmissionServiceResponse BuildErrorResponse(ServiceResponse response)
        {
            LogErrors(response);
            return new SubmissionServiceResponse
            {
                SubmissionResponseType = SubmissionResponse.Error,
                MessageDetails = BuildErrors(response)
            };
        }

        /// <summary>
        /// Logs the status code at error level, then the correlation id and each returned error at
        /// info level. response.meta must be non-null. If errors is null, only the first two lines
        /// are written.
        /// </summary>
        private void LogErrors(ServiceResponse response)
        {
            var errors = response.errors;

            log.Error("Submission Service Execute Error: " + response.statusCode);
            log.Info("  correlationId: " + response.meta.correlationId);

            if(errors == null) return;

            foreach (var error in errors)
            {
                log.Info("--code: " + error.code);
                log.Info("--  title: " + error.title);
                log.Info("--  description: " + error.description);
                log.Info("--  source: " + error.source);
                log.Info("------");
            }
        }

        /// <summary>
        /// Each service error becomes one message, with its title as Message and its description as
        /// ActionStep, in the order the service returned them.
        /// </summary>
        private List<MessageDetails> BuildErrors(ServiceResponse response)
        {
            return new List<MessageDetails>(response.errors.ConvertAll(
                e => new MessageDetails { Message = e.title, ActionStep = e.description }).ToArray());
        }

        private SubmissionServiceResponse BuildSuccessResponse(int submissionId)
        {
            return new SubmissionServiceResponse
            {
                SubmissionResponseType = SubmissionResponse.Success,
                SubmissionId = submissionId
            };
        }

        /// <summary>
        /// Copies the account's four card flags onto the submission's accepted-card block.
        /// </summary>
        private static AcceptedCreditCards CreateAcceptedCreditCards(QuickBillAccount account)
        {
            return new AcceptedCreditCards
            {
                AmericanExpress = account.Amex,
                Discover = account.Discover,
                MasterCard = account.Mastercard,
                VISA = account.Visa
            };
        }
    }
}
