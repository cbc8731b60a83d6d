using System;
using System.Collections.Generic;
using System.Linq;
using ClaimsApi.Dao_Interfaces.ClaimStatus;
using Rallato.Common.Claims;
using Rallato.Common.Helpers;
using ClaimsApi.Dto.ClaimStatus;
using Rallato.Persist.Common;
using Rallato.POAssist;
using Brivino.Logging;

namespace ClaimsApi.Dao.ClaimStatus
{
    /// <summary>
    /// Data access for claim status history. Public methods that take a connection open it and
    /// begin a transaction only when it arrives closed, and then commit or roll back and close it
    /// themselves; an already open connection is left to the caller.
    /// </summary>
    public class ClaimStatusDao : IClaimStatusDao
    {
        /// <summary>
        /// Query to get the Record ID
        /// </summary>
        private const string GetRptRecordIdQuery = " SELECT rptrecordId FROM admin.claim where claimId= ?";
        private const string AttachRptRecordIdQuery = "SELECT AttachRptRecId FROM admin.claim where claimId= ?";

        /// <summary>
        /// Query to update the Claim Status
        /// </summary>
        private const string UpdateReportStatusQuery = "UPDATE admin.Reports SET rptStatus = ? WHERE rptid = ?";
        /// <summary>
        /// Query to get the noteId
        /// </summary>
        private const string NoteIdQuery = " SELECT NoteId FROM admin.ClaimStatusNoteLink where linkId = ?";

        /// <summary>
        /// Query to delete note
        /// </summary>
        private const string DeleteNoteQuery = "Delete from Admin.LargeNote where NoteId = ?";

        /// <summary>
        /// Query to delete Link
        /// </summary>
        private const string DeleteLinkQuery = "Delete from Admin.ClaimStatusNoteLink where linkId = ?";

        /// <summary>
        /// Query to update the Claim
        /// </summary>
        private const string UpdateClaimQuery =
            "UPDATE admin.claim SET status = ?, partialpaidflag = ?, history = ? WHERE claimid = ?";

        /// <summary>
        /// Query to update the Claim Status
        /// </summary>
        private const string UpdateClaimStatusQuery = "UPDATE admin.claim SET status = ? WHERE claimid = ?";

        /// <summary>
        /// Query to update the Claim Sent Status
        /// </summary>
        private const string UpdateClaimSentStatusQuery = "UPDATE admin.claim SET sentclaimstatus = ? WHERE claimid = ?";

        /// <summary>
        /// Query to insert a Claim Sent Status Note
        /// </summary>
        private const string CreateClaimSentStatusNoteQuery =
            "INSERT INTO admin.largenote (note, createdate) VALUES (?, ?)";

        /// <summary>
        /// Query to load a note for a claim
        /// </summary>
        private const string LoadNoteQuery =
            "SELECT csnl.NoteStatus,  csnl.statusDateTime, ln.Note, cl.dateofClaim, csnl.linkId, csnl.Creator, csnl.NoteId FROM admin.ClaimStatusNoteLink csnl LEFT JOIN admin.LargeNote ln ON ln.NoteId = csnl.NoteId LEFT JOIN admin.Claim cl on csnl.claimId = cl.claimId WHERE csnl.claimId = ? AND csnl.type = 1 ORDER BY csnl.statusDateTime DESC";

        /// <summary>
        /// Query to create a Claim Sent Status Link
        /// </summary>
        private const string CreateSentClaimStatusLinkQuery =
            "INSERT INTO admin.claimstatusnotelink (claimid, notestatus, noteid, type, creator, statusdatetime) VALUES (?, ?, ?, ?, ?, ?)";

        /// <summary>
        /// Not const because the type filter is interpolated from the enum as its numeric value
        /// (format D), so the SQL compares against the number, not the enum name.
        /// </summary>
        private string AttachmentStatusesQuery = "SELECT NoteStatus, note, statusDateTime, claimId from admin.ClaimStatusNoteLink csnl LEFT JOIN admin.LargeNote ON LargeNote.NoteId = csnl.NoteId" +
                                                 $" WHERE csnl.claimId = ? AND csnl.type = {ESentClaimType.AttachmentStatus:D} ORDER BY csnl.statusDateTime DESC";
        
        /// <summary>
        /// Query to update the Claim Dates
        /// </summary>
        private const string ChangeTheDatesQuery =
            "UPDATE admin.claim SET dateofclaim = ?,  datesent = ? WHERE claimid = ?";

        /// <summary>
        /// Query to update the Claim Date
        /// </summary>
        private const string ChangeClaimDateSentQuery = "UPDATE admin.claim SET datesent = ? WHERE claimid = ?";

        /// <summary>
        /// Query to load a claim info
        /// </summary>
        private const string GetClaimInfoQuery =
            "SELECT status, dateofclaim, datesent, sentclaimstatus, partialpaidflag FROM admin.claim WHERE claimid = ?";

        /// <summary>
        /// Any returned linkid counts as existing; a claim with no link of that type yields a null
        /// scalar.
        /// </summary>
        private const string ClaimStatusExistsQuery = "SELECT linkid FROM admin.claimstatusNotelink WHERE claimid = ? AND type = ?";

        private const string UpdateNoteQuery =
            "UPDATE admin.LargeNote SET note = ? WHERE noteId = ?";

        private const string AddNoteQuery =
            "INSERT INTO admin.LargeNote (CreateDate, Note) VALUES (?, ?)";

        /// <summary>
        /// LAST_IDENT() must still refer to the LargeNote row just inserted, so no other insert may
        /// run on this connection between AddNote's two statements.
        /// </summary>
        private const string UpdateLinkQuery =
            "UPDATE admin.ClaimStatusNoteLink SET noteId = LAST_IDENT() WHERE linkId = ?";

        private const string RemoveNoteQuery =
            "DELETE FROM admin.LargeNote WHERE noteId = ?";

        /// <summary>
        /// Zero is the "no note" value for a link; DeleteClaimStatusLinkAndNote skips the note
        /// delete when it reads 0.
        /// </summary>
        private const string ClearNoteIdFromLinkQuery =
            "UPDATE admin.ClaimStatusNoteLink SET noteId = 0 WHERE linkId = ?";
        private static readonly ILog log = Logging.MakeLogger<ClaimStatusDao>();

        #region Loading

        /// <summary>
        /// Executes a Load of the ClaimStatus Information associated with a Claim
        /// </summary>
        /// <param name="claimId">Claim Information will be associated with</param>
        /// <param name="connection">IConnection object to execute query with</param>
        /// <returns>List of ClaimStatusInformation objects</returns>
        public List<ClaimStatusInfoDto> Load(int claimId, IConnection connection)
        {
            var noteInfo = new List<ClaimStatusInfoDto>();
            // Any parse or query failure is logged and the rows gathered so far are returned, so
            // callers get a partial list rather than an exception.
            try
            {
                //Connection should already be open
                var noteData = (List<object>) connection.ExecuteSQLQuerySelect(LoadNoteQuery,
                    new SPParamTuple("@claimid", claimId));
                foreach (List<object> note in noteData)
                {
                    // Rows that are not lists or are null are skipped instead of failing the whole
                    // load.
                    if (note == null) continue;

                    var claimStatus = new ClaimStatusInfoDto
                    {
                        NoteStatus = (EClaimSentStatus) Convert.ToByte(note[0]),
                        ClaimStatusDate = DateTime.Parse(Convert.ToString(note[1])),
                        Note = Convert.ToString(note[2]),
                        ClaimDate = DateTime.Parse(Convert.ToString(note[3])),
                        Creator = Convert.ToString(note[5])
                    };

                    // Only blank creators on statuses numbered 100 or below are shown as System;
                    // higher statuses keep the blank creator.
                    if (string.IsNullOrEmpty(claimStatus.Creator.Trim()) && (int) claimStatus.NoteStatus <= 100)
                    {
                        claimStatus.Creator = "System";
                    }

                    claimStatus.LinkId = Convert.ToInt32(note[4]);
                    claimStatus.NoteId = Convert.ToInt32(note[6]);
                    noteInfo.Add(claimStatus);
                }
            }
            catch (Exception e)
            {
                log?.Error($"Error inserting Claim Status Link: {e.Message} - {e.InnerException}");
            }

            return noteInfo;
        }

        /// <summary>
        /// Executes a Load of the AttachmentStatus Information associated with a Claim
        /// </summary>
        /// <param name="claimId">Claim Information will be associated with</param>
        /// <param name="connection">IConnection object to execute query with</param>
        /// <returns>List of ClaimStatusInformation objects</returns>
        public List<AttachmentStatusInfoDto> LoadAttachmentStatuses(int claimId, IConnection connection)
        {
            var noteInfo = new List<AttachmentStatusInfoDto>();
            try
            {
                //Connection should already be open
                var noteData = (List<object>) connection.ExecuteSQLQuerySelect(AttachmentStatusesQuery,
                    new SPParamTuple("@claimid", claimId));
                // OfType drops null or non-list rows, matching the null skip in Load.
                foreach (var note in noteData.OfType<List<object>>())
                {
                    var attachmentStatus = new AttachmentStatusInfoDto();
                    attachmentStatus.Status = note[0].ToEnum<EClaimAttachmentStatus>();
                    // The note column holds JSON written by SerializeAttachmentInfo; an empty note
                    // leaves Detail and Id unset.
                    DeserializeAttachmentInfo(Convert.ToString(note[1]), attachmentStatus);
                    attachmentStatus.DateTime = DateTime.Parse(Convert.ToString(note[2]));
                    noteInfo.Add(attachmentStatus);
                }
            }
            catch (Exception e)
            {
                log?.Error($"Error loading the attachment statuses: {e.Message} - {e.InnerException}");
            }

            return noteInfo;
        }

        /// <summary>
        /// One entry per active cached user; duplicates and nulls in ProviderId are passed through
        /// as they are.
        /// </summary>
        public List<string> LoadProviderStaffList()
        {
            var providerIdList = RallatoSysCache.Users.AllActive.Select(m => m.ProviderId).ToList();

            return providerIdList;
        }

        #endregion Loading

        #region Statuses

        /// <summary>
        /// Updates Claim Status information
        /// </summary>
        /// <param name="claimid">Claim associated with the Status</param>
        /// <param name="claimStatus">New Claim Status</param>
        /// <param name="partialFlag"></param>
        /// <param name="history"></param>
        /// <param name="connection">IConnection object to execute query with</param>
        /// <returns>True if the status was updated</returns>
        public bool UpdateClaimWithPartialPaidClaimStatus(int claimid, int claimStatus,
            int partialFlag, int history,
            IConnection connection)
        {
            bool wasSuccessful = false;
            var wasConnectionInitiallyClosed = CheckOpenConnection(connection);

            wasSuccessful = UpdateClaimWithPPStatus(claimid, claimStatus, partialFlag, history, connection);

            CheckCloseConnection(wasConnectionInitiallyClosed, wasSuccessful, connection);

            return wasSuccessful;
        }

        public bool UpdateClaimAndReportSentStatuses(int claimid, EClaimSentStatus eClaimSentStatus, int reportStatus, IConnection connection)
        {
            var wasSuccessful = false;
            var wasConnectionInitiallyClosed = CheckOpenConnection(connection);

            // Short-circuits: a failed sent-status update skips both report updates, and the
            // shared result decides commit or rollback when this method opened the connection.
            wasSuccessful = UpdateClaimSentStatus(claimid, eClaimSentStatus, connection)
                            && UpdateClaimReportStatus(claimid, reportStatus, connection)
                            && UpdateReportAttachmentStatus(claimid, reportStatus, connection);

            CheckCloseConnection(wasConnectionInitiallyClosed, wasSuccessful, connection);

            return wasSuccessful;
        }
        
        private bool UpdateClaimReportStatus(int claimId, int reportSentStatus, IConnection connection)
        {
            try
            {
                var reportIdList = (List<object>) connection.ExecuteSQLQuerySelect(GetRptRecordIdQuery,
                    new SPParamTuple("@claimid", claimId));
                // Only the first returned value is used; an empty result throws and is caught
                // below as a failure.
                var reportId = Convert.ToInt32(reportIdList[0]);

                return UpdateReportStatus(reportId, reportSentStatus, connection);
            }
            catch (Exception e)
            {
                log?.Error($"Error writing Report Status: {e.Message} - {e.InnerException}");
                return false; 
            }
        }

        public bool UpdateReportAttachmentStatus(int claimId, int reportSentStatus, IConnection connection)
        {
            try
            {
                var reportIdList = (List<object>) connection.ExecuteSQLQuerySelect(AttachRptRecordIdQuery,
                    new SPParamTuple("@claimid", claimId));
                var reportId = Convert.ToInt32(reportIdList[0]);

                return UpdateReportStatus(reportId, reportSentStatus, connection);
            }
            catch (Exception e)
            {
                log?.Error($"Error writing Report Status for Attachment: {e.Message} - {e.InnerException}");
                return false;
            }
        }

        private bool UpdateReportStatus(int reportId, int reportSentStatus, IConnection connection)
        {
            // Success here means the scalar call returned non-null, not that a row count was
            // checked.
            return ExecuteScalar(connection, UpdateReportStatusQuery,
                new SPParamTuple("@rptStatus", reportSentStatus),
                new SPParamTuple("@rptid", reportId)) != null;
        }

        /// <summary>
        /// Updates Claim Sent Status information
        /// </summary>
        /// <param name="claimid">Claim associated with the Status</param>
        /// <param name="claimStatus">New Claim Sent Status</param>
        /// <param name="connection">IConnection object to execute query with</param>
        /// <returns>True if the status was updated</returns>
        public bool UpdateClaimSentStatus(int claimid, EClaimSentStatus claimStatus, IConnection connection)
        {
            var wasSuccessful = false;
            var wasConnectionInitiallyClosed = CheckOpenConnection(connection);

            wasSuccessful = UpdateClaimSentStatusOfClaim(claimid, claimStatus, connection);

            CheckCloseConnection(wasConnectionInitiallyClosed, wasSuccessful, connection);

            return wasSuccessful;
        }

        #endregion Statuses

        #region Set/Change Dates

        /// <summary>
        /// Changes the Claim Dates
        /// </summary>
        /// <param name="claimid">Claim to be updated</param>
        /// <param name="createDate">New Create Date for the claim</param>
        /// <param name="sentDate">New Sent Date for the claim</param>
        /// <param name="con">IConnection object to execute query with</param>
        /// <returns>True if successfully updated</returns>
        public bool ChangeClaimDates(int claimid, DateTime createDate, DateTime? sentDate, IConnection con)
        {
            var dateWasSet = false;
            var wasConnectionInitiallyClosed = CheckOpenConnection(con);

            dateWasSet = ChangeTheDates(claimid, createDate, sentDate, con);

            CheckCloseConnection(wasConnectionInitiallyClosed, dateWasSet, con);

            return dateWasSet;
        }

        public bool ChangeClaimDatesAndStatus(int claimid, EClaimStatus claimStatus, DateTime createDate,
            DateTime? sentDate, IConnection con)
        {
            var dataAndStatusSet = false;
            var wasConnectionInitiallyClosed = CheckOpenConnection(con);

            dataAndStatusSet = ChangeTheDates(claimid, createDate, sentDate, con)
                               && ChangeStatus(claimid, claimStatus, con);

            CheckCloseConnection(wasConnectionInitiallyClosed, dataAndStatusSet, con);

            return dataAndStatusSet;
        }

        public ClaimInfoDto GetClaimRecordInformation(int claimid, IConnection connection)
        {
            var wasConnectionInitiallyClosed = CheckOpenConnection(connection);

            var claimQueryInfo = GetClaimInfo(claimid, connection);

            CheckCloseConnection(wasConnectionInitiallyClosed, claimQueryInfo.Successful, connection);

            return claimQueryInfo;
        }

        #endregion Set/Change Dates

        #region Deleting

        /// <summary>
        /// Deletes ClaimSentStatus Link and Note
        /// </summary>
        /// <param name="linkId">LinkId of note that is to be deleted</param>
        /// <param name="connection">IConnection object to execute query with</param>
        /// <returns>True if the delete was successful</returns>
        public bool DeleteClaimStatusLinkAndNote(int linkId, IConnection connection)
        {
            // Starts true and is set false when an error is caught, so the finally block rolls
            // back instead of committing when it opened the connection.
            var wasSuccessful = true;
            var noteId = 0;

            var wasConnectionInitiallyClosed = false;
            try
            {
                wasConnectionInitiallyClosed = CheckOpenConnection(connection);
                var result = connection.ExecuteSQLQuerySelect(NoteIdQuery, new SPParamTuple("linkid", linkId));

                // When the link has no row nothing is deleted; the note is deleted before its link
                // so the note id is still readable.
                if (result != null && result.Count > 0)
                {
                    noteId = Convert.ToInt32(result[0]);

                    // A zero note id means the link never had a note, so there is no LargeNote row
                    // to remove.
                    if (noteId != 0)
                    {
                        connection.ExecuteSQLNonQuery(DeleteNoteQuery, new SPParamTuple("NoteId", noteId));
                    }

                    connection.ExecuteSQLNonQuery(DeleteLinkQuery, new SPParamTuple("linkid", linkId));
                }
            }
            catch (Exception e)
            {
                log?.Error($"Error Deleting the ClaimStatus and Note: {e.Message} - {e.InnerException}");
                wasSuccessful = false;
            }
            finally
            {
                CheckCloseConnection(wasConnectionInitiallyClosed, wasSuccessful, connection);
            }

            return wasSuccessful;
        }

        #endregion Deleting

        #region Saving

        /// <summary>
        /// Logs a claim status and its optional note.
        /// </summary>
        /// <param name="claimid">Claim the note will be associated with</param>
        /// <param name="status">Claim Status to be logged</param>
        /// <param name="note">Note associated with the Claim's status</param>
        /// <param name="statusDate"></param>
        /// <param name="connection">IConnection object to execute query with</param>
        public ClaimStatusNoteInfoDto SaveClaimStatusNote(int claimid, EClaimSentStatus status, ESentClaimType type, DateTime statusDate, string note, string creator,
            IConnection connection)
        {
            var wasConnectionInitiallyClosed = CheckOpenConnection(connection);

            var noteResults = CreateNoteAndClaimStatusLink(claimid, status, type, statusDate, note, creator, connection);

            CheckCloseConnection(wasConnectionInitiallyClosed, noteResults.wasSuccessful, connection);

            return noteResults;
        }

        public bool SaveAttachmentStatus(int claimid, EClaimAttachmentStatus status, DateTime attachmentDate,
            string attachmentId, string attachmentDetail,
            IConnection connection)
        {
            var wasConnectionInitiallyClosed = CheckOpenConnection(connection);

            // Id and detail are stored together as JSON in the note text; both empty gives null
            // and the link is saved without a note.
            string combinedString = SerializeAttachmentInfo(attachmentId, attachmentDetail);

            var result = CreateAttachmentStatus(claimid, status, attachmentDate, combinedString, connection);
            CheckCloseConnection(wasConnectionInitiallyClosed, result, connection);

            return result;
        }

        #endregion Saving

        #region Private Update Methods

        /// <summary>
        /// Updates a Claim's status and Partial Paid data.
        /// </summary>
        /// <param name="claimid">Claim the Status should be updated on</param>
        /// <param name="claimStatus">New Claim status</param>
        /// <param name="connection">IConnection object to execute the query with</param>
        /// <returns>True if the status was updated.</returns>
        private bool UpdateClaimWithPPStatus(int claimid, int claimStatus, int partialFlag, int history,
            IConnection connection)
        {
            try
            {
                return ExecuteScalar(connection, UpdateClaimQuery,
                    new SPParamTuple("status", claimStatus),
                    new SPParamTuple("partialpaidflag", partialFlag),
                    new SPParamTuple("history", history),
                    new SPParamTuple("claimId", claimid)
                ) != null;
            }
            catch (Exception e)
            {
                log?.Error($"Error writing Claim Status: {e.Message} - {e.InnerException}");

                return false;
            }
        }

        /// <summary>
        /// Updates a Claim's sent status
        /// </summary>
        /// <param name="claimid">Claim the Status should be updated on</param>
        /// <param name="claimStatus">New Claim sent status</param>
        /// <param name="connection">IConnection object to execute the query with</param>
        /// <returns>True if the sent status was updated.</returns>
        private bool UpdateClaimSentStatusOfClaim(int claimid, EClaimSentStatus claimStatus, IConnection connection)
        {
            try
            {
                return ExecuteScalar(connection, UpdateClaimSentStatusQuery,
                    new SPParamTuple("@sentclaimstatus", (int) claimStatus),
                    new SPParamTuple("@claimid", claimid)) != null;
            }
            catch (Exception e)
            {
                log?.Error($"Error writing Claim Status: {e.Message} - {e.InnerException}");

                return false;
            }
        }

        /// <summary>
        /// Logs a note to go along with the Claim Sent Status Link
        /// </summary>
        /// <param name="claimid">Claim the note will be associated with</param>
        /// <param name="noteStatus">Claim status associated with the note</param>
        /// <param name="claimStatusDate">TimeStamp associated with the Claim Status update</param>
        /// <param name="note">Note to be Logged</param>
        /// <param name="creator">Person creating the Claim Status Note</param>
        /// <param name="connection">IConnection object to exectute the query with</param>
        private ClaimStatusNoteInfoDto CreateNoteAndClaimStatusLink(int claimid, EClaimSentStatus noteStatus,
            ESentClaimType type,
            DateTime claimStatusDate, string note, string creator, IConnection connection)
        {
            var noteId = 0;
            var actualCreator = string.IsNullOrWhiteSpace(creator) ? string.Empty : creator;
            // Creator is cut to at most 50 characters, e.g. a 60-character name keeps its first
            // 50.
            actualCreator = actualCreator.Substring(0, Math.Min(actualCreator.Length, 50));

            // The note is inserted first because the link row stores its id; a failed note insert
            // returns before any link is written.
            if (!string.IsNullOrEmpty(note))
            {
                noteId = CreateClaimSentStatusNote(note, connection);

                // No link is created, but the returned error DTO makes the caller roll back only
                // if it owns the transaction.
                if (noteId == 0)
                {
                    return ReturnErrorDto();
                }
            }

            var linkId = CreateSentClaimStatusLink(claimid, (int) noteStatus, type,
                claimStatusDate, noteId, actualCreator, connection);

            if (linkId != 0)
            {
                return new ClaimStatusNoteInfoDto
                {
                    ClaimId = claimid,
                    NoteStatus = (int) noteStatus,
                    NoteId = noteId,
                    Creator = actualCreator,
                    Note = note,
                    LinkId = linkId,
                    wasSuccessful = true
                };
            }

            return ReturnErrorDto();
        }

        private bool CreateAttachmentStatus(int claimid, EClaimAttachmentStatus attachmentStatus,
            DateTime attachmentDate, string note,
            IConnection connection)
        {
            var noteId = 0;
            if (!string.IsNullOrEmpty(note))
            {
                noteId = CreateClaimSentStatusNote(note, connection);

                if (noteId == 0)
                {
                    return false;
                }
            }

            var linkId = CreateSentClaimStatusLink(claimid, (int) attachmentStatus, ESentClaimType.AttachmentStatus,
                attachmentDate, noteId, "", connection);

            if (linkId != 0)
            {
                return true;
            }

            return false;
        }

        private ClaimStatusNoteInfoDto ReturnErrorDto()
        {
            return new ClaimStatusNoteInfoDto {LinkId = 0, wasSuccessful = false};
        }

        /// <summary>
        /// Logs a Claim's sent status with an optional note
        /// </summary>
        /// <param name="claimid">Claim associated with the status</param>
        /// <param name="status">Claima Sent Status Logged</param>
        /// <param name="noteid">Note associated with the claim status</param>
        /// <param name="statusTimeStamp">Time the Claim Status was logged</param>
        /// <param name="connection">IConnection object to make the query with</param>
        private int CreateSentClaimStatusLink(int claimid, int status, ESentClaimType type,
            DateTime statusTimeStamp, int noteid, string creator, IConnection connection)
        {
            try
            {
                var rows = ExecuteScalar(connection, CreateSentClaimStatusLinkQuery,
                    new SPParamTuple("@claimid", claimid),
                    new SPParamTuple("@notestatus", status),
                    new SPParamTuple("@noteid", noteid),
                    new SPParamTuple("@type", (int) type),
                    new SPParamTuple("@creator", creator),
                    new SPParamTuple("@StatusDateTime", statusTimeStamp));
                
                // A null scalar from the insert is treated as a failed insert, giving link id 0.
                if (rows == null)
                {
                    return 0;
                }

                // Reads the identity of the link just inserted; it relies on running on the same
                // connection right after the insert.
                var linkid = ExecuteScalar(connection, "SELECT LAST_IDENT()", null);
                return linkid != null ? Convert.ToInt32(linkid) : 0;
            }
            catch (Exception e)
            {
                log?.Error($"Error inserting Claim Status Link: {e.Message} - {e.InnerException}");
                return 0;
            }
        }

        /// <summary>
        /// Logs a Claim Sent Status Note to the database
        /// </summary>
        /// <param name="note">Note to be logged</param>
        /// <param name="connection">IConnection object to execute query with</param>
        /// <returns>Id of the logged note, or 0 if it was not logged</returns>
        private int CreateClaimSentStatusNote(string note, IConnection connection)
        {
            try
            {
                var noteResult = ExecuteScalar(connection, CreateClaimSentStatusNoteQuery,
                    new SPParamTuple("@note", note),
                    new SPParamTuple("@createdate", DateTime.Now));

                if (noteResult == null)
                {
                    return 0;
                }

                // Same identity read as for links, taken straight after the note insert.
                return Convert.ToInt32(ExecuteScalar(connection, "SELECT LAST_IDENT()", null));
            }
            catch (Exception e)
            {
                log?.Info("Error : InsertClaimStatusNote() : " + e.Message);

                return 0;
            }
        }

        #endregion Private Update Methods

        #region Private Date\Dates and Status Setter Methods

        /// <summary>
        /// Unlike the other setters this one does not open the connection, and it rethrows on
        /// failure instead of returning false.
        /// </summary>
        public void ChangeClaimSentDate(int claimid, DateTime dateSent, IConnection con)
        {
            try
            {
                ExecuteScalar(con, ChangeClaimDateSentQuery,
                    new SPParamTuple("@datesent", dateSent),
                    new SPParamTuple("@claimid", claimid));
            }
            catch (Exception e)
            {
                log?.Error($"Error Updating Claim Dates [{claimid}][{dateSent}]", e);
                throw new Exception($"Error Updating Claim Sent Dates [{claimid}][{dateSent}]", e);
            }
        }

        private bool ChangeTheDates(int claimid, DateTime createDate, DateTime? sentDate, IConnection con)
        {
            try
            {
                // DateTime.MinValue is treated as "no sent date" and stored as NULL, the same as
                // passing null.
                if (DateTime.MinValue.Equals(sentDate))
                {
                    sentDate = null;
                }

                return ExecuteScalar(con, ChangeTheDatesQuery,
                    new SPParamTuple("@daetofclaim", createDate),
                    new SPParamTuple("@datesent", sentDate ?? (object)DBNull.Value),
                    new SPParamTuple("@claimid", claimid)) != null;
            }
            catch (Exception e)
            {
                log?.Error($"Error Updating Claim Dates [{claimid}][{createDate:d}][{sentDate}]", e);

                return false;
            }
        }

        private bool ChangeStatus(int claimid, EClaimStatus status, IConnection con)
        {
            try
            {
                return ExecuteScalar(con, UpdateClaimStatusQuery,
                    new SPParamTuple("@status", status),
                    new SPParamTuple("@claimid", claimid)) != null;
            }
            catch (Exception e)
            {
                log?.Error($"Error Updating Claim Status [{claimid}][{status:d}]", e);
                return false;
            }
        }

        private ClaimInfoDto GetClaimInfo(int claimId, IConnection con)
        {
            try
            {
                // historyQuery calculates two values about the claim's procedures.
                // The first value counts procedures with chartstatus 90 and proclogclass 3.
                // The second value counts those of them that are not historical (history = 0).
                // Together they tell whether the claim has payments (hasPayments) and whether it is a historical claim (history)
                string historyQuery = "select CAST(SUM(CASE WHEN chartstatus=90 AND proclogclass=3 THEN 1 ELSE 0 END) AS INTEGER) hasPayments, " +
                                      "CAST(SUM(CASE WHEN chartstatus=90 AND proclogclass=3 AND history=0 THEN 1 ELSE 0 END) AS INTEGER) hasHistory, " +
                                     $"(Select MAX (procdate) from admin.fullproclog where (claimid = {claimId} " +
                                     $"OR claimid=(SELECT CASE WHEN primclaimid=0 THEN claimid ELSE  primclaimid END FROM admin.claim WHERE claimid={claimId}) " +
                                     $"OR preauthid={claimId} " +
                                     $"OR preauthid=(SELECT CASE WHEN primclaimid=0 THEN claimid ELSE  primclaimid END FROM admin.claim WHERE claimid={claimId})) " +
                                     " AND chartstatus in (102, 103, 104, 105) ) latestProcedureDate from admin.fullproclog where claimid = (SELECT CASE WHEN c.InsType = 1 OR c.InsType = 3 THEN c.primClaimId ELSE c.claimId END " +
                                     $"FROM admin.claim c WHERE c.claimId = {claimId}) ";
                var historyResult = con.ExecuteSQLQuerySelect<FullProcLogQueryData>(historyQuery);

                string claimSql = "SELECT status, dateofclaim, datesent, sentclaimstatus, partialpaidflag FROM admin.claim " +
                                  $"WHERE claimid = {claimId}";
                IList<ClaimQueryData> queryResult = con.ExecuteSQLQuerySelect<ClaimQueryData>(claimSql);

                // Assumes both queries return at least one row; an empty result throws and is
                // returned as Successful = false.
                return new ClaimInfoDto {ClaimId = claimId
                    , DateOfClaim = queryResult[0].DateOfClaim
                    , DateSent = queryResult[0].DateSent
                    , PartialPaidFlag = queryResult[0].PartialPaidFlag
                    , SentClaimStatus = queryResult[0].SentClaimStatus
                    , Status = queryResult[0].Status
                    , ClaimHasPayment = historyResult[0].hasPayments > 0 
                    , IsHistory = historyResult[0].hasHistory <= 0
                    , DateOfNewestProc = historyResult[0].latestProcedureDate
                    , Successful = true};
            }
            catch (Exception e)
            {
                log?.Error($"Error Claim information: {e.Message} - {e.InnerException}");
                return new ClaimInfoDto
                {
                    Successful = false
                };
            }
        }

        public bool ClaimStatusExist(int claimid, ESentClaimType type, IConnection con)
        {
            try
            {
                return ExecuteScalar(con, ClaimStatusExistsQuery,
                    new SPParamTuple("@claimid", claimid),
                    new SPParamTuple("@type", (int)type)) != null;
            }
            catch (Exception e)
            {
                log?.Error($"Error Updating Claim Status: {e.Message} - {e.InnerException}");
                return false;
            }
        }

        #endregion Private Date/Status Setter Methods

        #region Connection Helpers
        
        private bool CheckOpenConnection(IConnection connection)
        {
            var wasInitiallyClosed = false;
            // Opening and beginning the transaction are paired, so a connection already open is
            // assumed to be in the caller's transaction.
            if (connection.IsConnectionOpen() == false)
            {
                wasInitiallyClosed = true;
                connection.Open();
                connection.BeginTransaction();
            }

            return wasInitiallyClosed;
        }

        private void CheckCloseConnection(bool wasConnectionInitializedHere, bool wasTransactionGood,
            IConnection connection)
        {
            // Only the method that opened the connection ends the transaction, so nested calls
            // sharing one connection commit once at the outer level.
            if (wasConnectionInitializedHere)
            {
                if (wasTransactionGood)
                {
                    connection.Commit();
                }
                else //Transaction was bad lets roll back
                {
                    connection.Rollback();
                }

                connection.Close();
            }
        }

        private object ExecuteScalar(IConnection con, string scalarQuery, params SPParamTuple[] parameters)
        {
            return con.ExecuteSQLScalarQuery(scalarQuery, parameters);
        }

        #endregion Connection Helpers

        #region Modal Notes

        /// <summary>
        /// Runs on whatever state the connection is in; it neither opens nor commits.
        /// </summary>
        public void UpdateNote(int noteId, string note, IConnection connection)
        { 
            connection.ExecuteSQLScalarQuery(UpdateNoteQuery, 
                new SPParamTuple("@note", note),
                new SPParamTuple("@noteid", noteId));
        }

        /// <summary>
        /// noteId is not used; the new note's id is taken from LAST_IDENT() in the following
        /// update.
        /// </summary>
        public void AddNote(int noteId, string note, int linkId, IConnection connection)
        {
            connection.ExecuteSQLScalarQuery(AddNoteQuery, 
                new SPParamTuple("@createDate", DateTime.Now),
                new SPParamTuple("@note", note));

            connection.ExecuteSQLScalarQuery(UpdateLinkQuery, new SPParamTuple("@linkId", linkId));
        }

        public void RemoveNote(int noteId, int linkId, IConnection connection)
        {
            // The note row is deleted before the link is cleared; both run without a transaction
            // of their own.
            connection.ExecuteSQLScalarQuery(RemoveNoteQuery, new SPParamTuple("@NoteId", noteId));
            connection.ExecuteSQLScalarQuery(ClearNoteIdFromLinkQuery, new SPParamTuple("@linkId", linkId));
        }

        #endregion Modal Notes

        #region Attachment Note

        /// <summary>
        /// We are stashing data into the existing Note field for the attachment
        /// </summary>
        /// <param name="attachmentId"></param>
        /// <param name="attachmentDetail"></param>
        /// <returns></returns>
        private string SerializeAttachmentInfo(string attachmentId, string attachmentDetail)
        {
            if (string.IsNullOrEmpty(attachmentId) && string.IsNullOrEmpty(attachmentDetail))
            {
                return null;
            }

            var attachmentData =
                new InnerAttachmentInfo
                {
                    Id = attachmentId,
                    Note = attachmentDetail
                };

            return JsonHelper.ToJson(attachmentData);
        }

        private void DeserializeAttachmentInfo(string toString, AttachmentStatusInfoDto statusDto)
        {
            if (!string.IsNullOrEmpty(toString))
            {
                var attachmentData = JsonHelper.FromString<InnerAttachmentInfo>(toString);
                statusDto.Detail = attachmentData.Note;
                statusDto.Id = attachmentData.Id;
            }
        }

        /// <summary>
        /// Shape of the JSON kept in LargeNote.note for attachment statuses; renaming its
        /// properties changes how stored rows read back.
        /// </summary>
        public class InnerAttachmentInfo
        {
            public string Id { get; set; }
            public string Note { get; set; }
        }
        #endregion
    }
}
