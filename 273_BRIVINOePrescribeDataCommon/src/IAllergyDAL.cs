using System.Collections.Generic;

namespace BRIVINO.ePrescribe.Data.Common
{
    /// <summary>
    /// Interface for Allergy data access layer
    /// </summary>
    public interface IAllergyDAL
    {
        /// <summary>
        /// Save allergy to database
        /// </summary>
        /// <param name="Allergy">Allergy</param>
        /// <returns>True if successful, else false</returns>
        bool Save(Allergy Allergy);
        /// <summary>
        /// Get allergy by primary key
        /// </summary>
        /// <param name="primaryKey">Primary key</param>
        /// <returns>Matching allergy if found, else null</returns>
        Allergy Get(string primaryKey);
        /// <summary>
        /// Get list of allergies pending transmission
        /// </summary>
        /// <param name="patientId">Local patient ID</param>
        /// <returns>Allergy collection</returns>
        List<Allergy> GetPending(string patientId);
    }
}
