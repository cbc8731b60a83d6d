/*
 * Holds one line of a report section as ready-to-print strings: its label, monthly and
 * year-to-date actual, benchmark, variance and percentage values. Alongside these it keeps flag
 * icons and the keys and layout type that identify the row.
 */
using System.Drawing;

namespace RptPracticeDiagnostic
{
	class RowData
	{
		public int TotalsTypeKey;
		public string Name;
		public string PrevActual;
		public string Actual;
		public string BenchMark;
		public string Variance;
		public string YTD_Actual;
		public string YTD_BenchMark;
		public string YTD_Variance;

		public string PrevActualPercent;
		public string ActualPercent;
		public string YTD_percent;

		public Image FlagIcon;
		public int TotalID;
		public Image YTD_FlagIcon;
		public ERowColumnType RowType;
		public string MTD_Next;
		public string MTD_Percent;

		/// <summary>
		/// Every text field starts empty, both icons null, keys zero and layout right-justified, so
		/// columns that are never filled print blank.
		/// </summary>
		public RowData()
		{
			TotalsTypeKey = 0;
			Name = string.Empty;
			PrevActual = string.Empty;
			Actual = string.Empty;
			BenchMark = string.Empty;
			Variance = string.Empty;
			YTD_Actual = string.Empty;
			YTD_BenchMark = string.Empty;
			YTD_Variance = string.Empty;

			PrevActualPercent = string.Empty;
			ActualPercent = string.Empty;
			YTD_percent = string.Empty;

			FlagIcon = null;
			TotalID = 0;
			YTD_FlagIcon = null;
			RowType = ERowColumnType.RightJustified;
			MTD_Next = string.Empty;
			MTD_Percent = string.Empty;
		}
	}
}
