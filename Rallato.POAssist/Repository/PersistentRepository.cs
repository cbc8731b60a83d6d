using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Rallato.Persist;
using Rallato.Persist.Common;

namespace Rallato.POAssist.Repository
{
    /// <summary>
    /// A repository over one record type that turns records into entities with the converter it is
    /// given. The record type's [AdHocFilterBuilder] methods (its own and its base types') are
    /// registered under their keys, so LoadAdHocByKey runs the record's base select with the where clause
    /// that the builder returns.
    /// </summary>
    public class PersistentRepository<TEntity, TRecord> : PersistentBaseRepository<TEntity, TRecord>
        where TRecord : PersistData, new()
    {
        private readonly Func<TRecord, TEntity> converter;
        private readonly HashSet<string> adHocKeys = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        public PersistentRepository(IConnection connection, Func<TRecord, TEntity> converter)
            : base(connection)
        {
            this.converter = converter;
            // The most derived record's builder wins where a key stands in a base type too.
            var types = new List<Type>();
            for (var t = typeof(TRecord); t != null && t != typeof(Persistent) && t != typeof(PersistData); t = t.BaseType)
                types.Insert(0, t);
            foreach (var type in types)
                foreach (var method in type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.DeclaredOnly))
                    foreach (var attribute in method.GetCustomAttributes<AdHocFilterBuilderAttribute>())
                    {
                        var builder = method;
                        adHocKeys.Add(attribute.FilterKey);
                        RegisterFilterBuilder(attribute.FilterKey, p => (Tuple<string, object[]>)builder.Invoke(null, new object[] { p }));
                    }
        }

        protected override TEntity Convert(TRecord persistentObject)
        {
            return converter(persistentObject);
        }

        /// <summary>
        /// A filter name that an [AdHocFilterBuilder] registered runs that builder; other names are the
        /// record's DefineFilter filters.
        /// </summary>
        public override IEnumerable<TEntity> Load(string filterName, params object[] filterParams)
        {
            return adHocKeys.Contains(filterName) ? LoadAdHocByKey(filterName, filterParams) : base.Load(filterName, filterParams);
        }

        /// <summary>
        /// filterString is the where clause, with one ? placeholder for each of filterParams.
        /// </summary>
        public override IEnumerable<TEntity> LoadAdHoc(string filterString, object[] filterParams)
        {
            var values = filterParams ?? new object[0];
            var names = values.Select((v, i) => "@p" + i).ToArray();
            var connection = Connection as Rallato.Persist.Core.Connection
                ?? throw new NotSupportedException("Ad hoc loads need a Rallato.Persist connection.");
            return connection.GetEntitiesAdHoc<TRecord>(filterString, names, values).Select(ConvertJoined).ToList();
        }
    }
}
