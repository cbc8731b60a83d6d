using Rallato.Persist.Common;
using Rallato.POAssist.Repository;
using Rallato.PORep.Finance;
using Models = Pelnero.Family.Models; 

namespace Pelnero.Family.Data
{
    /// <summary>
    /// Allows access to adjustments (pay_adj winch_id = 0)
    /// </summary>
    public class AdjustmentRepository : PersistentBaseRepository<Models.Adjustment, AdjustmentsRecord>
    {
        public AdjustmentRepository(IConnection connection) : base(connection) { }

        /// <summary>
        /// Converts to the instance of EntityBase
        /// </summary>
        /// <param name="persistentObject">The persisted object to convert</param>
        /// <returns>New Instance of Adjustment</returns>
        protected override Models.Adjustment Convert(AdjustmentsRecord persistentObject)
        {
            // Each adjustments record is wrapped one-to-one in a model.
            return new Pelnero.Family.Models.Adjustment(persistentObject);
        }
    }
}
