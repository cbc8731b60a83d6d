using System.Collections.Generic;

namespace BRIVINO.ePrescribe.Data.Common
{
    /// <summary>
    /// Interface for problem data access layer
    /// </summary>
    public interface IProblemDAL
    {
        /// <summary>
        /// Save problem to database
        /// </summary>
        /// <param name="Problem">Problem</param>
        /// <returns>True if successful, else false</returns>
        bool Save(Problem Problem);
        /// <summary>
        /// Get problem by primary key
        /// </summary>
        /// <param name="primaryKey">Primary key</param>
        /// <returns>Matching problem if found, else null</returns>
        Problem Get(string primaryKey);
        /// <summary>
        /// Get list of problems pending transmission
        /// </summary>
        /// <param name="patientId">Local patient ID</param>
        /// <returns>Problem collection</returns>
        List<Problem> GetPending(string patientId);
        /// <summary>
        /// Save a collection of problems
        /// </summary>
        /// <param name="problems">Problems collection</param>
        /// <returns>True if collection saved, false if failed or the collection was empty</returns>
        bool Save(IList<Problem> problems);
    }
}
