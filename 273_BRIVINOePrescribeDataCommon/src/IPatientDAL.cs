namespace BRIVINO.ePrescribe.Data.Common
{
    /// <summary>
    /// Interface for patient data access layer
    /// </summary>
    public interface IPatientDAL
    {
        /// <summary>
        /// Save patient to database
        /// </summary>
        /// <param name="patient">Patient</param>
        /// <returns>True if successful, else false</returns>
        bool Save(Patient patient);
        /// <summary>
        /// Get patient by primary key
        /// </summary>
        /// <param name="localPatientId1">Local patient ID 1</param>
        /// <param name="localPatientId2">Local patient ID 2</param>
        /// <param name="localSiteId1">Local site ID 1</param>
        /// <param name="localSiteId2">Local site ID 2</param>
        /// <returns>Matching patient if found, else null</returns>
        Patient Get(string localPatientId1, string localPatientId2, string localSiteId1, string localSiteId2);
        /// <summary>
        /// Get patient count belonging to site
        /// </summary>
        /// <param name="localSiteId1">Local site ID 1</param>
        /// <param name="localSiteId2">Local site ID 2</param>
        /// <returns>Patient count associated with the specified site</returns>
        int GetPatientCountBySite(string localSiteId1, string localSiteId2);
    }
}
