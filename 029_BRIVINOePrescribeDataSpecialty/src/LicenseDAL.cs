/*
 * Reads the practice license and the user-agreement state from the practice database, and writes
 * the agreement state back. Get makes up to three reads on the connection inherited from TableDAL:
 * one stored procedure that returns a packed string of expiry date and provider count, a second
 * that returns the in-use count, and two property lookups. Save writes the same two agreement
 * properties that Get reads, so the values round-trip through the shared property store.
 */
using BRIVINO.ePrescribe.Data.Common;
using System.Data;
using System;
using iAnywhere.Data.SQLAnywhere;
using BRIVINO.ePrescribe.Common;
using CommandType = System.Data.CommandType;

namespace BRIVINO.ePrescribe.Data.Specialty
{
    public class LicenseDAL : TableDAL, ILicenseDAL
    {
        /// <summary>
        /// The in-use count comes from this procedure, but Get runs it only after the license
        /// procedure has returned a non-null result.
        /// </summary>
        private const string GetLicensedUsersProcedureName = "dba.sp_erx_get_licensed_user_count";
        private const string GetLicenseProcedureName = "dba.sp_erx_get_license";
        /// <summary>
        /// Get reads and Save writes the agreement state under these property keys, so both must
        /// use the same names for the values to round-trip.
        /// </summary>
        private const string AgreementAcceptedPropName = "agreement_accepted";
        private const string AgreementUserPropName = "agreement_user";
        //--------------------------------------------------------------
        public License Get()
        {
            // Starts as a default License, so a null procedure result still returns an object with
            // default values rather than null.
            License license = new License();

            try
            {
                TraceLog.LogInformation("License.Get Begin");

                // A closed connection is logged and then thrown as an exception. The outer catch
                // logs it a second time and rethrows it, so the caller gets an exception rather
                // than a null or empty license.
                if (dvConnection.State == ConnectionState.Open)
                {
                    using (SACommand selectCommand = dvConnection.CreateCommand())
                    {
                        selectCommand.CommandText = GetLicenseProcedureName;
                        selectCommand.CommandType = CommandType.StoredProcedure;

                        // The procedure returns one scalar that packs the expiry date and the
                        // allowed provider count; GetLicenseFromResult unpacks it.
                        object result = selectCommand.ExecuteScalar();

                        if (result != null)
                        {
                            license = GetLicenseFromResult(result);

                            // Runs only when a license row exists; a null count leaves
                            // InUseProviders at its default.
                            object rowCount = ExecuteScalarProcedureInt(
                                GetLicensedUsersProcedureName,
                                null);

                            if (rowCount != null)
                            {
                                license.InUseProviders = Convert.ToInt32(rowCount);
                            }
                        }
                    }

                    // These are read whether or not a license row was found. A missing or
                    // unparsable value makes TryParse set AgreementAccepted to false through the
                    // out parameter.
                    Boolean.TryParse(GetPropertyValue(AgreementAcceptedPropName), out license.AgreementAccepted);
                    license.AgreementUserId1 = GetPropertyValue(AgreementUserPropName);
                }
                else
                {
                    TraceLog.LogError("License.Get: Connection is not open.");
                    throw new Exception("License.Get: Could not get license data");
                }
            }
            catch (Exception ex)
            {
                TraceLog.LogError("Error getting license data", ex);
                throw ex;
            }

            return license;
        }
        //--------------------------------------------------------------
        private License GetLicenseFromResult(object result)
        {
            License license = new License();

            try
            {
                int year, month, day, providers;

                // The text is split by fixed character positions, not by separators.
                string dateString = result.ToString();

                // Characters 0-3 are the year, 5-6 the month, 8-9 the day, and everything from
                // index 11 on is the provider count; the characters at 4, 7 and 10 are never
                // checked. A trailing "25" gives AllowedProviders 25. If any of the four parses
                // fails, the License keeps its default values.
                if (Int32.TryParse(dateString.Substring(0, 4), out year) &&
                    Int32.TryParse(dateString.Substring(5, 2), out month) &&
                    Int32.TryParse(dateString.Substring(8, 2), out day) &&
                    Int32.TryParse(dateString.Substring(11), out providers))
                {
                    license.ExpirationDate = new DateTime(year, month, day);
                    license.AllowedProviders = providers;
                }
            }
            catch (Exception ex)
            {
                // Two cases arrive here: text shorter than 11 characters makes Substring throw,
                // and an impossible month or day makes the DateTime constructor throw. Both give a
                // license with zero providers and an expiry of DateTime.MinValue.
                TraceLog.LogError(ex.ToString());
                license.AllowedProviders = 0;
                license.ExpirationDate = DateTime.MinValue;
            }

            return license;
        }
        //--------------------------------------------------------------
        public bool Save(License license)
        {
            bool opResult = false;

            // bool.ToString writes "True" or "False", which Boolean.TryParse in Get reads back.
            opResult = SetPropertyValue(AgreementAcceptedPropName, license.AgreementAccepted.ToString());

            // The agreement user is written only if the accepted flag was saved. The method
            // returns true only when both writes report success.
            if (opResult)
            {
                opResult = SetPropertyValue(AgreementUserPropName, license.AgreementUserId1);
            }

            return opResult;
        }
        //--------------------------------------------------------------
    }
}
