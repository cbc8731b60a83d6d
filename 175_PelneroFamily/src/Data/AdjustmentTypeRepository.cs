using Rallato.POAssist.Repository;
using Rallato.Persist.Common;
using Rallato.PORep.Misc;

namespace Pelnero.Family.Data
{
    /// <summary>
    /// Provides repository for accessing defined adjustment types
    /// </summary>
    public class AdjustmentTypeRepository : PersistentBaseRepository<Models.AdjustmentType, DefAdjustmentRecord>
    {
        public AdjustmentTypeRepository(IConnection connection) : base(connection)
        { }

        /// <summary>
        /// Converts to the instance of AdjustmentType
        /// </summary>
        /// <param name="persistentObject">The persisted object to convert</param>
        /// <returns>New Instance of AdjustmentType</returns>
        protected override Models.AdjustmentType Convert(DefAdjustmentRecord persistentObject)
        {
            // Each defined adjustment type is wrapped one-to-one in a model.
            return new Pelnero.Family.Models.AdjustmentType(persistentObject);
        }
    }
}
