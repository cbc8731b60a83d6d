/*
 * Converts raw query column values: null becomes an empty string, text is trimmed, and missing or
 * empty dates become DateTime.MinValue.
 */
using System;

namespace ClaimsManager.DataAccess
{
    public class DataAccessHelper
    {
        public string StringFromObject(object obj)
        {
            string value = string.Empty;
            if (obj != null)
            {
                value = Convert.ToString(obj);
                value = value.Trim();
            }
            return value;
        }

        public DateTime DateTimeFromObject(object obj)
        {
            DateTime date = DateTime.MinValue;
            string value = StringFromObject(obj);
            if (value.Length > 0)
            {
                // DateTime.Parse uses the current culture and throws on text it cannot parse.
                date = DateTime.Parse(value);
            }
            return date;
        }
    }
}
