/*
 * Builds fragments of SQL text from .NET values: parenthesised, comma-separated lists for IN
 * clauses and a quoted date literal. Strings are wrapped in single quotes with each embedded quote
 * doubled. An empty input list gives an empty string, so callers can test for it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace Rallato.PORep
{
    internal static class SQLUtilities
    {
        public static string GetInString(IEnumerable list)
        {
            StringBuilder sb = new StringBuilder(string.Empty);

            foreach (object o in list)
            {
                // An empty builder means nothing has been appended yet, so this is the first item;
                // for {"a", "b'c", 3} the result is " ( 'a', 'b''c', 3) ".
                if (sb.ToString() == string.Empty)
                {
                    sb.Append(" ( ");
                }
                else
                {
                    sb.Append(", ");
                }

                if (o is string)
                {
                    sb.Append("'" + o.ToString().Replace("'", "''") + "'");
                }
                else
                {
                    sb.Append(o.ToString());
                }
            }

            if (sb.ToString() != string.Empty)
            {
                sb.Append(") ");
            }

            return sb.ToString();
        }
        public static string GetBillingTypeString(List<int> billingTypes)
        {
            StringBuilder sbResult = new StringBuilder(string.Empty);
            
            // For {3, 7} this yields "(3, 7)", without the surrounding spaces that GetInString
            // adds.
            if (billingTypes.Count > 0)
            {
                bool bFirst = true;
                sbResult.Append("(");
                foreach (int id in billingTypes)
                {
                    if (bFirst)
                    {
                        bFirst = false;
                    }
                    else
                    {
                        sbResult.Append(", ");
                    }
                    sbResult.Append(id.ToString());
                }
                sbResult.Append(")");
            }

            return sbResult.ToString();
        }
        public static string GetProviderString(List<string> ProviderIds)
        {
            StringBuilder sbResult = new StringBuilder(string.Empty);
            
            if (ProviderIds.Count > 0)
            {
                bool bFirst = true;
                sbResult.Append("(");
                foreach (string id in ProviderIds)
                {
                    if (bFirst)
                    {
                        bFirst = false;
                    }
                    else
                    {
                        sbResult.Append(", ");
                    }
                    // A null id becomes '' because ?. yields null and concatenation treats null as
                    // empty; "O'B" becomes 'O''B'.
                    sbResult.Append("'" + id?.Replace("'", "''") + "'");
                }
                sbResult.Append(")");
            }

            return sbResult.ToString();
        }

        public static string StringFromDate(DateTime theDate)
        {
            // The time of day is dropped. In a custom format string '/' stands for the current
            // culture's date separator, so the output changes with culture.
            return "'" + theDate.ToString("yyyy/MM/dd") + "'";
        }
    }

}
