namespace Rallato.Common.Repository
{
    /// <summary>
    /// A container for repositories and a prime entry point to the system
    /// 
    /// NOTES:
    /// 1) We can use the singleton pattern to save on re-instantiating UnitOfWork repeatedly 
    /// 2) We can use InstanceScope on our uow parameters to control when instances of the uow are created/destroyed
    /// </summary>
    public interface IUnitOfWork
    {
        /// <summary>
        /// Returns a repository for the business object entity
        /// Repository provides CRUD behavior for business objects
        /// </summary>
        /// <typeparam name="TEntity">The business object type</typeparam>
        /// <returns>An instance of a repository for the business object type</returns>
        IRepository<TEntity> GetRepository<TEntity>() where TEntity : class;

        /// <summary>
        /// Returns a session
        /// </summary>
        IUnitOfWorkSession StartSession(bool beginTransaction);

        /// <summary>
        /// When we are completely done with a session we can dispose it
        /// </summary>
        void EndSession();

        /// <summary>
        /// Starts a transaction. Whenever a transaction it started 
        /// Commit or Rollback should be called
        /// </summary>
        void BeginTransaction();

        /// <summary>
        /// Closes a transaction accepting all changes that have been saved
        /// </summary>
        void Commit();

        /// <summary>
        /// Closes a transaction discarding all changes that have been saved
        /// </summary>
        void Rollback();
    }
}
