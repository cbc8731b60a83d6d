namespace Rallato.Updater.MiscClasses
{
    using System;
    using System.Linq;
    using System.Globalization;

    /// <summary>
    /// All values are taken once from DateTime.Now in the constructor, so they stay fixed for the
    /// life of the instance.
    /// </summary>
    public class DateTimeFormats
    {
        public string MMDDYYYY
        {
            get; private set;
        }

        public string YYYYMMDD
        {
            get; private set;
        }

        public string Usdate
        {
            get; private set;
        }

        public string Regdate
        {
            get; private set;
        }

        public string HHMMSS
        {
            get; private set;
        }

        public string Regtime
        {
            get; private set;
        }

        public string DSFfilename
        {
            get; private set;
        }

        public DateTimeFormats()
        {
            //http://blogs.msdn.com/b/michkap/archive/2006/09/29/777406.aspx
            //http://support.microsoft.com/kb/817185

            // The standard date pattern for a culture should be MM/dd/yyyy.
            String finalregdatepattern = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
            // Pads single-letter month and day so the culture pattern gives two digits, e.g.
            // "M/d/yyyy" becomes "MM/dd/yyyy" and 9/1/2010 formats as 09/01/2010.
            if (!finalregdatepattern.Contains("MM"))
            {
                finalregdatepattern = finalregdatepattern.Replace("M", "MM");
            }
            if (!finalregdatepattern.Contains("dd"))
            {
                finalregdatepattern = finalregdatepattern.Replace("d", "dd");
            }
            // One reading of the clock feeds every field, so the date and time strings agree even
            // across midnight.
            DateTime mydatetime = DateTime.Now;

            // http://stackoverflow.com/questions/3562273/how-do-i-format-a-date-as-shown-in-search-result-form-01-september-2010
            MMDDYYYY = mydatetime.ToString("MMddyyyy");                 // i.e. 09012010
            YYYYMMDD = mydatetime.ToString("yyyyMMdd");                 // i.e. 20101013
            Usdate = mydatetime.ToString("MM/dd/yyyy");                 // i.e 09/01/2010
            Regdate = mydatetime.ToString(finalregdatepattern);         // i.e. 9/1/2010
            HHMMSS = mydatetime.ToString("HHmmss");                     // i.e. 201050
            Regtime = mydatetime.ToString("HH:mm:ss");                  // i.e. 20:10:50
            DSFfilename = mydatetime.ToString("'_'yyyyMMdd'_'HHmmss");  // i.e. _20100102_123455
        }

        // 9/30/2009 return string is "20090930";
        public string Convert_regdateToYYYYMMDD(String convertfromdate)
        {
            // Parses with the current culture, so "9/30/2009" only reads as September 30 where the
            // culture is month-first; bad input throws FormatException.
            DateTime myConvertupdatedate = DateTime.Parse(convertfromdate);
            return myConvertupdatedate.ToString("yyyyMMdd");
        }

        /// <param name="date_then">DateTime to compare</param>
        /// <param name="isPunctuated">Bool to determine whether the Date and Time are formatted with punctuation</param>
        public int TimeSpanInMinutes(string date_then, bool isPunctuated)
        {
            DateTime curDate;
            DateTime suppliedDate;
            try
            {
                // Unpunctuated input must be "MMddyyyyHHmmss"; inserting from the highest index
                // down keeps the earlier offsets valid, e.g. "01152009135359" becomes "01/15/2009
                // 13:53:59".
                if (isPunctuated == false)
                {
                    //--MM----dd------hh--mm--ss--
                    //01/15/2009 1:53:59 PM  YYYY
                    date_then = date_then.Insert(12, ":").Insert(10, ":").Insert(8, " ").Insert(4, "/").Insert(2, "/");
                }

                // Must specify that supplied datetime is US Format or using foreign OS can produce: "Specified argument was out of the range of valid values."
                suppliedDate = DateTime.Parse(date_then, CultureInfo.CreateSpecificCulture("en-US"));
                curDate = DateTime.Now;
            }
            catch (Exception)
            {
                // Any parse failure, including a too-short string, reports 31 minutes so callers
                // treat the time as old.
                return 31; // set time to > 15 minutes
            }

            // The result is positive when the supplied time is in the past; the fraction is cut
            // off toward zero.
            TimeSpan ts = curDate.Subtract(suppliedDate);
            return (int)ts.TotalMinutes;
        }

        /// <summary>
        /// Determines if an (en-US) formatted date is on the same (Day)Of(Year) as the current date.
        /// </summary>
        /// <param name="compdate">Date to compare against (in format: MM/dd/yyyy). Should be quoted!</param>
        /// <returns>(true|false)= Returns if the supplied date is on the same day of the year as the current system date</returns>
        public bool SameDay(string compdate)
        {
            // Only DayOfYear is compared, so the same day in a different year also returns true.
            DateTime curDate = DateTime.Parse(this.Usdate, CultureInfo.CreateSpecificCulture("en-US"));
            // Must specify that supplied datetime is US Format or using euro OS produces exception: "Specified argument was out of the range of valid values"
            return (DateTime.Parse(compdate, CultureInfo.CreateSpecificCulture("en-US")).DayOfYear == curDate.DayOfYear);
        }
    }
}
