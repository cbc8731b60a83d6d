/*
 * Captures the current local time once and exposes it as a set of preformatted strings for file
 * names, log headers and display, and converts a date string in an unknown format to yyyyMMdd. The
 * constructor formats every property from the same DateTime.Now value, so the strings agree with
 * each other; a new instance is needed for a fresh time.
 */
using System;
using System.Globalization;
using System.Linq;

namespace Rallato.Snapshot.Classes
{
    public class DateTimeFormats
    {
        public string MMDDYYYY { get; set; }
        public string YYYYMMDD { get; set; }
        public string Regdate { get; set; }
        public string HHMMSS { get; set; }
        public string Regtime { get; set; }
        public string Disptime { get; set; }
        public string DSFfilename { get; set; }

        public DateTimeFormats()
        {
            // Short date pattern of the current culture, widened so month and day print two
            // digits: 'M/d/yyyy' becomes 'MM/dd/yyyy', while a pattern already holding MM or dd is
            // left alone for that part.
            string loc_format = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
            if (!loc_format.Contains("MM"))
            {
                loc_format = loc_format.Replace("M", "MM");
            }

            if (!loc_format.Contains("dd"))
            {
                loc_format = loc_format.Replace("d", "dd");
            }

            DateTime timenow = DateTime.Now;
            MMDDYYYY = timenow.ToString("MMddyyyy");
            YYYYMMDD = timenow.ToString("yyyyMMdd");
            Regdate = timenow.ToString(loc_format);
            HHMMSS = timenow.ToString("HHmmss");
            Regtime = timenow.ToString("HH:mm:ss");
            Disptime = timenow.ToString("h:mm:ss tt");
            // The quoted underscores are literal, so the result has the shape _yyyyMMdd_HHmmss,
            // ready to append to a file name.
            DSFfilename = timenow.ToString("'_'yyyyMMdd'_'HHmmss");
        }

        /// <summary>
        /// Tries each parser in turn and stops at the first that accepts the text: the current
        /// culture, then en-CA, then en-US, then the exact MM/dd/yyyy form. An ambiguous day/month
        /// string is therefore read by whichever culture accepts it first. Returns
        /// '&lt;unknown&gt;' only when all four fail, and any time part is dropped from the
        /// yyyyMMdd result.
        /// </summary>
        public string Convert_regdateToYYYYMMDD(string convertfromdate)
        {
            DateTime regDate;

            try
            {
                regDate = DateTime.Parse(convertfromdate);
            }
            catch
            {
                try
                {
                    CultureInfo enCa = System.Globalization.CultureInfo.CreateSpecificCulture("en-CA");
                    regDate = DateTime.Parse(convertfromdate, enCa);
                }
                catch
                {
                    try
                    {
                        CultureInfo enUs = System.Globalization.CultureInfo.CreateSpecificCulture("en-US");
                        regDate = DateTime.Parse(convertfromdate, enUs);
                    }
                    catch
                    {
                        try
                        {
                            var culture = CultureInfo.InvariantCulture;
                            regDate = DateTime.ParseExact(convertfromdate, "MM/dd/yyyy", culture);
                        }
                        catch
                        {
                            return "<unknown>";
                        }
                    }
                }
            }

            return regDate.ToString("yyyyMMdd");
        }
    }
}
