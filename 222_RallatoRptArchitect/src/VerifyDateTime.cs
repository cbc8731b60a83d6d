using System;
using System.Windows.Forms;

namespace Rallato.RptArchitect
{
	/// <summary>
	/// Summary description for VerifyDateTime.
	/// </summary>
	public class VerifyDateTime
	{
		private VerifyDateTime(){}
		/// <summary>
		/// Checks if a date ranges is valid
		/// </summary>
		/// <param name="dateFrom">from date</param>
		/// <param name="dateTo">end date</param>
		/// <returns><see langword="true"/> if valid date else <see langword="false"/></returns>
		public static bool IsDateRangeValid(DateTime dateFrom, DateTime dateTo)
		{
			// Compares year, then month, then day only, so the time of day is ignored and equal
			// days count as a valid range.
			bool IsRangeValid = false;
			if(dateFrom.Year < dateTo.Year)
				IsRangeValid = true;
			else if(dateFrom.Year == dateTo.Year)
			{
				if(dateFrom.Month < dateTo.Month)
					IsRangeValid = true;
				else if(dateFrom.Month == dateTo.Month)
					if(dateFrom.Day <= dateTo.Day)
						IsRangeValid = true;
			}
			return IsRangeValid;
		}
		/// <summary>
		/// Checks if the dates are same or not
		/// </summary>
		/// <param name="date1">date 1</param>
		/// <param name="date2">date 2</param>
		/// <returns><see langword="true"/> if dates are same else <see langword="false"/></returns>
		public static bool IsSameDate(DateTime date1, DateTime date2)
		{
			// Time of day and DateTimeKind are ignored.
			bool value = false;
			if(date1.Year == date2.Year && date1.Month == date2.Month && date1.Day == date2.Day)
				value = true;
			return value;
		}
	}
}
