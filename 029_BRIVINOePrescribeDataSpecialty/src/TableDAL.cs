/*
 * Base class for the data-access classes. It holds the SQL Anywhere connection they share and the
 * command helpers they build on. Subclasses read dvConnection directly, so whoever creates one
 * must assign an open connection before calling anything. The procedure-running helpers check that
 * the connection is open, but GetIdentity does not. The property helpers read and write named
 * string values through two stored procedures and, unlike the other helpers, throw when the
 * connection is closed.
 */
using BRIVINO.ePrescribe.Common;
using iAnywhere.Data.SQLAnywhere;

namespace BRIVINO.ePrescribe.Data.Specialty
{
    public abstract class TableDAL
    {
        #region Slots And Field

        /// <summary>
        /// Public and null until assigned. While it is null, any State check throws
        /// NullReferenceException instead of taking the closed-connection branch.
        /// </summary>
        public SAConnection dvConnection = null;
        private const string GetPropertyProcedureName = "dba.sp_erx_get_property";
        private const string SetPropertyProcedureName = "dba.sp_erx_set_property";

        #endregion
        #region Protected Methods
        /// <summary>
        /// Builds an unnamed, typed parameter on the given command. The caller still has to add it
        /// to command.Parameters, and the order of adding fixes its position.
        /// </summary>
        protected SAParameter CreateParameter(SACommand command, SADbType dbType, object value)
        {
            SAParameter parm = command.CreateParameter();
            parm.SADbType = dbType;
            parm.Value = value;
            return parm;
        }

        /// <summary>
        /// Sets size and scale but leaves precision at the driver's default.
        /// </summary>
        protected SAParameter CreateNumericParameter(SACommand command, int size, byte scale, object value)
        {
            SAParameter parm = command.CreateParameter();
            parm.SADbType = SADbType.Numeric;
            parm.Size = size;
            parm.Scale = scale;
            parm.Value = value;
            return parm;
        }

        protected int GetIdentity()
        {
            int retVal = 0;

            using (SACommand command = dvConnection.CreateCommand())
            {
                command.CommandText = "SELECT @@identity";
                object o = command.ExecuteScalar();
                if (o != null)
                {
                    retVal = System.Convert.ToInt32(o);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Runs a procedure expected to return a single integer. Minus one marks a closed
        /// connection or a null from ExecuteScalar. For example, a result of 12 returns 12, while a
        /// database NULL returns 0.
        /// </summary>
        protected int ExecuteScalarProcedureInt(string procedureName, SAParameter[] parameters)
        {
            int retVal = -1;

            TraceLog.LogInformation(string.Format("ExecuteScalarProcedureInt: {0} Begin", procedureName));

            if (dvConnection.State == System.Data.ConnectionState.Open)
            {
                using (SACommand command = dvConnection.CreateCommand())
                {
                    command.CommandText = procedureName;
                    command.CommandType = System.Data.CommandType.StoredProcedure;
                    // Null or empty arrays both skip AddRange, so parameterless procedures can
                    // pass either.
                    if (parameters != null && parameters.Length > 0)
                    {
                        command.Parameters.AddRange(parameters);
                    }
                    object o = command.ExecuteScalar();
                    if (o != null)
                    {
                        // A DBNull result is not null, so it is turned into zero
                        // rather than minus one.
                        retVal = (o is System.DBNull) ? 0 : System.Convert.ToInt32(o);
                    }
                }
                TraceLog.LogInformation(string.Format("ExecuteScalarProcedureInt: returnVal = {0}", retVal));
            }
            else
            {
                TraceLog.LogError("ExecuteScalarProcedureInt: Connection is not open.");
                retVal = -1;
            }

            return retVal;
        }



        /// <summary>
        /// Returns "" when ExecuteScalar gives null. A database NULL also ends as "", because
        /// DBNull converts to an empty string. A closed connection throws instead of returning a
        /// default.
        /// </summary>
        protected string GetPropertyValue(string propertyName)
        {
            string retVal = "";

            TraceLog.LogInformation("TableDAL.GetPropertyValue: Begin");

            if (dvConnection.State == System.Data.ConnectionState.Open)
            {
                using (SACommand command = dvConnection.CreateCommand())
                {
                    command.CommandText = GetPropertyProcedureName;
                    command.CommandType = System.Data.CommandType.StoredProcedure;
                    SAParameter parm = command.CreateParameter();
                    parm.SADbType = SADbType.LongVarchar;
                    parm.Value = propertyName;
                    // The property name is the single unnamed long-text parameter.
                    command.Parameters.Add(parm);

                    object o = command.ExecuteScalar();
                    if (o != null)
                    {
                        retVal = o.ToString();
                    }
                }
            }
            else
            {
                TraceLog.LogError("TableDAL.GetPropertyValue: Connection is not open.");
                throw new System.Exception("TableDAL.GetPropertyValue: Could not get property data");

            }

            TraceLog.LogInformation("TableDAL.GetPropertyValue: End returnVal=" + retVal);
            return retVal;
        }

        /// <summary>
        /// Public, unlike the getter. Sends the name and then the value as two unnamed long-text
        /// parameters, and returns true only when exactly one row is reported. A closed connection
        /// throws rather than returning false.
        /// </summary>
        public bool SetPropertyValue(string propertyName, string propertyValue)
        {
            bool retVal = false;

            TraceLog.LogInformation("TableDAL.SetPropertyValue: Begin");

            if (dvConnection.State == System.Data.ConnectionState.Open)
            {
                using (SACommand command = dvConnection.CreateCommand())
                {
                    command.CommandText = SetPropertyProcedureName;
                    command.CommandType = System.Data.CommandType.StoredProcedure;
                    SAParameter[] parms = new SAParameter[2];
                    parms[0] = command.CreateParameter();
                    parms[0].SADbType = SADbType.LongVarchar;
                    parms[0].Value = propertyName;
                    parms[1] = command.CreateParameter();
                    parms[1].SADbType = SADbType.LongVarchar;
                    parms[1].Value = propertyValue;
                    command.Parameters.AddRange(parms);

                    int returnVal = command.ExecuteNonQuery();
                    if (returnVal == 1)
                        retVal = true;
                }
            }
            else
            {
                TraceLog.LogError("TableDAL.SetPropertyValue: Connection is not open.");
                throw new System.Exception("TableDAL.SetPropertyValue: Could not save property data");
            }

            TraceLog.LogInformation("TableDAL.SetPropertyValue: End returnVal=" + retVal.ToString());
            return retVal;
        }
        #endregion
    }
}
