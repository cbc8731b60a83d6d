using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.Common.Repository;

namespace Rallato.POAssist.Repository
{
    /// <summary>
    /// Base of the repositories: named filter builders, and loads that a derived repository overrides
    /// (the others say they are not supported). A repository that does not store its entities answers
    /// false to Add, Update and Delete.
    /// </summary>
    public abstract class RepositoryBase<TEntity> : IRepository<TEntity>
    {
        private readonly Dictionary<string, Func<object[], Tuple<string, object[]>>> filterBuilders =
            new Dictionary<string, Func<object[], Tuple<string, object[]>>>(StringComparer.OrdinalIgnoreCase);

        public Type EntityType => typeof(TEntity);

        public virtual bool Add(TEntity entity) => false;

        public virtual bool Delete(TEntity entity) => false;

        public virtual bool Delete(string filterName, params object[] filterParams) => false;

        public virtual bool Update(TEntity entity) => false;

        public virtual bool Update(string setClause, string filterName, params object[] @params) => false;

        public virtual IEnumerable<TEntity> LoadAll()
        {
            throw new NotSupportedException(GetType().Name + " has no load of all entities.");
        }

        public virtual IEnumerable<TEntity> Load(string filterName, params object[] filterParams)
        {
            return LoadAdHoc(BuildFilter(filterName, filterParams));
        }

        public virtual IEnumerable<TEntity> LoadAdHoc(string filterString, object[] filterParams)
        {
            throw new NotSupportedException(GetType().Name + " has no ad hoc loads.");
        }

        public IEnumerable<TEntity> LoadAdHoc(Tuple<string, object[]> filterTuple)
        {
            return LoadAdHoc(filterTuple.Item1, filterTuple.Item2);
        }

        public IEnumerable<TEntity> LoadAdHocByKey(string filterKey, params object[] builderParams)
        {
            return LoadAdHoc(BuildFilter(filterKey, builderParams));
        }

        public virtual TEntity LoadByID(int id) => LoadByID(new object[] { id });

        public virtual TEntity LoadByID(params object[] compositeKey)
        {
            throw new NotSupportedException(GetType().Name + " has no load by key.");
        }

        public virtual void LoadJoinedEntities(TEntity entity)
        {
        }

        public virtual bool CheckIsDataStale(TEntity entity) => false;

        /// <summary>
        /// True where LoadAll answers from CachedEntities (a repository over a cache of its own).
        /// </summary>
        public virtual bool IsAllLoaded { get; protected set; }

        public virtual IReadOnlyCollection<TEntity> CachedEntities => null;

        public void RegisterFilterBuilder(string name, Func<object[], Tuple<string, object[]>> filterBuilder)
        {
            filterBuilders[name] = filterBuilder;
        }

        public Tuple<string, object[]> BuildFilter(string name, params object[] builderParams)
        {
            Func<object[], Tuple<string, object[]>> builder;
            if (!filterBuilders.TryGetValue(name, out builder))
                throw new ArgumentException("No filter named " + name + " in " + GetType().Name + ".", nameof(name));
            return builder(builderParams ?? new object[0]);
        }
    }
}
