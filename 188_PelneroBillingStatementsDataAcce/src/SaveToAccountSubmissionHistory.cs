/*
 * Writes a submission-history trail for one statement run over a single connection opened and
 * closed in Execute. For each sent statement and each statement removed from the run, it inserts
 * one account submission record and then status records for its delivery channels. Removed
 * statements follow the same path as sent ones, but their note is the reason from
 * BillingStatement.GetSubmissionFailReason, while sent statements get an empty note. A statement
 * that fails is logged and skipped, so the run goes on. The response is false, with a message, if
 * any statement failed.
 */
using System;
using Pelnero.BillingStatements.Entities;
using Pelnero.BillingStatements.Entities.Daos;
using Pelnero.BillingStatements.Submission;
using Pelnero.Common.Entities;
using Rallato.PORep.Finance;
using Rallato.Persist.Common;
using Brivino.Logging;

namespace Pelnero.BillingStatements.DataAccess
{
    public class SaveToAccountSubmissionHistory : ISaveStatementService
    {
        private readonly IConnectionDao connectionDao;
        private readonly ISerializeStatementDao serializeStatementDao;
        private readonly ILog log = Logging.MakeLogger(typeof(SaveToAccountSubmissionHistory));

        public SaveToAccountSubmissionHistory(IConnectionDao connectionDao,
                                              ISerializeStatementDao serializeStatementDao)
        {
            this.connectionDao = connectionDao;
            this.serializeStatementDao = serializeStatementDao;
        }

        public string Name
        {
            get { return "Saving to Submission History"; }
        }

        public SaveStatementServicesResponse Execute(SaveStatementServicesRequest request, ISenderService senderService, IMultiStatusPresenter multiStatusPresenter)
        {
            IConnection connection = connectionDao.Get();
            connection.Open();

            // The progress entry counts both lists, since each statement from either loop
            // increments it once before its entry is written.
            var index = multiStatusPresenter.Add(Name, request.BillingStatements.Count + request.RemovedStatements.Count);

            var allOk = true;
            //create the time of day to ignore timezone offset
            var time = DateTime.Now.ToUniversalTime().TimeOfDay;

            foreach (var billingStatement in request.BillingStatements)
            {
                multiStatusPresenter.Increment(index);

                // The helper has already logged the exception, so this warning only adds which
                // statement failed.
                if (!CreateSubmissionHistoryEntry(billingStatement, request, time, senderService, string.Empty, connection))
                {
                    allOk = false;
                    log.Warn(string.Format("Create entry for billing statement failed. Reference [{0}]", billingStatement.ReferenceNumber));
                }
            }

            foreach (var removedStatement in request.RemovedStatements)
            {
                multiStatusPresenter.Increment(index);
                // A removed statement's note is its submission fail reason, so the history shows
                // why it was not sent.
                if (!CreateSubmissionHistoryEntry(removedStatement, request, time, senderService, BillingStatement.GetSubmissionFailReason(removedStatement), connection))
                {
                    allOk = false;
                    log.Warn(string.Format("Create entry for removed billing statement failed. PatientId [{0}]", removedStatement.PatientId));
                }
            }

            connection.Close();
            multiStatusPresenter.Close();

            var response = new SaveStatementServicesResponse { Result = allOk };

            // Message stays null on success; on failure callers get one generic message however
            // many statements failed, and the details are only in the log.
            response.Message = allOk ? null : new Brivino.Core.Entities.MessageDetails()
            {
                Message = "Error saving submission history entry for one or more guarantors."
            };

            return response;
        }

        /// <summary>
        /// Returns true only when the submission record and every status record for the statement
        /// were inserted. A statement with reference number 0 first gets a generated one, written
        /// back onto the statement so the submission record and its status records share it.
        /// </summary>
        private bool CreateSubmissionHistoryEntry(BillingStatement billingStatement, SaveStatementServicesRequest request,
                                                  TimeSpan time, ISenderService senderService, string reason,
                                                  IConnection connection)
        {
            if (billingStatement.ReferenceNumber == 0)
            {
                billingStatement.ReferenceNumber = ReferenceNumberGenerator.CreateReferenceId();
            }

            // The two inserts sit in separate try blocks, so the log tells whether the main record
            // or a status record failed; this method does not remove a submission record that was
            // already inserted when a later status insert fails.
            try
            {
                InsertAccountSubmissionRecord(billingStatement, request, time, senderService, reason, connection);
            }
            catch (Exception e)
            {
                log.Error("Error creating Account Submission Record", e);
                return false;
            }

            try
            {
                InsertEmailedStatusRecord(billingStatement, request, connection);
                InsertMailedStatusRecord(billingStatement, request, connection);
                InsertTextedStatusRecord(billingStatement, request, connection);
                InsertNotSentStatusRecord(billingStatement, request, connection);
                return true;
            }
            catch (Exception e)
            {
                log.Error("Error creating Account Submission Status Record", e);
            }

            return false;
        }

        /// <summary>
        /// Maps the statement onto one AccountSubmissionsRecord. All of this runs inside the
        /// caller's try, so a UserId that int.Parse cannot read, an exception from the sender
        /// lookup, or a serialization error fails only this statement. FormatId stores the
        /// statement type enum as a byte.
        /// </summary>
        private void InsertAccountSubmissionRecord(BillingStatement billingStatement, SaveStatementServicesRequest request, TimeSpan time,
            ISenderService senderService, String reason, IConnection connection)
        {
            var accountSubmissionRecord = new AccountSubmissionsRecord
            {
                SubmissionId = request.SubmissionId,
                SubmissionDate = billingStatement.ReportDate.Add(time),
                GuarId = billingStatement.PatientId,
                Billed = billingStatement.TotalPatientAmount,
                StatementRefNum = billingStatement.ReferenceNumber,
                QbAccountId = int.Parse(request.UserId),
                FormatId = (byte)request.StatementType,
                SenderId = senderService.Get(billingStatement.ProviderId).Id,
                Data = serializeStatementDao.SerializeStatement(billingStatement),
                Note = reason,
            };

            connection.InsertEntity(accountSubmissionRecord);
        }

        private void InsertNotSentStatusRecord(BillingStatement billingStatement,
            SaveStatementServicesRequest request, IConnection connection)
        {
            // Runs only when no channel flag is set, and then writes NotSent for all three channel
            // types, so every statement gets at least one status record.
            if (billingStatement.SendByMail == false && billingStatement.SendElectronically == false &&
                billingStatement.SendByText == false)
            {
                var accountSubmissionStatusRecord = BuildAccountSubmissionStatusRecord(billingStatement.ReferenceNumber, request.SubmissionId,
                    AccountSubmissionStatusType.Emailed, AccountSubmissionStatusCode.NotSent, "Not Sent");

                connection.InsertEntity(accountSubmissionStatusRecord);

                accountSubmissionStatusRecord = BuildAccountSubmissionStatusRecord(billingStatement.ReferenceNumber, request.SubmissionId,
                    AccountSubmissionStatusType.Mailed, AccountSubmissionStatusCode.NotSent, "Not Sent");

                connection.InsertEntity(accountSubmissionStatusRecord);

                accountSubmissionStatusRecord = BuildAccountSubmissionStatusRecord(billingStatement.ReferenceNumber, request.SubmissionId,
                    AccountSubmissionStatusType.Texted, AccountSubmissionStatusCode.NotSent, "Not Sent");

                connection.InsertEntity(accountSubmissionStatusRecord);
            }
        }

        private void InsertTextedStatusRecord(BillingStatement billingStatement,
            SaveStatementServicesRequest request, IConnection connection)
        {
            if (billingStatement.SendByText)
            {
                var accountSubmissionStatusRecord = BuildAccountSubmissionStatusRecord(billingStatement.ReferenceNumber, request.SubmissionId,
                    AccountSubmissionStatusType.Texted, AccountSubmissionStatusCode.Processing, "Sent");

                connection.InsertEntity(accountSubmissionStatusRecord);
            }
        }

        private static void InsertMailedStatusRecord(BillingStatement billingStatement,
            SaveStatementServicesRequest request, IConnection connection)
        {
            if (billingStatement.SendByMail)
            {
                var accountSubmissionStatusRecord = BuildAccountSubmissionStatusRecord(billingStatement.ReferenceNumber, request.SubmissionId,
                    AccountSubmissionStatusType.Mailed, AccountSubmissionStatusCode.Processing, "Sent");

                connection.InsertEntity(accountSubmissionStatusRecord);
            }
        }

        private static void InsertEmailedStatusRecord(BillingStatement billingStatement,
            SaveStatementServicesRequest request, IConnection connection)
        {
            // Electronic sending is recorded under the Emailed status type; each channel flag that
            // is set gives one Processing record with the message "Sent".
            if (billingStatement.SendElectronically)
            {
                var accountSubmissionStatusRecord = BuildAccountSubmissionStatusRecord(billingStatement.ReferenceNumber, request.SubmissionId,
                    AccountSubmissionStatusType.Emailed, AccountSubmissionStatusCode.Processing, "Sent");

                connection.InsertEntity(accountSubmissionStatusRecord);
            }
        }

        /// <summary>
        /// StatusDate is the UTC time when the record is built, unlike the submission date, which
        /// adds the run's shared time of day to the report date.
        /// </summary>
        private static AccountSubmissionStatusRecord BuildAccountSubmissionStatusRecord(
            long referenceNumber, int submissionId, AccountSubmissionStatusType statusType,
            AccountSubmissionStatusCode statusCode, string message)
        {
            return new AccountSubmissionStatusRecord
            {
                SubmissionId = submissionId,
                StatusType = (byte)statusType,
                StatementRefNum = referenceNumber,
                Status = (byte)statusCode,
                StatusDate = DateTime.Now.ToUniversalTime(),
                Message = message,
            };
        }
    }
}
