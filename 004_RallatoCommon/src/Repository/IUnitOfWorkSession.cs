using System;


namespace Rallato.Common.Repository
{
    /// <summary>
    /// Represents an IUnitOfWork Instance/Session
    /// A session will usually get a single IUnitOfWork instance from the IoC container
    /// When a repository is needed this should be retrieved from the parent IUow instance
    /// associated with this session. This ensures access to a single IUow instance for 
    /// data access 
    /// </summary>
    public interface IUnitOfWorkSession : IDisposable
    {
        /// <summary>
        /// Repositories should come from this instance so that every call in the session shares one
        /// unit of work.
        /// </summary>
        IUnitOfWork UnitOfWork { get; }

        /// <summary>
        /// Ends the current session by disposing of the uow instance. 
        /// Normally called to destroy our instance after completion of whatever work we are 
        /// doing
        /// </summary>
        void EndSession();

        /// <summary>
        /// Rollsback database changes during the session.
        /// </summary>
        void Rollback();
    }
}
