using System;
using System.Data;
using System.Data.Odbc;
using System.Text.RegularExpressions;

namespace BRIVINO.ePrescribe.Data.EasyDental
{
    /// <summary>
    /// Base class for the ODBC data-access classes. The derived classes use deConnection and expect
    /// it to be opened by the caller.
    /// </summary>
    public abstract class TableDAL
    {
        public OdbcConnection deConnection;
        /// <summary>
        /// This instance is shared by every object of this class. Random is not thread-safe, so
        /// Encrypt calls made from several threads at once share its state.
        /// </summary>
        private static Random m_Random = new Random();

        /// <summary>
        /// Gets the minimized date.  What that means is that it returns MinValue if the passed in date is before 01/01/1754.
        /// </summary>
        /// <param name="origDateTime">The original DateTime.</param>
        /// <returns>The minimized DateTime.</returns>
        protected DateTime GetMinimizedDate(DateTime origDateTime)
        {
            DateTime minimizedDateTime = DateTime.MinValue;
            // Only the year is checked. Any date in 1754 or later is kept as it is, and every
            // earlier date becomes MinValue.
            if (origDateTime.Year > 1753) // Thanks Microsoft!  SQL Server 2000 does not like dates before 01/01/1754!
                minimizedDateTime = origDateTime;
            else
                minimizedDateTime = DateTime.MinValue;
            return minimizedDateTime;
        }

        /// <summary>
        /// Strip a string to numeric by removing any non-digits.
        /// </summary>
        /// <param name="inputStr">The original input string.</param>
        /// <returns>The stripped to numeric string.</returns>
        protected string StripPhoneToNumeric(string inputStr)
        {
            // \D matches every non-digit. For example, "(555) 123-4567" becomes "5551234567".
            Regex r = new Regex(@"\D");
            return r.Replace(inputStr, string.Empty);
        }

        /// <summary>
        /// Formats the date time in to Access friendly string.
        /// </summary>
        /// <param name="datetime">The DateTime.</param>
        /// <returns>A string representing the DateTime in Access format.</returns>
        protected string TimeFormat(DateTime datetime)
        {
            // This produces an ODBC timestamp escape in local time with no fraction of a second.
            // For example, 5 Mar 2020 14:07:09 gives { ts '2020-03-05 14:07:09' }.
            return "{ ts '" + datetime.ToString("yyyy-MM-dd HH:mm:ss") + "' }"; ;
        }
        /// <summary>
        /// Rewrites the command text in place: one key character, then the first four characters
        /// XOR-ed with that key, then the rest unchanged. The statement grows by one character.
        /// Calling it twice scrambles the text again, so the command text must be reset before each
        /// call.
        /// </summary>
        public void Encrypt(IDbCommand a_cmd)
        {


            // Null commands, null text and text of four characters or fewer are left unchanged.
            if (
            (a_cmd != null) &&
            (a_cmd.CommandText != null) &&
            (a_cmd.CommandText.Length > 4)
            )
            {


                string SqlStatement = a_cmd.CommandText;
                string Ecrypter = "";

                // The key is drawn from 0 to 30. The values 0, 10 and 13 (NUL, LF and CR) are
                // replaced with 12.
                char c = (char)m_Random.Next(31);
                if (c == 0 || c == 13 || c == 10)
                    c = (char)12; // encryption key
                for (int x = 0; x < 4; x++)
                    Ecrypter = Ecrypter + ((char)(SqlStatement[x] ^ c));

                // Because XOR is its own inverse, the reader recovers the text by XOR-ing the next
                // four characters with the leading key.
                a_cmd.CommandText = c + Ecrypter + SqlStatement.Substring(4);

            }



        }

    }
}
