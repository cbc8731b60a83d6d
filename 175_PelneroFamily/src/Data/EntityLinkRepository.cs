using Rallato.Persist.Common;
using Rallato.POAssist.eDexEntities;
using Rallato.POAssist.Repository;

namespace Pelnero.Family.Data
{
    /// <summary>
    /// Provides repository for accessing entity link information
    /// </summary>
    public class EntityLinkRepository : PersistentBaseRepository<Models.EntityLink, EntityLinkRecord>
    {
        /// <summary>
        /// New instance of <see cref="EntityLinkRecord"/> Repository
        /// </summary>
        /// <param name="connection">The connection to load objects with</param>
        public EntityLinkRepository(IConnection connection) : base(connection)
        { }

        #region Protected Methods

        /// <summary>
        /// Converts to the instance of EntityBase
        /// </summary>
        /// <param name="persistentObject">The persisted object to convert</param>
        /// <returns>New Instance of <see cref="Models.EntityLink"/></returns>
        protected override Models.EntityLink Convert(EntityLinkRecord persistentObject)
        {
            // Each record is wrapped, not copied, so the model and the record share the same
            // underlying state.
            return new Models.EntityLink(persistentObject);
        }

        #endregion Protected Methods
    }
}
