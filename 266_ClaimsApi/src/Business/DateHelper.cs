/*
 * Converts dates between compact YYYYMMDD text and MM/DD/YYYY text, returning an empty string for
 * null, unparseable or wrongly sized input.
 */
using System;

namespace ClaimsApi.Business
{
    public class DateHelper
    {
        public String ConvertDate(String inDate)
        {
            String outDate = String.Empty;

            // Null and "00010101" return empty at once; any other string whose length is not 8
            // also comes back empty, because outDate is never filled.
            if ((inDate == null) || (inDate.Equals("00010101")))
            {
                return String.Empty;
            }

            if (inDate.Length == 8)
            {
                string year = inDate.Substring(0, 4);
                string month = inDate.Substring(4, 2);
                string day = inDate.Substring(6, 2);
                // Fixed positions give year 0-3, month 4-5 and day 6-7, so YYYYMMDD becomes
                // MM/DD/YYYY.
                outDate = month + "/" + day + "/" + year;
                //I am trying to cleanup all the zero dates in the database and ignore them elsewhere. Just in case
                //a default date makes it in ignore it for now.
                if (!IsValidDate(outDate))
                {
                    outDate = String.Empty;
                }
            }
            return outDate;
        }

        /// <summary>
        /// True when DateTime.Parse accepts the text under the current culture; a parse failure is
        /// written to the console and reported as false.
        /// </summary>
        private bool IsValidDate(string dateString)
        {
            bool result = false;
            try
            {
                DateTime dateTemp = DateTime.Parse(dateString);
                result = true;
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
            }

            return result;
        }

        //MM/DD/YYYY
        public String ConvertDateBack(String inDate)
        {
            String outDate = String.Empty;

            if (inDate == null)
            {
                return String.Empty;
            }

            //Check for that 00010101 date.
            if (!IsValidDate(inDate))
            {
                return String.Empty;
            }

            // Month and day are cut at the two slash positions and zero-padded when they are one
            // digit, and the year is the last four characters, so M/D/YYYY becomes YYYYMMDD. Valid
            // text shorter than 8 or longer than 10 characters returns empty.
            if (inDate.Length >= 8 && inDate.Length <= 10)
            {
                int indexSlash = inDate.IndexOf("/", 0);
                string month = inDate.Substring(0, indexSlash);
                if (month.Length == 1)
                {
                    month = "0" + month;
                }
                int indexSlash2 = inDate.IndexOf("/", indexSlash + 1);
                string day = inDate.Substring(indexSlash + 1, indexSlash2 - (indexSlash + 1));
                if (day.Length == 1)
                {
                    day = "0" + day;
                }
                string year = inDate.Substring(inDate.Length - 4);

                outDate = year + month + day;
            }
            return outDate;
        }
    }
}
