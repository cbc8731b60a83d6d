/*
 * Base class shared by the site and provider data classes. It holds the one connection their
 * queries run on, plus helpers for running a scalar stored procedure, flattening early dates to
 * DateTime.MinValue, building typed parameters and reading @@IDENTITY. No helper opens or closes
 * the connection.
 */
using BRIVINO.ePrescribe.Common;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;

namespace BRIVINO.ePrescribe.Data.DorroNia
{
    public abstract class TableDAL
    {
        /// <summary>
        /// Public field that the caller must set and open before using any subclass method. If it
        /// is null, the first State check throws.
        /// </summary>
        public SqlConnection deConnection;

        /// <summary>
        /// Returns -1 when the connection is closed or ExecuteScalar returns null (no rows). A
        /// DBNull result is passed to Convert.ToInt32, which throws for DBNull.
        /// </summary>
        protected int ExecuteScalarProcedureInt(string procedureName, SqlParameter[] parameters)
        {
            int returnVal = -1;

            TraceLog.LogInformation(string.Format("ExecuteScalarProcedureInt: {0} Begin", procedureName));
            
            if(this.deConnection.State == ConnectionState.Open)
            {
                using (SqlCommand command = this.deConnection.CreateCommand())
                {
                    command.CommandText = procedureName;
                    command.CommandType = CommandType.StoredProcedure;
                    if ((parameters != null) && (parameters.Length > 0))
                        command.Parameters.AddRange(parameters);

                    object resultObj = command.ExecuteScalar();
                    if (resultObj != null)
                        returnVal = Convert.ToInt32(resultObj);
                }

                TraceLog.LogInformation(string.Format("ExecuteScalarProcedureInt: returnVal = {0}", returnVal));
            }
            else
            {
                TraceLog.LogError("ExecuteScalarProcedureInt: Connection is not open.");
                returnVal = -1;
            }

            return returnVal;
        }
            
        protected DateTime GetMinimizedDate(DateTime origDateTime)
        {
            // Years up to and including 1753 collapse to MinValue. For example, 1753-06-01 becomes
            // MinValue, while 1754-01-01 is kept as it is.
            DateTime returnVal = DateTime.MinValue;

            if (origDateTime.Year > 1753)
                returnVal = origDateTime;

            return returnVal;
        }

        protected SqlParameter CreateParameter(SqlCommand command, System.Data.SqlDbType dbType, object value)
        {
            // The parameter is created from the command but not added to command.Parameters, so
            // the caller must add it.
            SqlParameter param = command.CreateParameter();

            param.SqlDbType = dbType;
            param.Value = value;

            return param;
        }

        /// <summary>
        /// Builds a Decimal parameter. With scale 2, a value is sent with two digits after the
        /// decimal point. As with CreateParameter, the parameter is not added to the command.
        /// </summary>
        protected SqlParameter CreateNumericParameter(SqlCommand command, int size, byte scale, object value)
        {
            SqlParameter param = command.CreateParameter();

            param.SqlDbType = System.Data.SqlDbType.Decimal;
            param.Size = size;
            param.Scale = scale;
            param.Value = value;

            return param;
        }

        /// <summary>
        /// @@IDENTITY is read in a separate batch here on the same connection, and it returns 0 when
        /// the result is null or DBNull.
        /// </summary>
        protected int GetIdentity()
        {
            int returnVal = 0;

            // Unlike the other helpers, this does not check the connection state before running.
            using (SqlCommand command = this.deConnection.CreateCommand())
            {
                command.CommandText = "SELECT @@IDENTITY";

                object resultObj = command.ExecuteScalar();
                if (resultObj != null && resultObj != DBNull.Value)
                    returnVal = Convert.ToInt32(resultObj);
            }

            return returnVal;
        }

    }
}
