using System;
using System.Collections.Generic;
using Rallato.Common.Repository;
using Rallato.Persist.Common;

namespace Rallato.POAssist.Repository
{
    /// <summary>
    /// The repositories that share one connection, one per entity type. A session opens the connection
    /// (and a transaction when asked); ending it commits a transaction still open and closes the connection.
    /// </summary>
    public class PersistentUnitOfWork : IUnitOfWork
    {
        private readonly Dictionary<Type, IRepository> repositories = new Dictionary<Type, IRepository>();
        private int sessions;

        public PersistentUnitOfWork(IConnection connection)
        {
            Connection = connection;
        }

        public IConnection Connection { get; }

        /// <summary>
        /// GetRepository finds the first repository added for an entity type; a later one for the same type
        /// (a second view of the same entities) is reached through the derived unit of work's own property.
        /// </summary>
        protected void AddRepository(IRepository repository)
        {
            if (!repositories.ContainsKey(repository.EntityType))
                repositories.Add(repository.EntityType, repository);
        }

        /// <summary>
        /// A record type (PersistData) that has no repository of its own gets one over its table on first use.
        /// </summary>
        public IRepository<TEntity> GetRepository<TEntity>() where TEntity : class
        {
            IRepository repository;
            if (!repositories.TryGetValue(typeof(TEntity), out repository) && typeof(Rallato.Persist.PersistData).IsAssignableFrom(typeof(TEntity)) && typeof(TEntity).GetConstructor(Type.EmptyTypes) != null)
            {
                var repositoryType = typeof(PersistentRepository<,>).MakeGenericType(typeof(TEntity), typeof(TEntity));
                repository = (IRepository)Activator.CreateInstance(repositoryType, Connection, new Func<TEntity, TEntity>(record => record));
                AddRepository(repository);
            }
            return repository as IRepository<TEntity>;
        }

        public IUnitOfWorkSession StartSession(bool beginTransaction)
        {
            if (sessions++ == 0 && !Connection.IsConnectionOpen())
                Connection.Open();
            if (beginTransaction)
                BeginTransaction();
            return new Session(this);
        }

        public IUnitOfWorkSession StartSession()
        {
            return StartSession(false);
        }

        public void EndSession()
        {
            if (sessions == 0)
                return;
            if (Connection.IsTransactionOpened())
                Connection.Commit();
            if (--sessions == 0)
                Connection.Close();
        }

        public void BeginTransaction()
        {
            if (!Connection.IsTransactionOpened())
                Connection.BeginTransaction();
        }

        public void Commit()
        {
            if (Connection.IsTransactionOpened())
                Connection.Commit();
        }

        public void Rollback()
        {
            if (Connection.IsTransactionOpened())
                Connection.Rollback();
        }

        private class Session : IUnitOfWorkSession
        {
            private bool ended;

            public Session(PersistentUnitOfWork unitOfWork)
            {
                UnitOfWork = unitOfWork;
            }

            public IUnitOfWork UnitOfWork { get; }

            public void EndSession()
            {
                if (ended)
                    return;
                ended = true;
                UnitOfWork.EndSession();
            }

            public void Rollback()
            {
                UnitOfWork.Rollback();
            }

            public void Dispose()
            {
                EndSession();
            }
        }
    }
}
