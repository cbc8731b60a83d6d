/*
 * Defines the column header names AccountSubmissionCSVSource switches on; a caller's column names
 * must equal these strings exactly, including case and spaces, for their cells to be filled.
 */
namespace Pelnero.BillingStatements.Entities.History {
	public static class AccountSubmissionColumns {
		public const string
			Date = "Date",
			GuarantorName = "Guarantor Name",
			TotalBilled = "Total Billed",
			MailStatus = "Mail Status",
			MailStatusDate = "Mail Status Date",
			MailStatusMessage = "Mail Status Message",
			Notes = "Notes",
			TextStatus = "Text Status",
			TextStatusDate = "Text Status Date",
			TextStatusMessage = "Text Status Message",
			EmailStatus = "Email Status",
			EmailStatusDate = "Email Status Date",
			EmailStatusMessage = "Email Status Message";
	}
}
