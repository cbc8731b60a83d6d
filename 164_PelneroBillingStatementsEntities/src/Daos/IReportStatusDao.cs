/*
 * Declares setting a report record's status to Sent, NotSent or Failed, optionally on a supplied
 * connection.
 */
using Rallato.Persist.Common;

namespace Pelnero.BillingStatements.Entities.Daos {

	/// <summary>
	/// Values are explicit and not consecutive, and none is 0, so default(ReportStatus) matches no
	/// named member.
	/// </summary>
	public enum ReportStatus {
		Sent = 4,
		NotSent = 5,
		Failed = 10
	}

	public interface IReportStatusDao {
		void Set(ReportStatus status, int recordId);
		void Set(ReportStatus status, int recordId, IConnection connectionParam);
	}
}
