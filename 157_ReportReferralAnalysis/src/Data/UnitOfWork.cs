/*
 * Registers the referral analysis repository on a unit of work. The parameterless constructor
 * first opens a fresh connection from Manager.
 */
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.POAssist.Repository;
using Rallato.Common.Repository;
using Report.Common.Data;

namespace Report.ReferralAnalysis.Data
{
    public sealed class UnitOfWork : PersistentUnitOfWork, IFilterUnitOfWork
    {
        public UnitOfWork()
            : this(Manager.GetNewConnection())
        { }

        public UnitOfWork(IConnection connection)
            : base(connection)
        {
            // The repository receives the same connection as the unit of work, so its queries run
            // on that connection.
            AddRepository(new ReferralAnalysisRepository(connection));
        }
    }
}
