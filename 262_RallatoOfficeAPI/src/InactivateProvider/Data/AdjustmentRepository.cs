namespace Rallato.Office.API.InactivateProvider.Data
{
    using Rallato.Office.API.InactivateProvider.Models;
    using Rallato.POAssist.Repository;
    using Rallato.PORep.Finance;
    using Rallato.Persist;
    using Rallato.Persist.Common;

    /// <summary>
    /// Class AdjustmentRepository.
    /// </summary>
    /// <seealso cref="PersistentBaseRepository{Adjustment, AdjustmentsRecord}" />
    public class AdjustmentRepository : PersistentBaseRepository<Adjustment, AdjustmentsRecord>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AdjustmentRepository"/> class.
        /// </summary>
        /// <param name="connection">The connection.</param>
        public AdjustmentRepository(IConnection connection)
            : base(connection)
        {
        }

        /// <inheritdoc />
        protected override Adjustment Convert(AdjustmentsRecord persistentObject)
        {
            return new Adjustment(persistentObject);
        }
    }
}
