/*
 * Base class for the ODBC data-access classes: it holds the one connection they share and provides
 * helpers for scalar stored procedures, flooring early dates and reducing phone text to digits.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.Text.RegularExpressions;

namespace BRIVINO.ePrescribe.Data.Pelnero
{
    using BRIVINO.ePrescribe.Common;

    internal class TableDAL
    {
        /// <summary>
        /// The caller must set and open this before any data method runs. The data methods check
        /// its State, and none of them opens or closes it.
        /// </summary>
        public OdbcConnection deConnection;

        /// <summary>
        /// Runs a stored procedure and returns its scalar as an int, or -1 when the connection is
        /// closed or the result is null or DBNull. A -1 returned by the procedure itself cannot be
        /// told apart from these cases.
        /// </summary>
        protected int ExecuteScalarProcedureInt(string procedureName,
            OdbcParameter[] parameters)
        {
            int retVal = -1;

            TraceLog.LogInformation(String.Format("ExecuteScalarProcedureInt: {0} Begin", procedureName));

            if (deConnection.State == ConnectionState.Open)
            {
                using (OdbcCommand databaseCmd = deConnection.CreateCommand())
                {
                    databaseCmd.CommandText = procedureName;
                    databaseCmd.CommandType = CommandType.StoredProcedure;
                    if ((parameters != null) && (parameters.Length > 0))
                    {
                        databaseCmd.Parameters.AddRange(parameters);
                    }

                    object result = databaseCmd.ExecuteScalar();

                    if (result != null && result != DBNull.Value)
                    {
                        retVal = Convert.ToInt32(result);
                    }
                }
                TraceLog.LogInformation(String.Format("ExecuteScalarProcedureInt: returnVal = {0}", retVal));
            }
            else
            {
                TraceLog.LogError("ExecuteScalarProcedureInt: Connection is not open.");
                retVal = -1;
            }

            return retVal;
        }
        /// <summary>
        /// Floors early dates: any year up to 1753 returns DateTime.MinValue. A 1753 value
        /// therefore collapses, while a 1754 value is returned unchanged.
        /// </summary>
        protected DateTime GetMinimizedDate(DateTime origDateTime)
        {
            DateTime minDateTime = DateTime.MinValue;

            if (origDateTime.Year > 1753)
            {
                minDateTime = origDateTime;
            }

            return minDateTime;
        }

        /// <summary>
        /// Removes every non-digit character. Callers pass only non-null column text, since
        /// Regex.Replace throws on null input.
        /// </summary>
        protected String StripPhoneToNumeric(String inputStr)
        {
            Regex reRegex = new Regex(@"\D");
            return reRegex.Replace(inputStr, String.Empty);
        }
    }
}
