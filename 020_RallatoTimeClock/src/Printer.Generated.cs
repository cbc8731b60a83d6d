using System;
using System.Runtime.InteropServices;

namespace Rallato.TimeClock
{
	/// <summary>
	/// Static wrapper over the native report printer; the private constructor keeps it from being
	/// instantiated.
	/// </summary>
	public sealed class Printer
	{
		/// <summary>
		/// Cdecl with ANSI marshalling must match the native export; the argument order must match
		/// its signature exactly, since the bools are passed by position.
		/// </summary>
		[DllImport("tcprtmgr.DLL", SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
		static extern bool PrintTimeClockReport(string SelectedProviders, Int32 StartDate, Int32 EndDate, Int32 ReportDate, bool bPayrollReport, bool bDetailedReport, bool bExportToFile, bool bTimePunchReport, bool IncludeNotes, bool bNewPage4EachEmp, bool bExcludeEmptyDays);

		private Printer() { }
		///-------------------------------------------------------------------------------------------------
		/// <summary>	Prints the time clock reports for the selected providers. </summary>
		///
		/// <param name="SelectedProviders">		 	The selected providers. </param>
		/// <param name="startingDate">				The starting date. </param>
		/// <param name="endingDate">				The ending date. </param>
		/// <param name="reportDate">				The report date. </param>
		/// <param name="printPayrollReport">		true to print payroll report. </param>
		/// <param name="includeDetails">			true to include, false to exclude the details. </param>
		/// <param name="exportToText">				true to export to text. </param>
		/// <param name="timePunchReport">			true to print the time punch report. </param>
		/// <param name="includeNotes">				true to include, false to exclude the notes. </param>
		/// <param name="bNewPage4EachEmp">			true to start a new page for each employee. </param>
		/// <param name="bExcludeEmptyDays">		true to exclude, false to include the empty days. </param>
		///
		/// <returns>	true if it succeeds, false if it fails. </returns>
		///-------------------------------------------------------------------------------------------------
		public static bool TimeClockReports(string SelectedProviders, DateTime startingDate, DateTime endingDate, DateTime reportDate, bool printPayrollReport, bool includeDetails, bool exportToText, bool timePunchReport, bool includeNotes, bool bNewPage4EachEmp, bool bExcludeEmptyDays)
		{
			// Stays false so any exception, including a missing or unloadable native library,
			// reports as failure instead of propagating.
			bool result = false;
			try
			{
				// The native side takes integer day values, so each DateTime goes through the same
				// converter before the call.
				int start = PORep.RALLATODateConverter.ToRallatoDate(startingDate);
				int end = PORep.RALLATODateConverter.ToRallatoDate(endingDate);
				int report = PORep.RALLATODateConverter.ToRallatoDate(reportDate);
				return PrintTimeClockReport(SelectedProviders, start, end, report, printPayrollReport, includeDetails, exportToText, timePunchReport, includeNotes, bNewPage4EachEmp, bExcludeEmptyDays);
			}
			catch { return result; }
		}

	}
}
