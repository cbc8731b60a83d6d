/*
 * Reads and saves the license record of the practice database through stored procedures, using the
 * connection the owning DAL assigns to deConnection. Get checks that the connection is open, reads
 * one row of license fields by column position, then adds the number of providers in use from a
 * second procedure. Save writes the agreement flag and the two user id parts back. A closed
 * connection is logged and answered with an empty License or false, not with an exception.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using BRIVINO.ePrescribe.Common;
using BRIVINO.ePrescribe.Data.Common;
using CommandType = System.Data.CommandType;

namespace BRIVINO.ePrescribe.Data.DorroNia
{
    public class LicenseDAL : TableDAL, ILicenseDAL
    {
        private const string GetLicensedUsersProcedureName = "sp_erx_get_licensed_user_count";
        private const string GetLicenseProcedureName = "sp_erx_get_license_info";
        private const string SaveLicenseProcedureName = "sp_erx_save_license_info";

        #region Methods
        /// <summary>
        /// Gets license data and in use count.
        /// </summary>
        /// <returns>
        /// License Data &amp; In Use Count.
        /// </returns>
        public License Get()
        {
            // With a closed connection, this empty License is what the caller receives.
            License licenseData = new License();
            TraceLog.LogInformation("License.Get Begin");
            if (deConnection.State == ConnectionState.Open)
            {
                // GetLicenseData replaces the empty object with one built from the first row, then
                // a separate call adds the in-use count.
                licenseData = GetLicenseData();
                licenseData.InUseProviders = GetInUseCount();
            }
            else
            {
                TraceLog.LogError("License.Get: Connection is not open.");
            }

            return licenseData;
        }

        /// <summary>
        /// Saves the license data.
        /// </summary>
        public bool Save(License license)
        {
            // Only an affected-row count of exactly one returns true; a closed connection logs an
            // error and returns false.
            bool valueSaved = false;

            TraceLog.LogInformation("LicenseDAL.Save: Begin");
            if (deConnection.State == ConnectionState.Open)
            {
                using (SqlCommand cmd = deConnection.CreateCommand())
                {
                    cmd.CommandText = SaveLicenseProcedureName;
                    cmd.CommandType = CommandType.StoredProcedure;

                    // The agreement flag is sent as a bool, and the user ids as the strings held
                    // on License.
                    SqlParameter[] parameters = 
                            {   new SqlParameter("@LicenseFlag", license.AgreementAccepted),
                                new SqlParameter("@UserID", license.AgreementUserId1),
                                new SqlParameter("@UserDB", license.AgreementUserId2)}; 
                    cmd.Parameters.AddRange(parameters);

                    if (cmd.ExecuteNonQuery() == 1)
                    {
                        valueSaved = true;
                    }
                }
            }
            else
            {
                TraceLog.LogError("LicenseDAL.Save: Connection is not open.");
            }
            TraceLog.LogInformation("LicenseDAL.Save: End");

            return valueSaved;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Reads only the first row, by column position 0 to 5. The procedure's columns must
        /// therefore stay in the order allowed providers, expiration date, the two user id parts,
        /// agreement flag, warning days. Returns null when the procedure yields no row.
        /// </summary>
        private License GetLicenseData()
        {
            License license = null;

            using (SqlCommand cmd = deConnection.CreateCommand())
            {
                cmd.CommandText = GetLicenseProcedureName;
                cmd.CommandType = CommandType.StoredProcedure;

                using (SqlDataReader rdr = cmd.ExecuteReader())
                {
                    if (rdr.Read())
                    {
                        license = new License();

                        // A NULL column leaves the License default in place, except warning days,
                        // which is always set and falls back to 0.
                        if (!rdr.IsDBNull(0))
                        {
                            license.AllowedProviders = rdr.GetInt32(0);
                        }

                        if (!rdr.IsDBNull(1))
                        {
                            object value = rdr.GetValue(1);
                            // The expiration is taken only when the column holds a DateTime; any
                            // other type leaves the default.
                            if (value is DateTime)
                            {
                                license.ExpirationDate = GetMinimizedDate((DateTime)value);
                            }
                        }

                        if (!rdr.IsDBNull(2))
                        {
                            // The integer ids are stored as strings, the form in which Save sends
                            // them back.
                            license.AgreementUserId1 = rdr.GetInt32(2).ToString();
                        }

                        if (!rdr.IsDBNull(3))
                        {
                            license.AgreementUserId2 = rdr.GetInt32(3).ToString();
                        }

                        if (!rdr.IsDBNull(4))
                        {
                            // Any nonzero value counts as accepted: 1 or -1 give true, and 0 gives
                            // false.
                            license.AgreementAccepted = rdr.GetInt32(4) != 0;
                        }

                        int days = 0;
                        if (!rdr.IsDBNull(5))
                        {
                            days = rdr.GetInt32(5);
                        }
                        license.WarningDays = days;
                    }
                    rdr.Close();
                }
            }

            return license;
        }

        /// <summary>
        /// Gets in use count.
        /// </summary>
        private int GetInUseCount()
        {
            // Stays -1 when ExecuteScalar returns null, which keeps that case distinct from a real
            // count of zero.
            int inUseCount = -1;

            using (SqlCommand cmd = deConnection.CreateCommand())
            {
                cmd.CommandText = GetLicensedUsersProcedureName;
                cmd.CommandType = CommandType.StoredProcedure;

                object returnValue = cmd.ExecuteScalar();
                if (returnValue != null)
                {
                    // Convert.ToInt32 accepts whatever numeric type the procedure returns in its
                    // first column.
                    inUseCount = Convert.ToInt32(returnValue);
                }
            }

            return inUseCount;
        }
        #endregion
    }
}
