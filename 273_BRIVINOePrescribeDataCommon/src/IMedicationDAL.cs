using System.Collections.Generic;

namespace BRIVINO.ePrescribe.Data.Common
{
    /// <summary>
    /// Interface for medication data access layer
    /// </summary>
    public interface IMedicationDAL
    {
        /// <summary>
        /// Save medication to database
        /// </summary>
        /// <param name="medication">Medication</param>
        /// <returns>True if successful, else false</returns>
        bool Save(Medication medication);
        /// <summary>
        /// Check if a medication or medications need to be saved 
        /// </summary>
        /// <returns>True if needed, else false</returns>
        bool NeedToSave();
        /// <summary>
        /// Get medication by primary key
        /// </summary>
        /// <param name="primaryKey">Primary key</param>
        /// <returns>Matching medication if found, else null</returns>
        Medication Get(string primaryKey);
        /// <summary>
        /// Get list of medications pending transmission
        /// </summary>
        /// <param name="localPatientId1">Local patient ID 1</param>
        /// <param name="localPatientId2">Local patient ID 2</param>
        /// <returns>Medication collection</returns>
        List<Medication> GetPending(string localPatientId1, string localPatientId2);
    }
}
