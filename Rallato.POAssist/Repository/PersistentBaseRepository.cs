using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.Persist;
using Rallato.Persist.Common;

namespace Rallato.POAssist.Repository
{
    /// <summary>
    /// A repository over one record type of the practice database: the derived repository turns
    /// records into entities (Convert) and, where it stores them, entities back into records (ConvertBack,
    /// by default the record that the entity wraps). Every load and save goes through the repository's connection.
    /// </summary>
    public abstract class PersistentBaseRepository<TEntity, TRecord> : RepositoryBase<TEntity>
        where TRecord : Persistent, new()
    {
        protected PersistentBaseRepository(IConnection connection)
        {
            Connection = connection;
        }

        public IConnection Connection { get; }

        /// <summary>
        /// The database server's clock, which dates what the repository writes.
        /// </summary>
        public DateTime GetServerDateTime()
        {
            return Connection.GetServerTime();
        }

        protected abstract TEntity Convert(TRecord persistentObject);

        protected virtual TRecord ConvertBack(TEntity entity)
        {
            var wrapper = entity as IPersistentWrapper<TRecord>;
            if (wrapper == null)
                throw new NotSupportedException(typeof(TEntity).Name + " does not wrap a " + typeof(TRecord).Name + ".");
            return wrapper.GetPersistent();
        }

        public override IEnumerable<TEntity> LoadAll()
        {
            return EntityCollection<TRecord>.LoadAll(Connection).Select(Convert).ToList();
        }

        public override IEnumerable<TEntity> Load(string filterName, params object[] filterParams)
        {
            return EntityCollection<TRecord>.LoadByFilter(Connection, filterName, filterParams).Select(Convert).ToList();
        }

        /// <summary>
        /// filterString is a whole SELECT statement with ? placeholders for filterParams.
        /// </summary>
        public override IEnumerable<TEntity> LoadAdHoc(string filterString, object[] filterParams)
        {
            return EntityCollection<TRecord>.LoadBySqlStatement(Connection, filterString, filterParams ?? new object[0]).Select(Convert).ToList();
        }

        public override TEntity LoadByID(params object[] compositeKey)
        {
            var record = new TRecord();
            return record.Load<TRecord>(compositeKey, Connection) ? Convert(record) : default(TEntity);
        }

        public override bool Add(TEntity entity)
        {
            return ConvertBack(entity).Insert(Connection);
        }

        public override bool Update(TEntity entity)
        {
            return ConvertBack(entity).Update(Connection);
        }

        public override bool Delete(TEntity entity)
        {
            return ConvertBack(entity).Delete(Connection);
        }
    }
}
