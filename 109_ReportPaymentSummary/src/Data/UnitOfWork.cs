using Rallato.Common.Repository;
using Rallato.POAssist.Repository;
using Rallato.Persist.Common;
using Report.Common.Data;

namespace Report.PaymentSummary.Data;

/// <summary>
/// A class used as the unit of work object containing all of the repositories available.
/// </summary>
public class UnitOfWork : PersistentUnitOfWork
{
    /// <summary>
    /// Initializes a new instance of the <see cref="UnitOfWork"/> class.
    /// </summary>
    public UnitOfWork(IConnection connection) : base(connection)
    {
        // Only the provider repository is registered; a repository that is not added here cannot
        // be reached through this unit of work.
        AddRepository(new ProviderRepository());
    }
}
