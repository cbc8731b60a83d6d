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
    /// by default the record that the entity wraps, or the entity itself where it is the record). Every load and save goes through the repository's connection.
    /// </summary>
    public abstract class PersistentBaseRepository<TEntity, TRecord> : RepositoryBase<TEntity>
        where TRecord : PersistData, new()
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

        /// <summary>
        /// The entity of a loaded record, with its [JoinEntityOn] properties that are not manual joins.
        /// </summary>
        protected TEntity ConvertJoined(TRecord persistentObject)
        {
            var entity = Convert(persistentObject);
            JoinEntityLoader.Load(entity, Connection, false);
            return entity;
        }

        /// <summary>
        /// Loads all of the entity's [JoinEntityOn] properties, manual joins included.
        /// </summary>
        public override void LoadJoinedEntities(TEntity entity)
        {
            JoinEntityLoader.Load(entity, Connection, true);
        }

        protected virtual TRecord ConvertBack(TEntity entity)
        {
            if (entity is TRecord record)
                return record;
            var wrapper = entity as IPersistentWrapper<TRecord>;
            if (wrapper == null)
                throw new NotSupportedException(typeof(TEntity).Name + " does not wrap a " + typeof(TRecord).Name + ".");
            return wrapper.GetPersistent();
        }

        public override IEnumerable<TEntity> LoadAll()
        {
            if (IsAllLoaded && CachedEntities != null)
                return CachedEntities;
            return EntityCollection<TRecord>.LoadAll(Connection).Select(ConvertJoined).ToList();
        }

        public override IEnumerable<TEntity> Load(string filterName, params object[] filterParams)
        {
            return EntityCollection<TRecord>.LoadByFilter(Connection, filterName, filterParams).Select(ConvertJoined).ToList();
        }

        /// <summary>
        /// filterString is a whole SELECT statement with ? placeholders for filterParams.
        /// </summary>
        public override IEnumerable<TEntity> LoadAdHoc(string filterString, object[] filterParams)
        {
            return EntityCollection<TRecord>.LoadBySqlStatement(Connection, filterString, filterParams ?? new object[0]).Select(ConvertJoined).ToList();
        }

        /// <summary>
        /// A Persistent record loads and stores itself (its own overrides run); any other record goes through
        /// a DAO on the repository's connection.
        /// </summary>
        public override TEntity LoadByID(params object[] compositeKey)
        {
            TRecord record;
            if (typeof(Persistent).IsAssignableFrom(typeof(TRecord)))
            {
                record = new TRecord();
                return ((Persistent)(PersistData)record).Load<TRecord>(compositeKey, Connection) ? ConvertJoined(record) : default(TEntity);
            }
            return new BasicRallatoDao(Connection).Load(compositeKey, out record) ? ConvertJoined(record) : default(TEntity);
        }

        public override bool Add(TEntity entity)
        {
            var record = ConvertBack(entity);
            return record is Persistent persistent ? persistent.Insert(Connection) : new BasicRallatoDao(Connection).Insert(record);
        }

        public override bool Update(TEntity entity)
        {
            var record = ConvertBack(entity);
            return record is Persistent persistent ? persistent.Update(Connection) : new BasicRallatoDao(Connection).Update(record);
        }

        public override bool Delete(TEntity entity)
        {
            var record = ConvertBack(entity);
            return record is Persistent persistent ? persistent.Delete(Connection) : new BasicRallatoDao(Connection).Delete(record);
        }
    }
}
