/*
 * Reads statement submission history. Each public method supplies an inner SELECT over
 * admin.accountsubmissions, and Load wraps it in a larger query that attaches the guarantor's name
 * and the latest emailed, mailed and texted status for each submission and statement. Rows are
 * mapped through MyAccountSubmissionsRecord into AccountSubmission objects, whose three
 * StatementStatus members carry those latest statuses. LoadAllSubmissions uses the caller's
 * connection and never filters; the other loaders use a fresh connection and take a flag that
 * drops rows whose statuses all read 101.
 */
using Pelnero.BillingStatements.Entities.History;
using Pelnero.BillingStatements.History;
using Pelnero.Common.Entities;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.PORep.Misc;
using Brivino.Logging;
using System;
using System.Collections.Generic;

namespace Pelnero.BillingStatements.DataAccess.Daos
{
	public class SubmissionHistoryDao : ISubmissionHistoryDao
	{
		private readonly ILog log = Logging.MakeLogger(typeof(SubmissionHistoryDao));

		public List<AccountSubmission> LoadSubmissionsForAllGuarantors()
		{	
			return LoadSubmissionsForAllGuarantors(true);
		}

		public List<AccountSubmission> LoadSubmissionsForAllGuarantors(bool hideNotSentStatements)
		{
			// For each guarantor this keeps the submission rows that have that guarantor's latest
			// submissiondate, so two submissions sharing that date both come back. The grouped
			// table is built from the same table, so each group finds its matching row.
			var sqlSelect = "SELECT A.*" +
							"      FROM admin.accountsubmissions A" +
							"      RIGHT JOIN " +
							"          (SELECT guarid, " +
							"                  MAX(submissiondate) sd " +
							"           FROM admin.accountsubmissions" +
							"      		GROUP BY guarid) sub " +
							"       ON A.guarid = sub.guarid" +
							"      AND A.submissiondate = sub.sd ";
				return Load(null, sqlSelect, hideNotSentStatements);
		}

		public List<AccountSubmission> LoadAllSubmissions(IConnection con)
		{
			var sqlSelect = "SELECT *" +
			                "      FROM admin.accountsubmissions";
			return Load(con, sqlSelect);
		}

		public List<AccountSubmission> LoadSubmissionsByGuarantor(int guarId, bool hideNotSentStatements)
		{
			var sqlSelect = "SELECT *" +
			                "      FROM admin.accountsubmissions A " +
			                $"     WHERE guarid = {guarId} ";

			return Load(null, sqlSelect, hideNotSentStatements);
		}

		public List<AccountSubmission> LoadSubmissionsByMonth(DateTime date, bool hideNotSentStatements)
		{
			// Only the month and year of date are used, so a date on the 15th selects every
			// submission in that month.
			var sqlSelect = "SELECT *" +
			                "      FROM admin.accountsubmissions A " +
			                $"     WHERE MONTH(submissiondate) = {date.Month} AND YEAR(submissiondate) = {date.Year} ";

			return Load(null, sqlSelect, hideNotSentStatements);
		}

		public List<AccountSubmission> LoadSubmissionsBySubmissionDate(DateTime date, bool hideNotSentStatements)
		{
			// Day, month and year are compared separately, so the time of day on both sides is
			// ignored.
			var sqlSelect = "SELECT *" +
							"      FROM admin.accountsubmissions A " +
							$"     WHERE DAYOFMONTH(submissiondate) = {date.Day} AND MONTH(submissiondate) = {date.Month} " +
							$"     AND YEAR(submissiondate) = {date.Year} ";
				
			return Load(null, sqlSelect, hideNotSentStatements);
		}

		private List<AccountSubmission> Load(IConnection con,  string selectStatement, bool hideNotSentStatements = false)
		{
			// A null connection makes Load create its own from a new Manager.
			var conn = con ?? new Manager().CreateConnection();
			// For each submission and statement, every status join finds the latest statusdate for
			// one status type, then joins back to fetch that row's status, message and date. The
			// enum values are cast to byte and written with :D, so the SQL holds numbers. LEFT
			// JOIN keeps submissions that have no status of that type and leaves those columns
			// NULL. If two status rows share the latest date, the submission appears once for each
			// of them.
			var sqlSelect = "SELECT " +
			                "	submissionid, statementrefnum, submissiondate, guarid, billed, " +
			                "	emailedStatus, emailedstatustype, emailedmessage, emailedstatusdate, " + 
			                "	mailedStatus, mailedstatustype, mailedmessage, mailedstatusdate, " + 
			                "	textedStatus, textedstatustype, textedmessage, textedstatusdate, " + 
			                "	firstname, lastname, note, qbaccountid, senderid, formatid, data FROM " +
			                $"    ({selectStatement}) accounts" +
			                "    LEFT JOIN     " +
			                "    (SELECT A2.status as emailedStatus, A2.statustype as emailedstatustype, " +
			                "            A2.message as emailedmessage, A2.statusdate as emailedstatusdate," +
			                "     	A2.submissionid as emailsubid, A2.statementrefnum as emailrefnum" +
			                "     FROM admin.accountsubmissionstatus A2" +
			                "     RIGHT JOIN " +
			                "         (SELECT MAX(statusdate) statusdate2," +
			                "                 submissionid," +
			                "                 statementrefnum " +
			                "          FROM admin.accountsubmissionstatus" +
			                $"          WHERE statustype = {((byte) AccountSubmissionStatusType.Emailed):D} " +
			                "          GROUP BY submissionid, statementrefnum) intmailedstatus " +
			                "      ON A2.statusdate = intmailedstatus.statusdate2" +
			                "     AND A2.submissionid = intmailedstatus.submissionId" +
			                "     AND A2.statementRefNum = intmailedstatus.statementRefNum " +
							$"     AND A2.statustype = {((byte) AccountSubmissionStatusType.Emailed):D}) eMailedstatus  " +
			                "ON accounts.submissionId = emailsubid AND accounts.statementRefNum = emailrefnum " +
			                "LEFT JOIN " +
			                "    (SELECT A2.status as mailedStatus, A2.statustype as mailedstatustype, " +
			                "            A2.message as mailedmessage, A2.statusdate as mailedstatusdate," +
			                "     	A2.submissionid as mailsubid, A2.statementrefnum as mailrefnum" +
			                "     FROM admin.accountsubmissionstatus A2" +
			                "     RIGHT JOIN " +
			                "         (SELECT MAX(statusdate) statusdate2," +
			                "                 submissionid," +
			                "                 statementrefnum " +
			                "          FROM admin.accountsubmissionstatus" +
			                $"          WHERE statustype = {((byte) AccountSubmissionStatusType.Mailed):D} " +
			                "          GROUP BY submissionid," +
			                "                   statementrefnum) intmailedstatus" +
			                "      ON A2.statusdate = intmailedstatus.statusdate2" +
			                "     AND A2.submissionid = intmailedstatus.submissionId" +
			                "     AND A2.statementRefNum = intmailedstatus.statementRefNum " +
			                $"     AND A2.statustype = {((byte) AccountSubmissionStatusType.Mailed):D}) mailedstatus  " +
			                "ON accounts.submissionId = mailsubid AND accounts.statementRefNum = mailrefnum " +
			                "LEFT JOIN " +
			                "    (SELECT A2.status as textedStatus, A2.statustype as textedstatustype, " +
			                "            A2.message as textedmessage, A2.statusdate as textedstatusdate," +
			                "     	A2.submissionid as textsubid, A2.statementrefnum as textrefnum  " +
			                "     FROM admin.accountsubmissionstatus A2" +
			                "     RIGHT JOIN " +
			                "         (SELECT MAX(statusdate) statusdate2," +
			                "                 submissionid," +
			                "                 statementrefnum " +
			                "          FROM admin.accountsubmissionstatus" +
			                $"          WHERE statustype = {((byte) AccountSubmissionStatusType.Texted):D} " +
			                "          GROUP BY submissionid," +
			                "                   statementrefnum) inttextedstatus" +
			                "      ON A2.statusdate = inttextedstatus.statusdate2" +
			                "     AND A2.submissionid = inttextedstatus.submissionId" +
			                "     AND A2.statementRefNum = inttextedstatus.statementRefNum " +
			                $"     AND A2.statustype = {((byte) AccountSubmissionStatusType.Texted):D}) textedstatus  " +
			                "ON accounts.submissionId = textsubid AND accounts.statementRefNum = textrefnum " +
			                "LEFT JOIN " +
			                "	(SELECT firstname, lastname, patid, isguar FROM admin.patient) patientRec " +
			                "ON accounts.guarid = patientRec.patid ";

			if (hideNotSentStatements)
			{
				// Under SQL three-valued logic, a row is kept only when at least one status is
				// present and not 101; rows whose statuses are all 101 or NULL are dropped.
				sqlSelect += " WHERE NOT (mailedStatus = 101 AND emailedStatus = 101 AND textedStatus = 101)";
			}



			// No parameters are bound, since every value is already written into the SQL text.
			var parameters = new List<SPParamTuple>();
			var result = conn.ExecuteSQLQuerySelect<MyAccountSubmissionsRecord>(sqlSelect, parameters.ToArray());
			return BuildAccountSubmissions(result);
		}

		private List<AccountSubmission> BuildAccountSubmissions(List<MyAccountSubmissionsRecord> result)
		{
			// GuarantorName is built as "Last, First" from the patient join on guarid; null names
			// concatenate as empty strings.
			return result.ConvertAll<AccountSubmission>(x => new AccountSubmission
			{
				SubmissionId = x.SubmissionId,
				Billed = x.Billed,
				GuarantorId = x.GuarantorId,
				GuarantorName = x.LastName + ", " + x.FirstName,
				StatementRefNum = x.StatementRefNum,
				SubmissionDate = x.SubmissionDate,
				MostRecentMailStatus = BuildMailStatus(x),
				MostRecentEmailStatus = BuildEmailStatus(x),
				MostRecentTextStatus = BuildTextStatus(x),
				Note = x.Note,
				QbAccountId = x.QbAccountId,
				SenderId = x.SenderId,
				Data = x.Data,
				FormatId = x.FormatId
			});
		}

		private StatementStatus BuildMailStatus(MyAccountSubmissionsRecord x)
		{
			log.Debug($"Build Mail Statement Status {x.SubmissionId}:{x.StatementRefNum} ");
			return new StatementStatus
			{
				StatusCode = BuildStatusCode(x.MailStatus),
				StatusDate = x.MailStatusDate,
				StatusType = x.MailType,
				Message = x.MailStatusMessage,
				StatementRefNum = x.StatementRefNum,
				SubmissionId = x.SubmissionId
			};
		}

		private StatementStatus BuildEmailStatus(MyAccountSubmissionsRecord x)
		{
			log.Debug($"Build EMail Statement Status {x.SubmissionId}:{x.StatementRefNum} ");
			return new StatementStatus
			{
				StatusCode = BuildStatusCode(x.EMailStatus),
				StatusDate = x.EMailStatusDate,
				StatusType = x.EMailType,
				Message = x.EMailStatusMessage,
				StatementRefNum = x.StatementRefNum,
				SubmissionId = x.SubmissionId
			};
		}

		private StatementStatus BuildTextStatus(MyAccountSubmissionsRecord x)
		{
			log.Debug($"Build Text Statement Status {x.SubmissionId}:{x.StatementRefNum} ");
			return new StatementStatus
			{
				StatusCode = BuildStatusCode(x.TextStatus),
				StatusDate = x.TextStatusDate,
				StatusType = x.TextType,
				Message = x.TextStatusMessage,
				StatementRefNum = x.StatementRefNum,
				SubmissionId = x.SubmissionId
			};
		}

		/// <summary>
		/// Maps a stored byte to AccountSubmissionStatusCode and falls back to NotSent for any
		/// value the enum does not define. Enum.IsDefined throws when the enum's underlying type is
		/// not byte; the catch logs that case and also returns NotSent.
		/// </summary>
		private AccountSubmissionStatusCode BuildStatusCode(byte status)
		{
			try
			{
				if (Enum.IsDefined(typeof(AccountSubmissionStatusCode), status))
					return (AccountSubmissionStatusCode)status;
			}
			catch (Exception e)
			{
				log.Error($"Unknown status [{status}] in database.", e);
			}
			return AccountSubmissionStatusCode.NotSent;
		}
	}
}
