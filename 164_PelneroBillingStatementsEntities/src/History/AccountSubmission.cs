/*
 * Holds one statement submission for a guarantor: submission date, reference number, amount
 * billed, account and sender ids, format, message and raw data, a note, and the latest mail, email
 * and text status. AccountSubmissionCSVSource reads the date, name, billed amount, note and the
 * three statuses to build export rows.
 */
using Pelnero.Common.Entities;

namespace Pelnero.BillingStatements.Entities.History {
	public class AccountSubmission {
		public int SubmissionId { get; set; }
		public System.DateTime SubmissionDate { get; set; }
		public long StatementRefNum { get; set; }
		public string GuarantorName { get; set; }
		public int GuarantorId { get; set; }
		public decimal Billed { get; set; }
		public int QbAccountId { get; set; }
		public string SenderId { get; set; }
		public byte FormatId { get; set; }
		public string Message { get; set; }
		public string Data { get; set; }
		public StatementStatus MostRecentMailStatus { get; set; }
		public StatementStatus MostRecentEmailStatus { get; set; }
		public StatementStatus MostRecentTextStatus { get; set; }
		public string Note { get; set; }
	}
}
