using Rallato.POAssist.Repository;
using Rallato.Persist.Common;
using Rallato.PORep;

namespace Pelnero.Family.Data
{
    /// <summary>
    /// Provides repository for accessing employer information
    /// </summary>
    public class EmployerRepository : PersistentBaseRepository<Models.Employer, EmployerRecord>
    {
        /// <summary>
        /// New instance of Employer Repository
        /// </summary>
        /// <param name="connection">The connection to load objects with</param>
        public EmployerRepository(IConnection connection) : base(connection)
        { }

        #region Protected Methods
        /// <summary>
        /// Converts To Employer
        /// </summary>
        /// <param name="persistentObject">The persisted object to convert</param>
        /// <returns>New Instance of Employer</returns>

        protected override Models.Employer Convert(EmployerRecord persistentObject)
        {
            // An EmployerId of 0 means the patient has no employer, so the conversion returns null
            // instead of a model.
            if(persistentObject.EmployerId == 0)
            {
                return null;
            }
            return new Pelnero.Family.Models.Employer(persistentObject);
        }
        #endregion
    }
}
