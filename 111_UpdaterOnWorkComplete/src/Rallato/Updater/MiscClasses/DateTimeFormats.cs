/*
 * Captures the current local time once at construction and exposes it in fixed text layouts plus
 * the current culture's short date. It also offers parsing helpers that compare stored date
 * strings with now.
 */
using System;
using System.Globalization;

namespace Rallato.Updater.MiscClasses
{

    public class DateTimeFormats
    {
        public string MMDDYYYY { get; private set; }
        public string YYYYMMDD { get; private set; }

        public string Usdate { get; private set; }
        public string Regdate { get; private set; }
        public string HHMMSS { get; private set; }
        public string Regtime { get; private set; }
        public string DSFfilename { get; private set; }

        public DateTimeFormats()
        {
            // Pads a single-letter month and day to two digits; for example, pattern M/d/yyyy
            // becomes MM/d/yyyy and then MM/dd/yyyy.
            string regformat = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
            if (!regformat.Contains("MM"))
            {
                regformat = regformat.Replace("M", "MM");
            }
            if (!regformat.Contains("dd"))
            {
                regformat = regformat.Replace("d", "dd");
            }
            DateTime now = DateTime.Now;
            this.MMDDYYYY = now.ToString("MMddyyyy");
            this.YYYYMMDD = now.ToString("yyyyMMdd");
            this.Usdate = now.ToString("MM/dd/yyyy");
            this.Regdate = now.ToString(regformat);
            this.HHMMSS = now.ToString("HHmmss");
            this.Regtime = now.ToString("HH:mm:ss");
            this.DSFfilename = now.ToString("'_'yyyyMMdd'_'HHmmss");
        }

        public string Convert_regdateToYYYYMMDD(String convertfromdate)
        {
            // Parses with the current culture and throws on text it cannot read.
            DateTime dt = DateTime.Parse(convertfromdate);
            return dt.ToString("yyyyMMdd");
        }

        public int TimeSpanInMinutes(string date_then, bool isPunctuated)
        {
            DateTime now;
            DateTime then;
            try
            {
                if (!isPunctuated)
                {
                    // Turns MMddyyyyHHmmss into MM/dd/yyyy HH:mm:ss; inserting from the highest
                    // index down keeps the lower indexes valid. A shorter string throws and is
                    // caught below.
                    date_then = date_then.Insert(12, ":").Insert(10, ":").Insert(8, " ").Insert(4, "/").Insert(2, "/");
                }
                then = DateTime.Parse(date_then, CultureInfo.CreateSpecificCulture("en-US"));
                now = System.DateTime.Now;
            }
            catch (Exception)
            {
                //force a true result so the caller does not non-agree the date
                return 31;
            }
            TimeSpan dateSpan = now.Subtract(then);
            // Fractional minutes are dropped, and a time in the future gives a negative result.
            return (int)dateSpan.TotalMinutes;
        }

        public bool SameDay(string compdate)
        {
            // Today means the day this object was created, not the moment of the call; a compdate
            // that cannot be parsed throws.
            var today = DateTime.Parse(Usdate, CultureInfo.CreateSpecificCulture("en-US"));
            var check = DateTime.Parse(compdate, CultureInfo.CreateSpecificCulture("en-US"));
            bool issame = (check.Date == today.Date);
            return issame;
        }
    }
}
