/*
 * Reads and writes the application's operating mode as a named string property in the database,
 * through two stored procedures. GetOperatingMode and SaveOperatingMode convert the mode to and
 * from its integer text. The private GetPropertyValue and SetPropertyValue run the procedures on
 * the shared deConnection, which must already be open: neither method opens it, and both throw
 * when it is closed. Reads fall back to Production when no usable value is stored.
 */
using System.Data.SqlClient;
using System.Data;
using System;

using BRIVINO.ePrescribe.Data.Common;
using BRIVINO.ePrescribe.Common;
using CommandType = System.Data.CommandType;

namespace BRIVINO.ePrescribe.Data.DorroNia
{
    internal class LocalPropertyDAL : TableDAL, ILocalPropertyDAL
    {
        private const string GetPropertyProcedureName = "sp_erx_get_property";
        private const string SetPropertyProcedureName = "sp_erx_set_property";
        private const string OperatingModeKey = "operating_mode";


        #region ILocalPropertyDAL Members

        OperatingMode ILocalPropertyDAL.GetOperatingMode()
        {
            // Production is returned when no row exists, the value is DB NULL or it is blank,
            // because GetPropertyValue gives an empty string in all three cases.
            OperatingMode opMode = OperatingMode.Production;
            string strVal = GetPropertyValue(OperatingModeKey);
            if (!String.IsNullOrWhiteSpace(strVal))
            {
                // The stored text must be a whole number. "2" becomes the member with value 2,
                // non-numeric text throws FormatException, and an integer with no matching member
                // is still cast without error.
                opMode = (OperatingMode)(Convert.ToInt32(strVal));
            }
            return opMode;
        }

        bool ILocalPropertyDAL.SaveOperatingMode(OperatingMode newOpMode)
        {
            // Stores the enum's underlying integer as decimal text, so the read side can parse it
            // back with Convert.ToInt32.
            string newOpModeStr = Convert.ToInt32(newOpMode).ToString();
            bool success = SetPropertyValue(OperatingModeKey, newOpModeStr);
            return success;
        }


        #endregion ILocalPropertyDAL Members


        #region Private Methods

        private string GetPropertyFromReader(SqlDataReader PropertyReader)
        {
            string strRetValue = "";
            // Only column 0 of the current row is read; a DB NULL there yields an empty string,
            // not null.
            if (!PropertyReader.IsDBNull(0))
            {
                strRetValue = PropertyReader.GetString(0);
            }
            return strRetValue;
        }

        private string GetPropertyValue(string propertyName)
        {
            string returnValue = "";
            TraceLog.LogInformation("LocalPropertyDAL.GetPropertyValue: Begin");
            if (deConnection.State == ConnectionState.Open)
            {
                using (SqlCommand dbCommand = deConnection.CreateCommand())
                {
                    dbCommand.CommandText = LocalPropertyDAL.GetPropertyProcedureName;
                    dbCommand.CommandType = CommandType.StoredProcedure;

                    SqlParameter[] dbParams = new SqlParameter[1];
                    dbParams[0] = dbCommand.CreateParameter();
                    dbParams[0] = new SqlParameter("@prop_name", propertyName);

                    dbCommand.Parameters.AddRange(dbParams);

                    using (SqlDataReader PropertyReader = dbCommand.ExecuteReader())
                    {
                        // Only the first row is used; when the procedure returns no row, the empty
                        // default is returned.
                        if (PropertyReader.Read())
                        {
                            returnValue = GetPropertyFromReader(PropertyReader);
                        }
                        PropertyReader.Close();
                    }
                }
            }
            else
            {
                TraceLog.LogError("LocalPropertyDAL.GetPropertyValue: Connection is not open.");
                throw new Exception("LocalPropertyDAL.GetPropertyValue: Could not get property data");
            }

            TraceLog.LogInformation("LocalPropertyDAL.GetPropertyValue: End returnVal=" + returnValue);
            return returnValue;
        }

        private bool SetPropertyValue(string propertyName, string propertyValue)
        {
            bool returnValue = false;
            TraceLog.LogInformation("LocalPropertyDAL.SetPropertyValue: Begin");
            if (deConnection.State == ConnectionState.Open)
            {
                using (SqlCommand dbCommand = deConnection.CreateCommand())
                {
                    dbCommand.CommandText = LocalPropertyDAL.SetPropertyProcedureName;
                    dbCommand.CommandType = CommandType.StoredProcedure;

                    SqlParameter[] dbParams = new SqlParameter[2];
                    dbParams[0] = dbCommand.CreateParameter();
                    dbParams[0] = new SqlParameter("@prop_name", propertyName);
                    dbParams[1] = new SqlParameter("@prop_value", propertyValue);

                    dbCommand.Parameters.AddRange(dbParams);
                    int nRecsChanged = dbCommand.ExecuteNonQuery();
                    // True only when exactly one row is reported changed. Any other count,
                    // including -1 when the procedure suppresses row counts, leaves the result
                    // false.
                    if (nRecsChanged == 1)
                    {
                        returnValue = true;
                    }
                }

            }
            else
            {
                TraceLog.LogError("LocalPropertyDAL.SetPropertyValue: Connection is not open.");
                throw new Exception("LocalPropertyDAL.SetPropertyValue: Could not save property data");
            }

            TraceLog.LogInformation("LocalPropertyDAL.SetPropertyValue: End returnVal=" + returnValue);
            return returnValue;
        }

        #endregion Private Methods
    }
}
