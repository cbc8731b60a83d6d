/*
 * Turns AccountSubmission records into CSV rows whose cells follow a caller-chosen list of column
 * headers. The constructor fixes Headers from the given names; ConvertListToRow then walks those
 * headers in order for each submission, building one string list per record, and stores the result
 * in Rows. Rows is null until ConvertListToRow has run, so it must be called before Rows is read,
 * and each call replaces the previous rows.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Rallato.Common.Helpers;

namespace Pelnero.BillingStatements.Entities.History {
	public class AccountSubmissionCSVSource : ICSVSource {
		/// <summary>
		/// The column names are copied into a list once here, so later changes to the caller's
		/// sequence do not reach Headers; a null sequence makes ToList throw ArgumentNullException.
		/// </summary>
		public AccountSubmissionCSVSource(IEnumerable<string> exportedColumns) {
			Headers = exportedColumns.ToList();
		}

		/// <summary>
		/// A null list is treated as empty, so Rows ends up an empty sequence rather than null.
		/// </summary>
		public void ConvertListToRow(List<AccountSubmission> accountSubmissions) {
			if (accountSubmissions == null)
				accountSubmissions = new List<AccountSubmission>();
			var rows = new List<List<string>>();
			foreach (var accountSubmission in accountSubmissions) {
				var list = new List<string>();
				// Cells are added in header order, so headers [Notes, Total Billed] with a Billed
				// of 125.50m give [note, "125.50"].
				foreach (var header in Headers) {
					// Matching is an exact, case-sensitive comparison against the
					// AccountSubmissionColumns constants; a header that matches none adds no cell
					// to the row.
					switch (header)
					{
						case AccountSubmissionColumns.Date:
							// DateTime.MinValue, the default for an unset date, becomes an empty
							// cell; other dates use MM/dd/yyyy with the current culture's date
							// separator, since no format provider is passed.
							list.Add( accountSubmission.SubmissionDate == System.DateTime.MinValue ? "" : accountSubmission.SubmissionDate.ToString("MM/dd/yyyy"));
							break;
						case AccountSubmissionColumns.GuarantorName:
							// The name is added as it stands, which may be null.
							list.Add(accountSubmission.GuarantorName);
							break;
						case AccountSubmissionColumns.TotalBilled:
							// Invariant culture keeps a period as the decimal separator whatever
							// the machine's locale, e.g. 1234.5m gives "1234.5".
							list.Add(accountSubmission.Billed.ToString(CultureInfo.InvariantCulture));
							break;
						case AccountSubmissionColumns.MailStatus:
							// A status code of 0 becomes an empty cell; any other code is written
							// as its ToString text.
							list.Add(accountSubmission.MostRecentMailStatus.StatusCode == 0 ? "" : accountSubmission.MostRecentMailStatus.StatusCode.ToString());
							break;
						case AccountSubmissionColumns.MailStatusDate:
							// Same rule as the submission date: MinValue gives an empty cell.
							list.Add(accountSubmission.MostRecentMailStatus.StatusDate == System.DateTime.MinValue ? "" : accountSubmission.MostRecentMailStatus.StatusDate.ToString("MM/dd/yyyy"));
							break;
						case AccountSubmissionColumns.MailStatusMessage:
							list.Add(accountSubmission.MostRecentMailStatus.Message);
							break;
						case AccountSubmissionColumns.Notes:
							list.Add(accountSubmission.Note);
							break;
						// Text and email status columns follow the same empty-on-zero and
						// empty-on-MinValue rules as the mail ones.
						case AccountSubmissionColumns.TextStatus:
							list.Add(accountSubmission.MostRecentTextStatus.StatusCode == 0 ? "" : accountSubmission.MostRecentTextStatus.StatusCode.ToString());
							break;
						case AccountSubmissionColumns.TextStatusDate:
							list.Add(accountSubmission.MostRecentTextStatus.StatusDate == System.DateTime.MinValue ? "" : accountSubmission.MostRecentTextStatus.StatusDate.ToString("MM/dd/yyyy"));
							break;
						case AccountSubmissionColumns.TextStatusMessage:
							list.Add(accountSubmission.MostRecentTextStatus.Message);
							break;
						case AccountSubmissionColumns.EmailStatus:
							list.Add(accountSubmission.MostRecentEmailStatus.StatusCode == 0 ? "" : accountSubmission.MostRecentEmailStatus.StatusCode.ToString());
							break;
						case AccountSubmissionColumns.EmailStatusDate:
							list.Add(accountSubmission.MostRecentEmailStatus.StatusDate == System.DateTime.MinValue ? "" : accountSubmission.MostRecentEmailStatus.StatusDate.ToString("MM/dd/yyyy"));
							break;
						case AccountSubmissionColumns.EmailStatusMessage:
							list.Add(accountSubmission.MostRecentEmailStatus.Message);
							break;
					}
				}
				rows.Add(list);
			}
			// Rows is assigned only after every submission is converted, so an exception partway
			// through leaves the earlier Rows unchanged.
			Rows=rows;
		}

		/// <summary>
		/// Set once in the constructor.
		/// </summary>
		public IEnumerable<string> Headers { get; }

		/// <summary>
		/// Null until ConvertListToRow first runs.
		/// </summary>
		public IEnumerable<IEnumerable<string>> Rows { get; private set; }
	}
}
