using System;

namespace ClaimsApi.Business
{
    /// <summary>
    /// NPI check-digit validation using the Luhn method.
    /// </summary>
    public class NPI_Helper
    {
        #region Public Methods

        /// <summary>
        /// Accepts a 10-digit NPI, or 15 digits starting with the 80840 prefix. A null string
        /// throws on Length.
        /// </summary>
        public static bool IsValidNpi(string npi)
        {
            long rtn, retVal;

            // Check if NPI has the correct length, Also the formula it
            // used to calculate the Check Digit is slightly different
            // depending on the length
            int len = npi.Length;
            // A bare 10-digit NPI is checked as if prefixed with 80840. That prefix always adds 24
            // to the Luhn sum, so starting at 24 replaces it; the 15-digit form carries it itself
            // and starts at 0.
            if (len == 15 && String.Compare(npi.Substring(0, 5), "80840") == 0)
                retVal = 0;        // 80840 + 10 digit NPI = 15 digits
            else if (len == 10)
                retVal = 24;    // 10 digit NPI
            else
                return false;

            // Make sure NPI is a valid number
            bool status = Int64.TryParse(npi, out rtn);
            // Rejects non-digits. A sign such as "+" or "-" or surrounding whitespace could still
            // parse, so the digit loop below assumes digits.
            if (status == false)
                return false;

            // Now calculate the Check Digit
            // Double every second digit
            int parity = 0;
            int i = npi.Length;
            // Walks from the rightmost digit. The check digit is left as it is and every second
            // digit to its left is doubled.
            while (i-- != 0)
            {
                rtn = npi[i] - '0';
                // Parity 0 is the check digit. Odd positions counted from the right are doubled.
                if ((parity++ & 1) != 0)
                {
                    // Every alternate value is doubled
                    // If the digit already greater than 4 remove 9
                    if ((rtn = rtn << 1) > 9)
                    {
                        // A doubled digit from 10 to 18 becomes the sum of its digits, e.g. 7
                        // becomes 14 and then 1 + 4 = 5.
                        rtn -= 10;
                        rtn += 1;
                    }
                }
                retVal = retVal + rtn;
            }
            // This will give the Check digit 0-9
            if (retVal % 10 != 0)
                return false;

            // Valid only when the total, including the 24 for the 10-digit form, is a multiple of
            // 10.
            return true;
        }
        #endregion
    }
}
