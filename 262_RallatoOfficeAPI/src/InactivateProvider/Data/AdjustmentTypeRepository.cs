namespace Rallato.Office.API.InactivateProvider.Data
{
    using Rallato.Office.API.InactivateProvider.Models;
    using Rallato.POAssist.Repository;
    using Rallato.Common.Finance;
    using AdjustmentType = Rallato.Office.API.InactivateProvider.Models.AdjustmentType;
    using Rallato.PORep.Misc;
    using Rallato.Persist;
    using Rallato.Persist.Common;

    /// <summary>
    /// Class AdjustmentTypeRepository.
    /// </summary>
    /// <seealso cref="PersistentBaseRepository{AdjustmentType, DefAdjustmentRecord}" />
    public class AdjustmentTypeRepository : PersistentBaseRepository<AdjustmentType, DefAdjustmentRecord>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AdjustmentTypeRepository"/> class.
        /// </summary>
        /// <param name="connection">The connection.</param>
        public AdjustmentTypeRepository(IConnection connection) : base(connection)
        {
        }

        /// <inheritdoc />
        protected override AdjustmentType Convert(DefAdjustmentRecord persistentObject)
        {
            return new AdjustmentType(persistentObject);
        }
    }
}
