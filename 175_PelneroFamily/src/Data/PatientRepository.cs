using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.POAssist.Repository;
using Rallato.PORep.FamilyFile;
using Rallato.Persist.Common;

namespace Pelnero.Family.Data
{
    /// <summary>
    /// Provides repository for accessing patient information
    /// </summary>
    public class PatientRepository : PersistentBaseRepository<Pelnero.Family.Models.Patient, PatientRecord>
    {
        /// <summary>
        /// New instance of Patient Repository
        /// </summary>
        /// <param name="connection">The connection to load objects with</param>
        public PatientRepository(IConnection connection) : base(connection)
        { }

        /// <summary>
        /// Updates a given instance of Patient
        /// </summary>
        /// <param name="patient">The person to update</param>
        /// <returns>A boolean indicating whether the update attempt succeeded or not</returns>
        public bool UpdatePatientOnArchive(Models.Patient patient)
        {
            // The handle is read before locking is turned off, so the same session is restored in
            // the finally block.
            var sessionHandle = RallatoDB.GetLastActiveSession();
            try
            {
                // The return value of StopLocking is ignored, so the update still runs even if
                // locking was not turned off.
                RallatoDB.StopLocking(sessionHandle);
                var queryString =
                    $@"UPDATE admin.patient 
                                                               SET 
                                                                    status = {(Byte) patient.Status}, 
                                                                    EmpId = {patient.EmployerId},
                                                                    PrimInsuredId = {patient.PrimaryInsuredId},
                                                                    SecInsuredId  = {patient.SecondaryInsuredId},
                                                                    PrimMedInsuredId = {patient.PrimaryMedicalInsuredId},
                                                                    SecMedInsuredId  = {patient.SecondaryMedicalInsuredId},
                                                                    IsInsSubcriber = {(patient.IsInsuranceSubscriber ? 1 : 0)}
                                                               WHERE patid = {patient.Id}";
                // This returns true only if the patient row was changed. A missing patid gives
                // false.
                return (Connection.ExecuteSQLNonQuery(queryString) > 0);
            }
            finally
            {
                // This runs on both success and exception, so locking is switched back on even if
                // the update throws.
                RallatoDB.EnsureLockingOn(sessionHandle);
            }
        }

        /// <summary>
        /// Gets all patients belonging to a family whose guarantor is the guarantorId passed in
        /// </summary>
        /// <param name="guarantorId">The guarantorId of the family</param>
        /// <returns>List of patients that belong under guarantor family</returns>
        public IEnumerable<Pelnero.Family.Models.Patient> LoadFamily(Int32 guarantorId)
        {
            // This includes every patient under the guarantor, the guarantor included if their
            // record carries that guarantor id.
            return PatientRecord.LoadFamily(Connection, guarantorId).Select(p => Convert(p));
        }

        #region Protected Methods
        /// <summary>
        /// Converts to the instance of Patient
        /// </summary>
        /// <param name="persistentObject">The persisted object to convert</param>
        /// <returns>New Instance of Patient</returns>

        protected override Models.Patient Convert(PatientRecord persistentObject)
        {
            return new Pelnero.Family.Models.Patient(persistentObject);
        }
        #endregion
    }
}
