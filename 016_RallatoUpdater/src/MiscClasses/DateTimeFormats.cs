/*
 * Captures the local time once at construction and exposes it as preformatted date, time and
 * file-name strings, so every property reflects the same instant. The methods parse date strings
 * back to count elapsed minutes or to compare calendar days.
 */
using System;
using System.Globalization;

namespace Rallato.Updater.MiscClasses
{
	public class DateTimeFormats
	{
		#region Dates

		public string MMDDYYYY { get; private set; }
		public string YYYYMMDD { get; private set; }
		public string Usdate { get; private set; }
		public string Regdate { get; private set; }

		#endregion Dates

		#region Times

		public string HHMMSS { get; private set; }
		public string Regtime { get; private set; }

		#endregion Times

		public string DSFfilename { get; private set; }

		public DateTimeFormats()
		{
			// Pads the culture's short date pattern to two-digit month and day, e.g. M/d/yyyy
			// becomes MM/dd/yyyy; a pattern already holding MM or dd keeps that part.
			string regdateformat = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
			if (!regdateformat.Contains("MM"))
				regdateformat = regdateformat.Replace("M", "MM");
			if (!regdateformat.Contains("dd"))
				regdateformat = regdateformat.Replace("d", "dd");

			DateTime now = DateTime.Now;
			MMDDYYYY = now.ToString("MMddyyyy");
			YYYYMMDD = now.ToString("yyyyMMdd");
			Usdate = now.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
			Regdate = now.ToString(regdateformat);
			HHMMSS = now.ToString("HHmmss");
			Regtime = now.ToString("HH:mm:ss");
			DSFfilename = now.ToString(@"'_'yyyyMMdd'_'HHmmss");
		}

		public string Convert_regdateToYYYYMMDD(string convertfromdate) { return DateTime.Parse(convertfromdate).ToString("yyyyMMdd"); }

		/// <summary>
		/// Returns whole minutes from date_then until now, negative for a future time, or 31 if the
		/// string cannot be reshaped or parsed.
		/// </summary>
		public int TimeSpanInMinutes(string date_then, bool isPunctuated)
		{
			DateTime dt1;
			DateTime dt2;
			try
			{
				// Unpunctuated input is read as MMddyyyyHHmmss; inserting from the right keeps the
				// earlier indices valid and gives MM/dd/yyyy HH:mm:ss, while a string under 12
				// characters makes Insert throw.
				if (!isPunctuated)
				{
					date_then = date_then.Insert(12, ":");
					date_then = date_then.Insert(10, ":");
					date_then = date_then.Insert(8, " ");
					date_then = date_then.Insert(4, "/");
					date_then = date_then.Insert(2, "/");
				}
				dt2 = DateTime.Parse(date_then, CultureInfo.CreateSpecificCulture("en-US"));
				dt1 = DateTime.Now;
			}
			catch (Exception) { return 31; }
			TimeSpan ts = dt1.Subtract(dt2);
			return (int)ts.TotalMinutes;
		}

		public bool SameDay(string compdate)
		{
			// Compares against the date captured at construction, not the time of the call; an
			// unparsable compdate throws.
			DateTime dt1 = DateTime.Parse(Usdate, CultureInfo.CreateSpecificCulture("en-US"));
			DateTime dt2 = DateTime.Parse(compdate, CultureInfo.CreateSpecificCulture("en-US"));

		 	return dt2.Date == dt1.Date;
		}

	}
}
