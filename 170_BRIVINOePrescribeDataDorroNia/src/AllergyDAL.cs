/*
 * Writes allergy records and deletes a patient's older allergy rows in the practice database
 * through stored procedures. It uses the SqlConnection that its owner assigns to deConnection.
 * Saving depends on the database version: the owner passes the version numbers in through
 * SetVersionInfo after connecting, and NeedToSave compares only the major number against a
 * minimum. Until that call is made the fields stay zero, so Save returns false without touching
 * the database. Lookups by key or pending state throw NotSupportedException.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.SqlClient;
using BRIVINO.ePrescribe.Common;
using BRIVINO.ePrescribe.Data.Common;
using CommandType = System.Data.CommandType;

namespace BRIVINO.ePrescribe.Data.DorroNia
{
    public class AllergyDAL : TableDAL, IAllergyDAL
    {
        private const string SAVE_ALLERGIES_SP = "sp_insert_allergies";
        private const string DELETE_OLD_PATIENTS_ALLERGIES_SP = "sp_delete_old_patients_allergies";
        /// <summary>
        /// Lowest major database version that accepts allergy saves: with a major version of 7
        /// NeedToSave returns false, and with 8 or higher it returns true.
        /// </summary>
        private const int _MAJOR_DATABASE_MIN_SUPPORT_ALLERGY = 8;

        // Version Info.
        private int _MajorDBVer;
        private int _MinorDBVer;
        private int _ReleaseDBVer;
        private int _BuildDBVer;

        #region Methods
        /// <summary>
        /// The owning DAL calls this after reading the version from the database; all four values
        /// are stored, but NeedToSave reads only the major one.
        /// </summary>
        public void SetVersionInfo(int majorver, int minorVer, int releaseVer, int buildVer)
        {
            _MajorDBVer = majorver;
            _MinorDBVer = minorVer;
            _ReleaseDBVer = releaseVer;
            _BuildDBVer = buildVer;
        }

        public bool NeedToSave()
        {
            bool bSaveInDB = false;
            if (_MajorDBVer >= _MAJOR_DATABASE_MIN_SUPPORT_ALLERGY)
                bSaveInDB = true;

            return bSaveInDB;
        }

        /// <summary>
        /// Returns false both when the database version is too old and when the procedure does not
        /// report exactly one affected row, so the result alone does not tell those cases apart.
        /// </summary>
        public bool Save(Allergy allergy)
        {
            if (!NeedToSave())
                return false;

            TraceLog.LogInformation("AllergyDAL.Save: Begin");
            TraceLog.LogInformation("AllergyDAL.Save: Saving to [DDB_TEMPORARY_ALLERGY] table");
            bool retVal = SaveAllergyToTemporaryTable(allergy);
            TraceLog.LogInformation("AllergyDAL.Save: End");
            return retVal;
        }

        /// <summary>
        /// With a closed connection this returns false without running anything. Otherwise it is
        /// true only when ExecuteNonQuery reports exactly one affected row, so deleting zero rows
        /// or several rows also yields false.
        /// </summary>
        public bool DeleteOldPatientsAllergies(string patientId, string patientDb)
        {
            if (deConnection.State != ConnectionState.Open)
            {
                return false;
            }

            using (SqlCommand cmd = deConnection.CreateCommand())
            {
                SqlParameter[] parameters = {
                    new SqlParameter("@PatientId", patientId),
                    new SqlParameter("@PatientDb", patientDb)
                    };

                cmd.CommandText = DELETE_OLD_PATIENTS_ALLERGIES_SP;
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddRange(parameters);

                return cmd.ExecuteNonQuery() == 1;
            }
        }

        /// <summary>
        /// Maps each Allergy property to a named parameter of the insert procedure, so these
        /// parameter names must match the procedure's own.
        /// </summary>
        private bool SaveAllergyToTemporaryTable(Allergy lcoalAllergy)
        {
            if (deConnection.State != ConnectionState.Open)
            {
                return false;
            }

            using (SqlCommand cmd = deConnection.CreateCommand())
            {
                // Null strings become empty strings, and DateTime.MinValue dates are replaced by a
                // fixed early date. DateTime.MinValue lies before the earliest value SQL Server's
                // datetime type accepts, so sending it unchanged would make the parameter
                // conversion fail.
                SqlParameter[] parameters = 
                    {
                        new SqlParameter("@PatientId", lcoalAllergy.LocalPatientId1),
                        new SqlParameter("@PatientDb", lcoalAllergy.LocalPatientId2),
                        new SqlParameter("@ePrescribeId", lcoalAllergy.ePrescribeId),
                        new SqlParameter("@StartDate", lcoalAllergy.StartDate == DateTime.MinValue ? new DateTime(1753, 3, 2) : lcoalAllergy.StartDate),
                        new SqlParameter("@EndDate", lcoalAllergy.EndDate == DateTime.MinValue ? new DateTime(1753, 3, 2) : lcoalAllergy.EndDate),
                        new SqlParameter("@AllergyType", lcoalAllergy.Type ?? string.Empty),
                        new SqlParameter("@MedicationName", lcoalAllergy.MedicationName ?? string.Empty),
                        new SqlParameter("@ClassName", lcoalAllergy.ClassName ?? string.Empty),
                        new SqlParameter("@MedicationParId", lcoalAllergy.MedicationParId ?? string.Empty),
                        new SqlParameter("@MedicationParClassId", lcoalAllergy.MedicationParClassId ?? string.Empty),
                        new SqlParameter("@Reaction", lcoalAllergy.Reaction ?? string.Empty),
                        new SqlParameter("@CreatedUserGuid", lcoalAllergy.CreatedUserGuid),
                        new SqlParameter("@UpdatedUserGuid", lcoalAllergy.UpdatedUserGuid),
                        new SqlParameter("@Active", lcoalAllergy.Active),
                        new SqlParameter("@LastModified", lcoalAllergy.LastModified == DateTime.MinValue ? new DateTime(1753, 3, 2) : lcoalAllergy.LastModified),
                        new SqlParameter("@LastUpload", lcoalAllergy.LastUpload == DateTime.MinValue ? new DateTime(1753, 3, 2) : lcoalAllergy.LastUpload),
                        new SqlParameter("@LastDownload", lcoalAllergy.LastDownload == DateTime.MinValue ? new DateTime(1753, 3, 2) : lcoalAllergy.LastDownload),
                        new SqlParameter("@SourceSystem", lcoalAllergy.SourceSystem),
                        new SqlParameter("@RxNormCode", lcoalAllergy.MedicationRxNormCode ?? string.Empty),
                        new SqlParameter("@Snomed", lcoalAllergy.MedicationSnomed ?? string.Empty),
                        new SqlParameter("@ICD9", lcoalAllergy.MedicationICD9 ?? string.Empty),
                        new SqlParameter("@ICD10", lcoalAllergy.MedicationICD10 ?? string.Empty),
                    };

                cmd.CommandText = SAVE_ALLERGIES_SP;
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddRange(parameters);

                // Only an affected-row count of exactly one counts as saved; any other count
                // returns false.
                return cmd.ExecuteNonQuery() == 1;
            }
        }

        // Not suitable for PM integration
        public Allergy Get(string primaryKey)
        {
            // Every call throws, whatever key is passed.
            throw new NotSupportedException();
        }

        // Not suitable for PM integration
        public List<Allergy> GetPending(string patientId)
        {
            throw new NotSupportedException();
        }
        #endregion
    }
}
