/*
 * Parses loose time text into a time-of-day TimeSpan. Depending on style flags, the text is first
 * normalized and then rounded up when its minutes read 60 or more. Normalizing uppercases it,
 * turns dots into colons, removes whitespace, pads or cuts the minutes to two digits and maps hour
 * 24 to 00. It is then parsed exactly against SupportedTimeFormats with the invariant culture. The
 * Try overloads wrap the throwing parse and return false, leaving TimeSpan.Zero, on any exception.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace Rallato.Common.Helpers
{
	public static class TimeStringHelpers
	{
		static TimeStringHelpers()
		{
			// Holds 24-hour forms with optional minutes and 12-hour forms with a tt marker;
			// TryParseExact tries them as one set.
			SupportedTimeFormats = new string[] { "HH", "%H", "H\\:mm", "H\\:", "%h tt", "hh tt", "h\\: tt", "hh\\: tt", "h\\:mm tt", "hh\\:mm tt", "h\\:m tt", "hh\\:m tt" };
		}

		public static string[] SupportedTimeFormats { get; private set; }

		private const string FormatExceptionMessage = "Input time string is not in correct format.";

		#region TryParseOutTimeSpan

		public static bool TryParseOutTimeSpan(this string inputTimeString, out TimeSpan timeSpan)
		{
			return TryParseOutTimeSpan(inputTimeString, out timeSpan, TimeStringParseStyles.Full);
		}

		public static bool TryParseOutTimeSpan(this string inputTimeString, out TimeSpan timeSpan, TimeStringParseStyles style)
		{
			timeSpan = TimeSpan.Zero;
			try
			{
				// Any exception is caught, not only FormatException, and reported as false.
				timeSpan = inputTimeString.ParseOutTimeSpan(style);
				return true;
			}
			catch
			{
				return false;
			}
		}
		#endregion TryParseOutTimeSpan

		#region ParseOutTimeSpan

		public static TimeSpan ParseOutTimeSpan(this string inputTimeString)
		{
			return inputTimeString.ParseOutTimeSpan(TimeStringParseStyles.Full);
		}

		public static TimeSpan ParseOutTimeSpan(this string inputTimeString, TimeStringParseStyles style)
		{
			// Null, empty or whitespace input throws before any style step runs.
			if (String.IsNullOrWhiteSpace(inputTimeString))
			{
				throw new FormatException(FormatExceptionMessage);
			}

			var parseString = inputTimeString;

			if (style.HasFlag(TimeStringParseStyles.NormalizeTimeString))
			{
				parseString = TimeStringHelpers.NormalizeTimeString(parseString);
			}

			// Rounding runs after normalization, so it sees colons and two-digit minutes; "9.75"
			// becomes "9:75" and then "10:00".
			if (style.HasFlag(TimeStringParseStyles.RoundPseudoDecimalTimeString))
			{
				parseString = TimeStringHelpers.RoundPseudoDecimalTimeString(parseString);
			}
			var testDateTimeStyle = DateTimeStyles.AllowLeadingWhite | DateTimeStyles.AllowTrailingWhite | DateTimeStyles.AllowInnerWhite |
									  DateTimeStyles.NoCurrentDateDefault | DateTimeStyles.AssumeLocal;
			var culture = CultureInfo.InvariantCulture;

			DateTime testDateTime;
			bool success = DateTime.TryParseExact(parseString, SupportedTimeFormats, culture, testDateTimeStyle, out testDateTime);

			// Fallback for text such as "14:30PM": the marker is stripped so the 24-hour formats
			// can match. The replace is case-sensitive, so a lowercase marker survives unless the
			// text was normalized.
			if (!success && style.HasFlag(TimeStringParseStyles.Allow24FormatWithTT))
			{
				success = DateTime.TryParseExact(parseString.Replace("AM", "").Replace("PM", ""), SupportedTimeFormats, culture, testDateTimeStyle, out testDateTime);
			}

			if (!success)
			{
				throw new FormatException(FormatExceptionMessage);
			}

			// The date part is discarded and only the time of day is returned.
			return testDateTime.TimeOfDay;
		}
		#endregion ParseOutTimeSpan

		#region NormalizeTimeString

		public static string NormalizeTimeString(string inputTimeString)
		{
			// Example: " 9.5 pm" becomes "9:5PM" and splits into "9" and "5PM"; the one-digit
			// minute is then padded, giving "9:50PM".
			var normalized = Regex.Replace(inputTimeString.ToUpper(CultureInfo.CurrentCulture).Replace(".", ":"), "\\s+", "");
			var split = normalized.Split(new char[] { ':', ' ' });
			var hourPart = split[0];

			// The first occurrence of the hour is rewritten, so "24:15" becomes "00:15".
			if (hourPart == "24")
			{
				normalized = normalized.Replace(normalized.IndexOf(hourPart), hourPart.Length, "00");
			}

			if (split.Length > 1)
			{
				var numberOnlyString = split[1].RemoveNonNumbers();

				// A one-digit minute is padded on the right ("9:5" to "9:50", read as fifty). More
				// than two digits are cut to the first two ("9:305" to "9:30"). An empty minute
				// part gets "00" after the last colon ("9:PM" to "9:00PM").
				if (numberOnlyString.Length == 1)
				{
					normalized = normalized.Replace(normalized.LastIndexOf(numberOnlyString), 1, numberOnlyString + "0");
				}
				else if (numberOnlyString.Length > 2)
				{
					normalized = normalized.Replace(normalized.LastIndexOf(numberOnlyString), numberOnlyString.Length, numberOnlyString.Substring(0, 2));
				}
				else if (numberOnlyString.Length == 0)
				{
					normalized = normalized.Insert(normalized.LastIndexOf(":") + 1, "00");
				}
			}
			return normalized;
		}
		#endregion NormalizeTimeString

		#region RoundPseudoDecimalTime

		public static string RoundPseudoDecimalTimeString(string inputTimeString)
		{
			string rounded = inputTimeString;

			var split = inputTimeString.Split(new char[] { ':', '.', ' ' });

			if (split.Length > 1)
			{
				var numberOnlyString = split[1].RemoveNonNumbers();
				uint testUint;

				// Only the first two minute digits are tested; non-numeric hour text leaves the
				// string unchanged.
				if (uint.TryParse(numberOnlyString.Take(2), out testUint) && testUint >= 60)
				{
					uint hour;
					if (uint.TryParse(split[0], out hour))
					{
						++hour;

						// With a marker, "11:60AM" rolls to "12:00PM" by swapping the marker,
						// while "12:60PM" becomes "1:00PM" and keeps it.
						if (inputTimeString.Contains("AM") || inputTimeString.Contains("PM"))
						{
							if (hour > 12)
							{
								hour = hour - 12;
							}
							else if (hour == 12)
							{
								rounded = rounded.Contains("AM") ? rounded.Replace("AM", "PM") : rounded.Replace("PM", "AM");
							}
						}

						// Without a marker, hour 24 wraps to "00", so "23:60" gives "00:00"; the
						// minutes are then set to "00".
						rounded = rounded.Replace(rounded.IndexOf(split[0], StringComparison.Ordinal), split[0].Length, hour == 24 ? "00" : hour.ToString());
						rounded = rounded.Replace(rounded.LastIndexOf(numberOnlyString, StringComparison.Ordinal), numberOnlyString.Length, "00");
					}
				}
			}
			return rounded;
		}
		#endregion RoundPseudoDecimalTime
	}
}
