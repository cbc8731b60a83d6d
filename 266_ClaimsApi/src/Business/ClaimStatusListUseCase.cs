/*
 * Carries out claim-status reads and writes against IClaimStatusDao. Execute loads a claim's
 * statuses, the provider and staff list and the claim record, then pushes them through
 * ClaimStatusListPresenter to the view. The save, delete and date-change methods write claim
 * fields and status notes. Each write method takes an optional connection. CheckOpenConnection
 * opens it and begins a transaction only if it is closed, and CheckCloseConnection commits or
 * rolls back and closes it only in that same case, guided by the result's wasSuccessful flag. A
 * caller that passes an already open connection can therefore group several of these calls and
 * keeps ownership of the commit.
 */
using ClaimsApi.Dao_Interfaces.ClaimStatus;
using ClaimsApi.Dto.ClaimStatus;
using Pelnero.Common.DataAccess;
using Rallato.Common.Claims;
using Rallato.Persist.Common;
using Brivino.Core;
using Brivino.Core.Entities;
using System;
using System.Collections.Generic;
using ClaimsApi.Business_Interfaces;

namespace ClaimsApi.Business
{
    public partial class ClaimStatusListUseCase
    {
        private readonly IClaimStatusDao claimStatusDao;
        private readonly IConnectionDao connectionDao;
        /// <summary>
        /// Passed to each presenter that Execute creates; the use case never calls the view
        /// directly.
        /// </summary>
        private readonly IClaimStatusListView claimStatusListView;
        /// <summary>
        /// Only SaveNewNote reports failures through this; the other methods report only through
        /// their return values.
        /// </summary>
        private readonly IMessagePresenter messagePresenter;
        /// <summary>
        /// Supplies the logged-in user id that becomes the default provider in the add-note form.
        /// </summary>
        private readonly IPasswordCheckService passwordCheckService;

        public ClaimStatusListUseCase(IClaimStatusDao claimStatusDao, IConnectionDao connectionDao,
            IClaimStatusListView claimStatusListView, IMessagePresenter messagePresenter, IPasswordCheckService passwordCheckService)
        {
            this.claimStatusDao = claimStatusDao;
            this.connectionDao = connectionDao;
            this.claimStatusListView = claimStatusListView;
            this.messagePresenter = messagePresenter;
            this.passwordCheckService = passwordCheckService;
        }

        public void Execute(int claimId)
        {
            // Only ArgumentOutOfRangeException is absorbed: the view then gets an empty status
            // list with IsInError set. Any other exception from Load, or from the two loads below,
            // propagates.
            bool isinError = false;
            var claimStatusInfoDtos = new List<ClaimStatusInfoDto>();
            try
            { claimStatusInfoDtos = claimStatusDao.Load(claimId, connectionDao.Get()); }
            catch (ArgumentOutOfRangeException)
            { isinError = true; }
            var providerStaffList = claimStatusDao.LoadProviderStaffList();
            // No transaction is opened for these reads.
            var claim = claimStatusDao.GetClaimRecordInformation(claimId, connectionDao.Get());

            var claimStatusListModel = new ClaimStatusListModel
            {
                Statuses = claimStatusInfoDtos,
                IsInError = isinError,
                ProvidersAndStaff = providerStaffList,
                LoggedInProvider = passwordCheckService.GetLoggedUserId(),
                ClaimId = claimId,
                IsClaimPartiallyPaid = claim.PartialPaidFlag,
                ClaimDate = claim.DateOfClaim,
                SentDate = claim.DateSent,
                ProcDate = claim.DateOfNewestProc,
                ClaimHasPayment = claim.ClaimHasPayment
            };
            var presenter = new ClaimStatusListPresenter(claimStatusListView);
            presenter.View(claimStatusListModel);
        }

        public bool DeleteClaimStatusLinkAndNote(int linkId)
        {
            // Uses connectionDao.Get() directly without CheckOpenConnection, so no transaction is
            // begun or committed here.
            return claimStatusDao.DeleteClaimStatusLinkAndNote(linkId,connectionDao.Get());
        }

        public ClaimStatusNoteInfoDto SaveClaimPaymentStatusWithUserEnteredNoteToClaimAndToClaimStatusNoteAndLink(int claimid,
            bool partialPaid,
            String userNote,
            IConnection connection = null)
        {
            ClaimStatusNoteInfoDto infoDto = null;
            int newPaidAmount = 0;
            EClaimSentStatus claimStatusToSave = EClaimSentStatus.PartiallyPaid;
            int balance = 0;
            string oldPartialPaidAmount = string.Empty;
            string oldPartialPaidText = string.Empty;

            // A missing connection is taken from connectionDao. Whether it is already open decides
            // who commits.
            if (connection == null)
                connection = connectionDao.Get();
            var transactionWasInsideaTransaction = CheckOpenConnection(connection);
            var currentClaimData = claimStatusDao.GetClaimRecordInformation(claimid, connection);
            // The helper fills newPaidAmount, claimStatusToSave, balance and oldPartialPaidAmount
            // from the current record. Its return value is not used here, so the update below runs
            // regardless.
            GetPartialPaidChangeClaimStatusNoteAndLinkInfo(
                partialPaid,
                ref newPaidAmount,
                ref claimStatusToSave,
                ref balance, 
                ref oldPartialPaidAmount,
                currentClaimData);

            // partialPaid is stored as 1 or 0.
            var result = claimStatusDao.UpdateClaimWithPartialPaidClaimStatus(claimid, newPaidAmount, partialPaid ? 1 : 0, balance, connection);
            if (result)
            {
                // Example: oldPartialPaidAmount "150" and userNote "check received" give "150 -
                // check received". With a blank amount the note is just userNote, or "" when
                // userNote is null.
                var noteString = oldPartialPaidAmount.Trim().Length > 0
                    ? oldPartialPaidAmount + " - " + userNote
                    : userNote ?? "";
                // oldPartialPaidText is never assigned, so an empty string goes into the parameter
                // that SaveNewNote fills with the creator.
                infoDto = claimStatusDao.SaveClaimStatusNote(claimid, claimStatusToSave, ESentClaimType.ClaimStatus, DateTime.Now, noteString, oldPartialPaidText, connection);
            }
            else
            {
                infoDto = new ClaimStatusNoteInfoDto { wasSuccessful = false };
            }

            // The note save's wasSuccessful, or false when the claim update failed, picks commit
            // or rollback.
            CheckCloseConnection(transactionWasInsideaTransaction, infoDto.wasSuccessful, connection);
            return infoDto;
        }

        public ClaimStatusNoteInfoDto SavePartialPaidChangeToClaimAndToClaimStatusNoteAndLink(int claimid,
            bool partialPaid,
            IConnection connection = null)
        {
            int newPaidAmount = 0;
            EClaimSentStatus claimStatusToSave = EClaimSentStatus.PartiallyPaid;
            int balance = 0;
            string oldPartialPaidAmount = string.Empty;
            string oldPartialPaidText = string.Empty;
            // Starts as a failure, so a false helper result or a failed update both lead to a
            // rollback without further code.
            ClaimStatusNoteInfoDto infoDto = new ClaimStatusNoteInfoDto { wasSuccessful = false }; ;
            if (connection == null)
                connection = connectionDao.Get();
            var transactionWasInsideaTransaction = CheckOpenConnection(connection);
            var currentClaimData = claimStatusDao.GetClaimRecordInformation(claimid, connection);
            if (GetPartialPaidChangeClaimStatusNoteAndLinkInfo(
                        partialPaid,
                        ref newPaidAmount,
                        ref claimStatusToSave,
                        ref balance,
                        ref oldPartialPaidAmount,
                        currentClaimData))
            {
                var result = claimStatusDao.UpdateClaimWithPartialPaidClaimStatus(claimid, newPaidAmount, partialPaid ? 1 : 0, balance, connection);
                if (result)
                {
                    // The note text is the old partial-paid amount produced by the helper.
                    infoDto = claimStatusDao.SaveClaimStatusNote(claimid, claimStatusToSave, ESentClaimType.ClaimStatus, DateTime.Now, oldPartialPaidAmount, oldPartialPaidText, connection);
                }
            }
            CheckCloseConnection(transactionWasInsideaTransaction, infoDto.wasSuccessful, connection);
            return infoDto;
        }

        /// <summary>
        /// Writes only the status note. The claim record is not updated, so the newPaidAmount and
        /// balance the helper computes are not stored.
        /// </summary>
        public ClaimStatusNoteInfoDto SavePartialPaidChangeToClaimStatusNoteAndLink(int claimid, bool partialPaid, IConnection connection = null)
        {
            int newPaidAmount = 0;
            EClaimSentStatus claimStatusToSave = EClaimSentStatus.PartiallyPaid;
            int balance = 0;
            string oldPartialPaidAmount = string.Empty;
            string oldPartialPaidText = string.Empty;
            if (connection == null)
                connection = connectionDao.Get();
            ClaimStatusNoteInfoDto infoDto;
            var transactionWasInsideaTransaction = CheckOpenConnection(connection);
            var currentClaimData = claimStatusDao.GetClaimRecordInformation(claimid, connection);
            if (GetPartialPaidChangeClaimStatusNoteAndLinkInfo(
                partialPaid,
                ref newPaidAmount,
                ref claimStatusToSave, 
                ref balance, 
                ref oldPartialPaidAmount,
                currentClaimData))
                {
                var result = claimStatusDao.SaveClaimStatusNote(claimid, claimStatusToSave, ESentClaimType.ClaimStatus, DateTime.Now, oldPartialPaidAmount, oldPartialPaidText, connection);
                infoDto = result;
            }
            else
            {
                infoDto = new ClaimStatusNoteInfoDto { wasSuccessful = false };
            }
            CheckCloseConnection(transactionWasInsideaTransaction, infoDto.wasSuccessful, connection);
            return infoDto;
        }
        
        public ClaimStatusNoteInfoDto SaveNewNote(int claimid, EClaimSentStatus noteStatus, ESentClaimType claimType, String note, String creator, IConnection connection = null)
        { 
            if (connection == null)
                connection = connectionDao.Get();
            ClaimStatusNoteInfoDto response;
            var transactionWasInsideaTransaction = CheckOpenConnection(connection);
            response = claimStatusDao.SaveClaimStatusNote(claimid, noteStatus, claimType, DateTime.Now, note, creator, connection);
            // The transaction is settled before the error message is shown, so the connection is
            // already closed when it appears.
            CheckCloseConnection(transactionWasInsideaTransaction, response.wasSuccessful, connection);
            if (!response.wasSuccessful)
            {
                messagePresenter.DisplayErrorMessage(
                    new MessageDetails
                    {
                        Message = "An error occurred while trying to save a Claim Status.",
                        ActionStep = "Please correct input and try again.",
                        Title = "Error"
                    });
            }
            return response;
        }

        public ClaimStatusNoteInfoDto ChangeSentDate(int claimId, DateTime? newSentDate, IConnection connection = null)
        {
            if (connection == null)
                connection = connectionDao.Get();
            var transactionWasInsideaTransaction = CheckOpenConnection(connection);
            var currentClaimData = claimStatusDao.GetClaimRecordInformation(claimId, connection);
            // Rejects four cases: a failed record load, a date equal to the stored one (two nulls
            // count as equal), a real date before the newest procedure date, and any date after
            // today. A null date passes the range checks because lifted comparisons with null are
            // false. DateTime.MinValue skips the procedure-date check.
            if (!currentClaimData.Successful || Equals(newSentDate, currentClaimData.DateSent)
                || (!DateTime.MinValue.Equals(newSentDate) && newSentDate < currentClaimData.DateOfNewestProc)
                || newSentDate > DateTime.Today)
            {
                CheckCloseConnection(transactionWasInsideaTransaction, false, connection);
                return new ClaimStatusNoteInfoDto { wasSuccessful = false };
            }
            // The create date is kept unless the new sent date is earlier. Example: a claim
            // created on day D with its newest procedure on D-5 and a new sent date of D-2 passes
            // validation; DateOfClaim is later, so both dates become D-2 and the note says so.
            DateTime newCreateDate = currentClaimData.DateOfClaim;
            // {newSentDate:d} formats as the current culture's short date.
            var noteString = $"The sent date was user modified to {newSentDate:d}";
            // MinValue is treated like null for the note text.
            if (!newSentDate.HasValue || newSentDate.Equals(DateTime.MinValue))
            {
                noteString = "The sent date was cleared by the user.";
            }
            else if (currentClaimData.DateOfClaim > newSentDate)
            {
                newCreateDate = newSentDate.Value;
                noteString = $"The sent date and create date was user modified to {newSentDate:d}";
            }
            bool dateChanged;
            var result = new ClaimStatusNoteInfoDto { wasSuccessful = false };
            // Only a null date goes through ChangeClaimDatesAndStatus, which resets the status to
            // EClaimStatus.None; MinValue still takes the ChangeClaimDates branch.
            if (newSentDate.HasValue)
            {
                dateChanged = claimStatusDao.ChangeClaimDates(claimId, newCreateDate, newSentDate, connection);
            }
            else
            {
                dateChanged = claimStatusDao.ChangeClaimDatesAndStatus(claimId, EClaimStatus.None, newCreateDate,newSentDate, connection);
            }
            if (dateChanged)
            {
                // The note is saved only when the date change succeeded. Otherwise result stays
                // failed and the transaction is rolled back if it was opened here.
                result = claimStatusDao.SaveClaimStatusNote(claimId, EClaimSentStatus.ClaimSentDateUpdated, ESentClaimType.ClaimStatus, DateTime.Now, noteString, string.Empty, connection);
            }
            CheckCloseConnection(transactionWasInsideaTransaction, result.wasSuccessful, connection);
            return result;
        }

        public bool SaveClaimStatusLegacy(int claimid, int claimStatusType, String note, IConnection connection = null)
        {
            if (connection == null)
                connection = connectionDao.Get();
            ClaimStatusNoteInfoDto infoDto;
            var transactionWasInsideaTransaction = CheckOpenConnection(connection);
            // The int is narrowed to short before the enum cast, so it must match a value defined
            // in EClaimSentStatus. The note is stored with an empty creator.
            infoDto = claimStatusDao.SaveClaimStatusNote(claimid, (EClaimSentStatus) (short) claimStatusType, ESentClaimType.ClaimStatus, DateTime.Now, note, string.Empty, connection);
            CheckCloseConnection(transactionWasInsideaTransaction, infoDto.wasSuccessful, connection);
            return infoDto.wasSuccessful;
        }

        /// <summary>
        /// Read only: no transaction is opened, and a passed connection is used as it is.
        /// </summary>
        public ClaimInfoDto GetCurrentClaimStatusInfo(int claimid, IConnection connection = null)
        {
            if (connection == null)
                connection = connectionDao.Get();
            var response = claimStatusDao.GetClaimRecordInformation(claimid, connection);
            return response;
        }

        #region private methods

        /// <summary>
        /// Returns true only when it opened the connection and began a transaction, which tells
        /// CheckCloseConnection that this call owns the transaction.
        /// </summary>
        private bool CheckOpenConnection(IConnection connection)
        {
            bool wasConnectionInitializedHere = false;
            if (!connection.IsConnectionOpen())
            {
                wasConnectionInitializedHere = true;
                connection.Open();
                connection.BeginTransaction();
            }
            return wasConnectionInitializedHere;
        }

        /// <summary>
        /// Does nothing for a connection that was already open, leaving commit and close to whoever
        /// opened it. Example: a caller opens a connection and passes it to SaveNewNote and then
        /// ChangeSentDate; neither commits, and the caller decides for both.
        /// </summary>
        private void CheckCloseConnection(bool wasConnectionInitializedHere, bool wasTransactionGood, IConnection connection)
        {
            if (wasConnectionInitializedHere)
            {
                if (wasTransactionGood)
                {
                    connection.Commit();
                }
                else
                {
                    connection.Rollback();
                }
                // Close follows commit or rollback in both branches.
                connection.Close();
            }
        }
        #endregion
    }
}
