/*
 * Maps the fixed set of built-in reports to GUID strings. A GUID can be looked up either by report
 * title or by the unique-name prefix of a report file name. Both lookups scan the same static
 * table with an ordinal, case-insensitive comparison. When nothing matches, they throw
 * ArgumentOutOfRangeException instead of returning null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.Common.Helpers;

namespace Rallato.ReportManager.PAConversionTool {
	public class ReportGuidGetter {
		/// <summary>
		/// ReportData Value is GUID number
		/// </summary>
		private static readonly Dictionary<(string UniqueName, string Name), string> ReportsData = new() {
			{ ("RALLATO}00001", "Accounts Receivable Trends"), "83059E8B-7A83-470B-9811-EF33658F5E77" },
			{ ("RALLATO}00004", "Adjustment Summary"), "C7D079AE-492A-4617-9EE6-28268BA06AF6" },
			{ ("RALLATO}00006", "Continuing Care Statistics"), "4378BEF7-685E-46D9-AE4B-A4569AF8131C" },
			{ ("RALLATO}00009", "Day Sheet Report"), "CCB2DABE-795A-47EA-8D78-66697C95470F" },
			{ ("RALLATO}00010", "Insurance Payment Summary"), "7B934D9F-B6B0-4D43-B277-1B4639935A1B" },
			{ ("RALLATO}00014", "Insurance Transaction Analysis"), "FE3D0877-1B99-4680-9A6D-22A931C7070D" },
			{ ("RALLATO}00012", "New Patient Summary"), "8ACF3940-4C19-4C00-A64B-3679AA55E39E" },
			{ ("RALLATO}00002", "Payment Summary"), "D371DB40-7A6C-492D-B545-644D47C40E95" },
			{ ("RALLATO}00016", "Practice Goals Analysis"), "A81EF522-C9CC-49EA-93AA-396A7BEE5C5D" },
			{ ("RALLATO}00008", "Procedure Code Summary"), "6740855E-9B83-47C7-8F5F-E9C2B0E968B8" },
			{ ("RALLATO}00003", "Production Summary"), "6740855E-9B83-47C7-8F5F-E9C2B0E968B8" },
			{ ("RALLATO}00013", "Provider Aging Report"), "EB0B72F4-A10C-4B85-944C-5549E0A27A11" },
			{ ("RALLATO}00007", "Referral Analysis Report"), "688AD505-9078-4BC7-9144-83E4131A777F" },
			{ ("RALLATO}00005", "Schedule Summary Report"), "15836E1C-BE83-4649-AADB-123C0C844C27" },
			{ ("RALLATO}00015", "Schedule Production Analysis"), "FFEC3501-85D3-4D40-9711-C8F86F3D4076" },
		};

		/// <summary>
		/// The report title from v3 (aka Title) is now Name when importing
		/// </summary>
		/// <param name="reportTitle"></param>
		/// <returns></returns>
		public string GetGUIDByTitle(string reportTitle) {
			// When no entry matches, FirstOrDefault returns a default KeyValuePair whose Value is
			// null, and that null is what triggers the throw.
			return ReportsData.FirstOrDefault(rd => rd.Key.Name.EqualsOrdinalIgnoreCase(reportTitle)).Value
				   ?? throw new ArgumentOutOfRangeException(nameof(reportTitle), $"There is no report with title {reportTitle}");
		}

		public string GetGUIDByFileName(string fileName) {
			// The unique name is the text before the first underscore. For example,
			// "RALLATO}00003_a.rpt" gives "RALLATO}00003". A name with no underscore is used
			// whole.
			string reportUniqueName = string.Concat(fileName.TakeWhile(c => c != '_'));

			// The same null-Value test applies here: a name such as "REPORT_x.rpt" has the prefix
			// "REPORT", which is not in the table, so it throws.
			return ReportsData.FirstOrDefault(rd => rd.Key.UniqueName.EqualsOrdinalIgnoreCase(reportUniqueName)).Value
				   ?? throw new ArgumentOutOfRangeException(nameof(fileName), $"Report with file name {fileName} cannot be recognized");
		}
	}
}
