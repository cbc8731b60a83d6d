/*
 * Records incoming claim status updates in the database. SaveClaimsStatus walks the list on one
 * connection. Pass-through reports are stored directly. Every other entry gets its own
 * transaction: it looks up the claim id, updates the sent status and writes a status note, then
 * optionally writes a control number, payer reference number and attachment status before
 * committing. Any failure ends the loop with false, rolling back the current entry's transaction
 * where one is open. The remaining private helpers turn compact yyyyMMdd strings and millisecond
 * epoch values into dates or display strings.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using ClaimsApi.Business_Interfaces;
using ClaimsApi.Dao;
using ClaimsApi.Dao.ClaimStatus;
using ClaimsApi.Dao_Interfaces;
using ClaimsApi.Dao_Interfaces.ClaimStatus;
using ClaimsApi.Dto.ClaimStatus;
using ClaimsApi.Dto_Interfaces;
using Pelnero.DataAccess.Faircom;
using Rallato.Common;
using Rallato.Common.Claims;
using Rallato.Persist.Common;
using Brivino.Logging;

namespace ClaimsApi.Business
{
    public partial class SaveClaimStatusUseCase
    {
        private static readonly ILog log = Logging.MakeLogger<SaveClaimStatusUseCase>();
        private readonly IClaim2Dao claim2Dao;
        private readonly IClaimStatusDao claimStatusDao;
        private readonly IConnectionDao connectionDao;
        private readonly IPassThroughReportDao passThroughReportDao;
        
        /// <summary>
        /// Each DAO argument is optional, and a null falls back to the concrete DAO, so substitutes
        /// can be injected without changing callers that pass nothing.
        /// </summary>
        public SaveClaimStatusUseCase(
            IClaim2Dao _claim2Dao = null,
            IClaimStatusDao _claimStatusDao = null,
            IConnectionDao _connectionDao = null,
            IPassThroughReportDao _passThroughReportDao = null
            )
        {
            claim2Dao = _claim2Dao ?? new Claim2Dao();
            claimStatusDao = _claimStatusDao ?? new ClaimStatusDao();
            connectionDao = _connectionDao ?? new ConnectionDao();
            passThroughReportDao  = _passThroughReportDao ?? new PassThroughReportDao();
        }

        public bool SaveClaimsStatus(List<ClaimStatusDto> ClaimStatusesDto)
        {
            return SaveStatuses(ClaimStatusesDto);
        }

        /// <summary>
        /// Writes one status note stamped with the current time and an empty source, and maps the
        /// DAO's success flag to 1 or 0.
        /// </summary>
        private int SaveStatusLegacy(int claimid, int status, string note)
        {
            var connection = connectionDao.Get();
            var result = claimStatusDao.SaveClaimStatusNote(claimid, (EClaimSentStatus) status, ESentClaimType.ClaimStatus,
                DateTime.Now, note, string.Empty, connection).wasSuccessful
                    ? 1
                    : 0;
            return result;
        }

        private bool SaveStatuses(List<ClaimStatusDto> ClaimStatusesDto)
        {
            using (var connection = connectionDao.Get())
            {
                // These four values live outside the loop and are passed by ref. A value left by
                // one entry is still present for the next entry unless the call overwrites it.
                EClaimSentStatus status = EClaimSentStatus.Unknown;
                ESentClaimType sentClaimType = ESentClaimType.ClaimStatus;
                var claimStatusNote = string.Empty;
                var claimStatusSource = string.Empty;
                try
                {
                    connection.Open();                    
                    
                    foreach (var m in ClaimStatusesDto)
                    {
	                    // Caps the source at 50 characters, and a null source becomes empty; for
	                    // example, a 60-character source keeps only its first 50.
	                    claimStatusSource = m.ClaimStatusSource?.Substring(0, Math.Min(m.ClaimStatusSource.Length, 50)) ?? string.Empty;

	                    

						// Pass-through reports that carry detail text are stored as they are and
						// skip the status, transaction and commit steps below.
						if (IsAPassThroughReport(m))
						{
							passThroughReportDao.Create(m.ClaimStatusDetail, connection);
							continue;
						}

	                    DateTime claimStatusDate = new DateTime();

						// An entry whose status cannot be mapped ends the whole call before any
						// transaction opens; entries handled earlier keep their committed changes.
						if (!GetClaimStatusNote(ref status, ref sentClaimType, ref claimStatusDate, ref claimStatusNote, m))
						{
							log.Error("Error: unknown Claim Status " + m.ClaimStatus);
							return false;
						}
                        // Each entry gets its own transaction, committed at the end of the loop
                        // body, so a failure rolls back only the current entry.
                        connection.BeginTransaction();
                        
						var claimid = claim2Dao.GetClaimId(m.PracticeManagementSystemClaimId, connection);
						if (!claimStatusDao.UpdateClaimSentStatus(claimid, status, connection))
                        {
                            return RollBackThisTransaction($@"Error : Save {status} Claim Status", connection);
                        }

						if (!string.IsNullOrWhiteSpace(m.ClaimStatusSource)) claimStatusSource = m.ClaimStatusSource;

                        if (!claimStatusDao.SaveClaimStatusNote(claimid, status, sentClaimType, claimStatusDate,
							claimStatusNote, claimStatusSource, connection).wasSuccessful)
                        {
                            return RollBackThisTransaction($@"Error : Save {status} Claim Status", connection);
                        }
						// Save EtransClaimId
						if (!string.IsNullOrEmpty(m.EtransClaimId)
						    && !claimStatusDao.ClaimStatusExist(claimid, ESentClaimType.DataServicesId, connection)
						    && !claimStatusDao.SaveClaimStatusNote(claimid, status, ESentClaimType.DataServicesId,
							    claimStatusDate, m.EtransClaimId, string.Empty, connection).wasSuccessful)
						{
							// Reached only when a control number is given, none is stored yet for
							// this claim, and the save fails. An existing record makes the whole
							// block a no-op rather than an error.
							return RollBackThisTransaction("Error : Save Claim Control Number", connection);
						}
						// Save PayerRefNumber
						if (!string.IsNullOrEmpty(m.PayerRefNumber)
						    && !claimStatusDao.ClaimStatusExist(claimid, ESentClaimType.PayerReferenceNumber, connection)
						    && !claimStatusDao.SaveClaimStatusNote(claimid, status, ESentClaimType.PayerReferenceNumber,
							    claimStatusDate, m.PayerRefNumber, string.Empty, connection).wasSuccessful)
						{
							// Same rule as the control number: a payer reference number already on
							// the claim is left alone.
							return RollBackThisTransaction("Error : Save Payer Reference Number", connection);
						}
						// Save AttachmentStatus
						if (m.AttachmentStatus?.AttachmentStatus != null &&
						    !claimStatusDao.SaveAttachmentStatus(claimid,
								GetAttachmentStatus(m.AttachmentStatus.AttachmentStatus),
							    claimStatusDate, m.AttachmentStatus.AttachmentId,
							    m.AttachmentStatus.AttachmentStatusDetail, connection))
						{
							// Attachment status text is parsed ignoring case, and unrecognised
							// text is saved as Unknown rather than failing the entry.
							return RollBackThisTransaction(
								$@"Error : Save {m.AttachmentStatus.AttachmentId} Attachment Number", connection);
						}
	                    // Committing per entry means a later failure in the loop cannot undo this
	                    // entry.
	                    connection.Commit();
					}
                    return true;
                }
                catch (Exception e)
                {
                    // Any exception, from opening the connection onward, is logged and rolled back
                    // and gives false. The finally block still closes the connection if it is
                    // open.
                    log.Error("Writing Claim Status failed", e);
                    connection.Rollback();
                    return false;
                }
                finally
                {
                    if (connection.IsConnectionOpen())
                    {
                        connection.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Matches enum member names in any casing. Any parse failure, including a null argument,
        /// is logged and yields Unknown.
        /// </summary>
        private EClaimAttachmentStatus GetAttachmentStatus(string attachmentStatus)
        {
            try
            {
                return  (EClaimAttachmentStatus) Enum.Parse(typeof(EClaimAttachmentStatus), attachmentStatus, true);
            }
            catch (Exception e)
            {
				log.Error($"Unknown Attachment Status: [{attachmentStatus}]", e);
                return EClaimAttachmentStatus.Unknown;
            }
        }

		/// <summary>
		/// Only a PassThroughReport status (any casing under the current culture) that also carries
		/// non-empty detail counts; with empty detail the entry goes through normal status
		/// handling.
		/// </summary>
		private static bool IsAPassThroughReport(IClaimStatusDto claimStatusDto)
		{
			return string.Equals("PassThroughReport", claimStatusDto.ClaimStatus, StringComparison.CurrentCultureIgnoreCase) &&
			       !string.IsNullOrEmpty(claimStatusDto.ClaimStatusDetail);
		}

		/// <summary>
		/// Prefers the payment date, then the payer status date, both as compact yyyyMMdd text;
		/// otherwise it formats ClaimStatusDate as epoch milliseconds. A compact date that fails to
		/// parse yields an empty string rather than falling through to the next source.
		/// </summary>
		private string GetPaymentDate(IClaimStatusDto claimStatusdto)
        {
            if (!string.IsNullOrEmpty(claimStatusdto.PaymentDate))
            {
                return CompactDateFormatter(claimStatusdto.PaymentDate);
            }
            if (!string.IsNullOrEmpty(claimStatusdto.PayerStatusDate))
            {
                return CompactDateFormatter(claimStatusdto.PayerStatusDate);
            }
            return EpochDateFormatter(claimStatusdto.ClaimStatusDate);
        }

        /// <summary>
        /// Treats the value as milliseconds since the Unix epoch, and ToLocalTime takes the
        /// unspecified-kind base as UTC. For example, 3,600,000 is one hour after the epoch in UTC,
        /// shifted into the local zone. A value outside the DateTime range falls back to the
        /// current local time.
        /// </summary>
        private DateTime ConvertEpochTimeToLocalDateTime(double epochDate)
        {
            DateTime dateTime;
            try
            {
                dateTime = new DateTime(1970, 1, 1);
                dateTime = dateTime.AddMilliseconds(epochDate);
                dateTime = dateTime.ToLocalTime();
            }
            catch (Exception)
            {
                dateTime = DateTime.Now;
            }
            return dateTime;
        }

        /// <summary>
        /// Uses the same epoch arithmetic without local-time conversion and formats with the
        /// current culture's short date pattern. Out-of-range values give an empty string.
        /// </summary>
        private string EpochDateFormatter(double epochDate)
        {
            try
            {
                var dateTime = new DateTime(1970, 1, 1);
                dateTime = dateTime.AddMilliseconds(epochDate);
                return dateTime.ToString(CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern);
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Accepts exactly eight characters in yyyyMMdd order under the invariant culture and
        /// re-renders them in the small date format from RegionSpecificStringGetter. Anything else,
        /// such as a wrong length or a month of 13, gives an empty string.
        /// </summary>
        private string CompactDateFormatter(string compactDate)
        {
            DateTime calimStatusDateTime;

            if (compactDate.Length == 8 && DateTime.TryParseExact(compactDate, "yyyyMMdd", CultureInfo.InvariantCulture,
                                  DateTimeStyles.None, out calimStatusDateTime))
                return calimStatusDateTime.ToString(RegionSpecificStringGetter.GetSmallDateFormat());

            return string.Empty;
        }

        /// <summary>
        /// Splits eight characters into year, month and day and adds the current time of day. Any
        /// other length returns DateTime.MinValue.
        /// </summary>
        private DateTime ConvertCompactDateTime(string date)
        {
            if (date.Length == 8)
            {
                int.TryParse(date.Substring(0, 4), out int year);
                int.TryParse(date.Substring(4,2), out int month);
                int.TryParse(date.Substring(6,2), out int day);
                var now = DateTime.Now;
                return new DateTime(year, month, day, now.Hour, now.Minute, now.Second, now.Millisecond);
            }
            return DateTime.MinValue; // unparsable 
        }

        /// <summary>
        /// Returns false so a caller can leave SaveStatuses with a single return statement; the
        /// message goes to the Info log.
        /// </summary>
        private bool RollBackThisTransaction(string message, IConnection _connection)
        {
            log.Info(message);
            _connection.Rollback();
            return false;
        }
    }
}
