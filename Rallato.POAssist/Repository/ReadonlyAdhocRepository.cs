using System.Collections.Generic;
using System.Linq;
using Rallato.Common.Repository;
using Rallato.Persist;
using Rallato.Persist.Common;

namespace Rallato.POAssist.Repository
{
    /// <summary>
    /// A repository that reads entities converted from a record type through the record's ad hoc filters
    /// (its <see cref="AdHocFilterBuilderAttribute"/> methods); a report's repository may load its ad hoc
    /// selections its own way by overriding <see cref="LoadAdHocByKey"/>.
    /// </summary>
    public abstract class ReadonlyAdhocRepository<TEntity, TRecord> : PersistentBaseRepository<TEntity, TRecord>, IRepository<TEntity>
        where TRecord : Persistent, new()
    {
        private readonly BasicRallatoRepository<TRecord> _records;

        protected ReadonlyAdhocRepository(IConnection connection)
            : base(connection)
        {
            _records = new BasicRallatoRepository<TRecord>(connection);
        }

        public new virtual IEnumerable<TEntity> LoadAdHocByKey(string filterKey, params object[] builderParams)
        {
            return _records.LoadAdHocByKey(filterKey, builderParams).Select(Convert).ToList();
        }
    }
}
