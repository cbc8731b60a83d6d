/*
 * Provides a logger that forwards to an optional delegate, plus extensions that turn date options,
 * relative offsets and recurrence patterns into dates and display text. CalculateDateRange
 * resolves each end of a range from absolute dates or through GetRelativeDate. Future offsets go
 * through GetOffsetToFutureDate, and past offsets negate the units and reuse it. The Parse methods
 * loop over enum values and compare against the same StringValue output, so changing a label also
 * changes what parses.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Rallato.Common.RecurringTasks
{
	/// <summary>
	/// Every message goes to the delegate when one was supplied; Error-level messages are also
	/// echoed to the console whether or not a delegate exists.
	/// </summary>
	public class StandardizedLogHandler
	{
		private AddLogData _logDelegate = null;

		public StandardizedLogHandler( AddLogData logDelegate )
		{
			_logDelegate = logDelegate;
		}

		public void LogError(string text)
		{
			AddLog(ELogLevel.Error, text);
		}

		public void LogInfo( string text)
		{
			AddLog(ELogLevel.InfoDetail, text);
		}

		/// <summary>
		/// Wraps the caller's context in brackets, adds the exception message, then puts the stack
		/// trace on a new line, all at Error level.
		/// </summary>
		public void LogExceptionError( string text, Exception e )
		{
			string tmpText = "Exception encountered [" + text + "]: " + e.Message;

			tmpText += "\r\nStack trace : " + e.StackTrace + " ";

			AddLog(ELogLevel.Error, tmpText);
		}

		public void AddLog(ELogLevel logLevel, string text)
		{
			if (_logDelegate != null)
				_logDelegate(logLevel, text);

			if (logLevel == ELogLevel.Error)
				Console.WriteLine(text);
		}
	}


	public static class RecurrancePatternExtensionHelper
	{
		#region Helper Extension Methods

		/// <summary>
		/// Only values above NonOrdinal and up to December get a name; the enum's numeric value is
		/// passed as the month number to the current culture's month names.
		/// </summary>
		public static string	StringValue( this EMonthOrdinal eMonth)
		{
			return ((eMonth > EMonthOrdinal.NonOrdinal && eMonth <= EMonthOrdinal.December) ? DateTimeFormatInfo.CurrentInfo.GetMonthName((int)eMonth) : "Undefined");
		}

		/// <summary>
		/// Empty names are dropped (12-month calendars leave the thirteenth slot empty) and indexes
		/// restart from 0. A case-insensitive match returns index plus one, e.g. "march" in an
		/// English culture gives 2 + 1 = 3. No match gives NonOrdinal.
		/// </summary>
		public static EMonthOrdinal ParseMonthString(this string monthName)
		{
			EMonthOrdinal eReturn = EMonthOrdinal.NonOrdinal;

			var monthNames = DateTimeFormatInfo.CurrentInfo.MonthNames.Where(m => m != string.Empty)
				.Select((m, i) => new { Name = m, Index = i })
				.ToDictionary(x => x.Index, x => x.Name);

			foreach (KeyValuePair<int, string> monthPair in monthNames)
				if (monthPair.Value.ToUpper() == monthName.ToUpper())
				{
					eReturn = (EMonthOrdinal)((short)monthPair.Key + 1);
					break;
				}
			return(eReturn);
		}

		/// <summary>
		/// Negative units move backward, which is how GetOffsetToPriorDate works. None and Today
		/// ignore units. Any other value, Undefined included, throws. AddMonths clamps, so the 31st
		/// plus one month lands on the last day of a shorter month.
		/// </summary>
		public static DateTime	GetOffsetToFutureDate( this	ERelativeDateOffset	eOffset, int units, DateTime	useDate)
		{
			DateTime			myReturnDate;

			switch (eOffset)
			{
				default:		    throw new Exception("invalid offset may not be used to calculate");
				case ERelativeDateOffset.None:
				// Today (262's day sheet default) is the day itself, whatever the units.
				case ERelativeDateOffset.Today:
					myReturnDate = useDate;
					break;
				case ERelativeDateOffset.Days:
					myReturnDate = useDate.AddDays(units);
					break;
				case ERelativeDateOffset.Weeks:
					myReturnDate = useDate.AddDays(7 * units);
					break;
				case ERelativeDateOffset.Months:
					myReturnDate = useDate.AddMonths(units);
					break;
				case ERelativeDateOffset.Years:
					myReturnDate = useDate.AddYears(units);
					break;
			}
			return(myReturnDate);
		}

		/// <summary>
		/// Swaps the ends when needed so Item1 is never later than Item2, e.g. a from of "Next 5
		/// days" and a to of "Today" becomes today through five days ahead.
		/// </summary>
		public static Tuple<DateTime,DateTime> CalculateDateRange(this ISpecificDateOrRangeData data, DateTime asOfDate)
		{
			Tuple<DateTime, DateTime> myReturn = CalculateDateRangeDoNotFlip(data, asOfDate);
			if (myReturn.Item1 > myReturn.Item2)
				myReturn = new Tuple<DateTime, DateTime>(myReturn.Item2, myReturn.Item1);

			return myReturn;
		}

		/// <summary>
		/// Absolute ranges are returned exactly as stored; only relative ends are resolved against
		/// asOfDate.
		/// </summary>
		private static Tuple<DateTime,DateTime> CalculateDateRangeDoNotFlip(this ISpecificDateOrRangeData data, DateTime asOfDate)
		{
			DateTime tmpFromDate;
			DateTime tmpToDate;

			if (data.UseAbsoluteRange)
			{
				tmpFromDate = data.FromAbsoluteDate;
				tmpToDate = data.ToAbsoluteDate;
			}
			else
			{
				tmpFromDate = GetRelativeDate(data.FromDateOption, data.FromRelativeDateOffset, data.FromUnitValue,
													 asOfDate);

				tmpToDate = GetRelativeDate(data.ToDateOption, data.ToRelativeDateOffset, data.ToUnitValue, asOfDate);

				//A to date of DateTime.MinValue means no limit.  In cases where the dates
				//are flipped we want it to sort to the end, therefore we use the max date value instead.  
				if (tmpToDate == DateTime.MinValue)
					tmpToDate = DateTime.MaxValue;

			}
			return new Tuple<DateTime, DateTime>(tmpFromDate, tmpToDate);
		}

		/// <summary>
		/// All gives MinValue, which the caller turns into MaxValue at the to end, so All leaves
		/// that side unbounded. On keeps asOfDate's time of day, and Undefined or other unlisted
		/// options throw.
		/// </summary>
		private static DateTime GetRelativeDate(EDateOption eOption, ERelativeDateOffset relativeDateOffset, int unitValue, DateTime asOfDate)
		{
			DateTime tmpFinalDate;
			switch (eOption)
			{
				default:
					throw new Exception("Date Range can not be calculated for invalid DateOption.");
				case EDateOption.All:
					tmpFinalDate = DateTime.MinValue;
					break;
				case EDateOption.Today:
					// Uses the date part of asOfDate, so Today follows the date passed in.
					tmpFinalDate = asOfDate.Date;
					break;
				// The date option combo of Rallato.Controls.Core names its choices On, Ago and After: the date
				// itself, and the same offsets as Previous and Next.
				case EDateOption.On:
					tmpFinalDate = asOfDate;
					break;
				case EDateOption.Next:
				case EDateOption.After:
					tmpFinalDate = relativeDateOffset.GetOffsetToFutureDate(unitValue, asOfDate);
					break;
				case EDateOption.Previous:
				case EDateOption.Ago:
					tmpFinalDate = relativeDateOffset.GetOffsetToPriorDate(unitValue, asOfDate);
					break;
			}
			return tmpFinalDate;
		}

		public static bool ShouldFlipRange(this ISpecificDateOrRangeData data)
		{
			// Any All or Undefined end means no flip and skips the calculation, which would
			// otherwise throw on Undefined.
			if (data.ToDateOption == EDateOption.All ||
				data.FromDateOption == EDateOption.All ||
				data.ToDateOption == EDateOption.Undefined ||
				data.FromDateOption == EDateOption.Undefined)
				return false;
			//Return the results of a calculation here - not pre-calculated data.
			//This way the range will compensate for asyncronous changes in field values when trying to determine if a change to on causes a flip of another.
			var tmpRange = CalculateDateRangeDoNotFlip(data, DateTime.Today);

			return tmpRange.Item1 > tmpRange.Item2;
		}

		public static DateTime	GetOffsetToPriorDate( this	ERelativeDateOffset	eOffset, int units, DateTime	useDate)
		{
			return(eOffset.GetOffsetToFutureDate((-1 * units), useDate));
		}

		/// <summary>
		/// For Months the result is the first day of the month units before useDate's month. From
		/// the 15th of month M with units 2: the adjusted date is the last day of M-1, minus 2
		/// months gives a day in M-3, snapping to the 1st and adding a month gives the 1st of M-2.
		/// Other offsets behave like GetOffsetToPriorDate.
		/// </summary>
		public static DateTime GetAdjustedOffsetToPriorDate(this ERelativeDateOffset eOffset, int units, DateTime useDate)
		{
			DateTime tmpAdjusteDate = eOffset.GetAdjustedDate(units, useDate);

			var tmpReturn = eOffset.GetOffsetToPriorDate(units, tmpAdjusteDate);

			if (eOffset == ERelativeDateOffset.Months)
			{
				tmpReturn = new DateTime(tmpReturn.Year, tmpReturn.Month, 1);
				tmpReturn = tmpReturn.AddMonths(1);
			}

			return tmpReturn;
		}

		/// <summary>
		/// For Months, returns the last day of the previous month at midnight; every other offset
		/// returns useDate unchanged.
		/// </summary>
		public static DateTime GetAdjustedDate(this ERelativeDateOffset eOffset, int units, DateTime useDate)
		{
			DateTime tmpReturn = useDate;

			if (eOffset == ERelativeDateOffset.Months)
			{
				tmpReturn = new DateTime(useDate.Year, useDate.Month, 1);
				tmpReturn = tmpReturn.AddDays(-1);
			}

			return tmpReturn;
		}

		/// <summary>
		/// useAgo only changes the four unit labels. Today has no case and returns empty, like
		/// Undefined.
		/// </summary>
		public static string	StringValue( this ERelativeDateOffset eOffset, bool useAgo )
		{
			switch (eOffset)
			{
				case ERelativeDateOffset.Undefined:			return("");
				case ERelativeDateOffset.None:				return("None");
				case ERelativeDateOffset.Days:				return(useAgo ? "Day(s) ago" : "Day(s)");
				case ERelativeDateOffset.Weeks:				return(useAgo ? "Week(s) ago" : "Week(s)");
				case ERelativeDateOffset.Months:			return(useAgo ? "Month(s) ago" : "Month(s)");
				case ERelativeDateOffset.Years:				return(useAgo ? "Year(s) ago" : "Year(s)");
			}
			return("");
		}

		/// <summary>
		/// Returns the first value, in Enum.GetValues order, whose label matches exactly and
		/// case-sensitively.
		/// </summary>
		private static ERelativeDateOffset ParseRelativeDateOffset( string offsetString, bool useAgo)
		{
			foreach (ERelativeDateOffset offset in Enum.GetValues(typeof(ERelativeDateOffset)))
			{
				if (offset.StringValue(useAgo) == offsetString)
					return(offset);
			}

			return(ERelativeDateOffset.Undefined);
		}

		/// <summary>
		/// Because both label forms are tried, "Day(s) ago" and "Day(s)" both map to Days;
		/// unmatched text gives Undefined.
		/// </summary>
		public static ERelativeDateOffset ParseRelativeDateOffset(this string offsetString)
		{
			ERelativeDateOffset  myReturn = ParseRelativeDateOffset(offsetString, true);  //First look for a match with "Ago"

			if (myReturn == ERelativeDateOffset.Undefined)				//If we failed to find a match, then try without the "Ago" string
				myReturn = ParseRelativeDateOffset(offsetString, false);

			return(myReturn);
		}

		public static string StringValue( this DayOfWeek   eDayOfWeek)
		{
			return(eDayOfWeek.ToString());
		}

		/// <summary>
		/// Builds a readable summary for each pattern, with singular wording when the interval is
		/// 1. Weekly every 2 weeks on Monday and Friday gives "Every 2 weeks on Monday Friday "
		/// with a trailing space. The relative patterns read only the first weekday in WeekArray.
		/// An exception is written to the console and whatever text was built so far is returned.
		/// </summary>
		public static string StringValue( this IRecurrencePatternData data)
		{
			string tmpOffsetString = string.Empty;

			try
			{
				switch (data.RecurrencePattern)
				{
					case ERecurrancePattern.DailyNDays:
						{
							tmpOffsetString = data.OccursEveryNItterations == 1
												  ? "Daily [Every Day]"
												  : string.Format("Daily [Every {0} days]",
																  data.OccursEveryNItterations);
							break;
						}
					case ERecurrancePattern.DailyWeekdays:
						{
							tmpOffsetString = "Every Week Day";
							break;
						}
					case ERecurrancePattern.Weekly:
						{
							tmpOffsetString = data.OccursEveryNItterations == 1
												  ? "Every week on "
												  : string.Format("Every {0} weeks on ", data.OccursEveryNItterations);
							foreach (DayOfWeek week in data.WeekArray)
								tmpOffsetString += week.StringValue() + " ";

							break;
						}
					case ERecurrancePattern.MonthlySpecificDay:
						{
							tmpOffsetString =
								data.OccursEveryNItterations == 1
									? string.Format("Monthly [Day {0} of every month]", data.SecondaryInteration)
									: string.Format("Monthly [Day {1} of every {0} months]", data.OccursEveryNItterations,
													data.SecondaryInteration);
							break;
						}
					case ERecurrancePattern.MonthlyRelativeDate:
						{
							tmpOffsetString =
								data.OccursEveryNItterations == 1
									? string.Format("Monthly [{0} {1} of every month]", data.RelativeOrdinalOffset,
													data.WeekArray[0].StringValue())
									: string.Format("Monthly [{0} {1} of every {2} months]", data.RelativeOrdinalOffset,
													data.WeekArray[0].StringValue(), data.OccursEveryNItterations);
							break;
						}
					case ERecurrancePattern.YearlyRelativeDate:
						{
							tmpOffsetString =
								data.OccursEveryNItterations == 1
									? string.Format("Every year on the {0} {1} of {2}", data.RelativeOrdinalOffset,
													data.WeekArray[0].StringValue(), data.OrdinalMonth)
									: string.Format("Every {0} years on the {1} {2} of {3}",
													data.OccursEveryNItterations, data.RelativeOrdinalOffset,
													data.WeekArray[0].StringValue(), data.OrdinalMonth);
							break;
						}
					case ERecurrancePattern.YearlySpecificDate:
						{
							tmpOffsetString =
								data.OccursEveryNItterations == 1
									? string.Format("Every year on the {0} day of {1}", data.SecondaryInteration, data.OrdinalMonth)
									: string.Format("Every {0} years on the {1} day of {2}", data.OccursEveryNItterations, data.SecondaryInteration, data.OrdinalMonth);
							break;
						}
				}
			}
			catch (Exception e)
			{
				Console.WriteLine("Unable to convert recurrence pattern to string: " + e.Message);
			}

			return tmpOffsetString;
		}

		public static string StringValue(this EDateOption eDateOption)
		{
			switch (eDateOption)
			{
				case EDateOption.Undefined: return ("");
				case EDateOption.Previous: return ("Previous");
				case EDateOption.Next:		return ("Next");
				case EDateOption.Today:		return ("Today");
				case EDateOption.All:		return ("All Dates");
				case EDateOption.On:		return ("On");
				case EDateOption.Ago:		return ("Ago");
				case EDateOption.After:		return ("After");
			}

			return ("");
		}

		/// <summary>
		/// Exact, case-sensitive match against StringValue labels, so "All Dates" rather than "All"
		/// parses to All.
		/// </summary>
		public static EDateOption ParseDateOptionString(this string optionString)
		{
			foreach (EDateOption option in Enum.GetValues(typeof(EDateOption)))
			{
				if (option.StringValue() == optionString)
					return option;
			}

			return EDateOption.Undefined;
		}

		/// <summary>
		/// Case-insensitive match on the enum's English names regardless of culture month names.
		/// Unmatched input returns -1 cast to DayOfWeek, which is none of the named days.
		/// </summary>
		public static DayOfWeek	ParseDayString( this string dayOfWeek )
		{
			if (dayOfWeek.ToUpper() == DayOfWeek.Monday.ToString().ToUpper())
				return(DayOfWeek.Monday);
			if (dayOfWeek.ToUpper() == DayOfWeek.Tuesday.ToString().ToUpper())
				return(DayOfWeek.Tuesday);
			if (dayOfWeek.ToUpper() == DayOfWeek.Wednesday.ToString().ToUpper())
				return(DayOfWeek.Wednesday);
			if (dayOfWeek.ToUpper()== DayOfWeek.Thursday.ToString().ToUpper())
				return(DayOfWeek.Thursday);
			if (dayOfWeek.ToUpper() == DayOfWeek.Friday.ToString().ToUpper())
				return(DayOfWeek.Friday);
			if (dayOfWeek.ToUpper() == DayOfWeek.Saturday.ToString().ToUpper())
				return(DayOfWeek.Saturday);
			if (dayOfWeek.ToUpper() == DayOfWeek.Sunday.ToString().ToUpper())
				return(DayOfWeek.Sunday);

			return (DayOfWeek)(-1);
		}



		#endregion


	}
}
