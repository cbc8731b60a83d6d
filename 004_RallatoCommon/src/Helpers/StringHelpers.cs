using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Rallato.Common.WinInvoke;

namespace Rallato.Common.Helpers
{
    public static class StringHelpers
    {
        private const int DIGITS_IN_YEAR = 4;

        /// <summary>
        /// char.IsDigit accepts only decimal digits. RemoveNonNumbers below also keeps other
        /// numeric characters such as superscripts and fractions.
        /// </summary>
        public static string RemoveNonDigits(this string sourceString)
        {
            return new string(sourceString.Where(c => char.IsDigit(c)).ToArray());
        }

        public static string RemoveNonNumbers(this string sourceString)
        {
            return new string(sourceString.Where(c => char.IsNumber(c)).ToArray());
        }

        /// <summary>
        /// An empty string returns true, and the same holds for IsDigits.
        /// </summary>
        public static bool IsNumeric(this string text)
        {
            return text.All(c => char.IsNumber(c));
        }

        public static bool IsDigits(this string text)
        {
            return text.All(c => char.IsDigit(c));
        }

        /// <summary>
        /// Removes numberOfChars at startIndex and inserts replaceWith there. A startIndex of -1,
        /// as from a failed IndexOf, throws ArgumentOutOfRangeException.
        /// </summary>
        public static string Replace(this string text, int startIndex, int numberOfChars, string replaceWith)
        {
            var sb = new StringBuilder(text);
            sb.Remove(startIndex, numberOfChars);
            sb.Insert(startIndex, replaceWith);
            return sb.ToString();
        }

        /// <summary>
        /// Returns at most numberOfChars characters: "ab".Take(5) gives "ab".
        /// </summary>
        public static string Take(this string text, int numberOfChars)
        {
            return text.Substring(0, Math.Min(numberOfChars, text.Length));
        }

        /// <summary>
        /// Pads with trailing spaces up to length and never shortens the string.
        /// </summary>
        public static string Expand(this string str, int length)
        {
            if (str.Length < length)
            {
                var sb = new StringBuilder(str);
                while (sb.Length < length)
                {
                    sb.Append(' ');
                }
                return sb.ToString();
            }
            else
            {
                return str;
            }
        }

        // This class is actually better placed in an Extension method class. However, the reason this method is being place in
        // a class is to make the method easily accessible by other developers. With the right "using" statement, the programmer
        // already know that they have access to "ProcCodeYear", simply by looking at their strings.

        /* sample procCodeVersion strings
         * 
         * 2013
         * 2014.2
         * 2014.2.2 
         */
        public static string ProcCodeYear(this string procCodeVersion)
        {
            var retVal = string.Empty;

            /* local variable to hold the year. At some point, the assumption "2"-based year is highly
             * likely going be invalid. There is a need to further replace "2" with a more accurate regex algorithm that can 
             * pinpoint "2" differently every passing decade */
            var pattern = @"^[2-9]\d{3}[.][0-9]";

            // A year must be followed by a dot and a digit: "2014.2" and "2014.2.2" give "2014",
            // but "2013" gives an empty string.
            var reg = new System.Text.RegularExpressions.Regex(pattern);
            var match = reg.Match(procCodeVersion);
            if (match.Success)
            {
                retVal = match.Value.Substring(0, DIGITS_IN_YEAR);
            }

            return retVal;
        }

        public static string EscapeBackslashes(this string str)
        {
            return str.Replace(@"\", @"\\");
        }

        public static int NaturalCompare(this string str1, string str2)
        {
            return Shlwapi.NaturalCompare(str1, str2);
        }

        public static bool EqualsOrdinal(this string a, string b)
        {
            return string.Equals(a, b, StringComparison.Ordinal);
        }

        public static bool EqualsOrdinalIgnoreCase(this string a, string b)
        {
            return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Yields nothing for null or blank input, and the last chunk may be shorter: "abcde" in
        /// chunks of 2 gives "ab", "cd", "e". maxChunkSize must be above zero. The null check runs
        /// only when enumeration starts.
        /// </summary>
        public static IEnumerable<string> ChunksUpTo(this string str, int maxChunkSize)
        {
            if(!string.IsNullOrWhiteSpace(str))
            {
                for (int i = 0; i < str.Length; i += maxChunkSize)
                {
                    yield return str.Substring(i, Math.Min(maxChunkSize, str.Length - i));
                }
            }
        }
    }
}
