using System;
using System.Linq;

namespace Rallato.Common.Helpers
{
    public static class PhoneNumberFormatter
    {
        public static bool CanPhoneNumberStringBeFormatted(string phoneNumber)
        {
            // Non-digits are removed first, so "(555) 123-4567" and "555.123.4567" are both
            // accepted. Exactly 10 digits are required; a leading country code makes it fail.
            string formattable = RemoveNonNumericChars(phoneNumber);
            return (formattable.Length == 10 && formattable.IsNumeric());
        }

        /// <summary>
        /// Formats a passed string into a phone number string. A phone number string has
        /// an area code, prefix, and 4 digit suffix.  All non-numeric characters are removed
        /// as part of the format process
        /// </summary>
        public static string FormatPhoneNumber(string phoneNumber)
        {
            if (!CanPhoneNumberStringBeFormatted(phoneNumber))
            {
                throw new FormatException();
            }

            string formattable = RemoveNonNumericChars(phoneNumber);
            // The number is formatted as a double, so a leading zero is lost. "0123456789" parses
            // to 123456789, and the pattern then fills only nine digits.
            return string.Format("{0:(###)###-####}", double.Parse(formattable));
        }

        private static string RemoveNonNumericChars(string phoneNumber)
        {
            // Null input gives an empty string, so the length check fails without throwing.
            return new string(phoneNumber?.Where(c => Char.IsDigit(c)).ToArray());
        }
    }
}
