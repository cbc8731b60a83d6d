using Rallato.Common.Repository;

namespace Report.Common.Data
{
    /// <summary>
    /// The unit of work of a report's filter; the lists that its views offer come through the *RepositoryAware interfaces it adds.
    /// </summary>
    public interface IFilterUnitOfWork : IUnitOfWork
    {
    }
}
