/*
 * Declares typed CRUD and query operations over one entity type, on top of the non-generic
 * IRepository. Named filter builders turn values into a filter string paired with its arguments,
 * and that tuple is the shape LoadAdHoc accepts.
 */
using System;
using System.Collections.Generic;


namespace Rallato.Common.Repository
{
    /// <summary>
    /// Defines behavior for all business object repositories that provide CRUD operations
    /// </summary>
    /// <typeparam name="TEntity">The business object type</typeparam>
    public interface IRepository<TEntity> : IRepository
    {
        bool Add(TEntity entity);

        bool Delete(TEntity entity);

        bool Delete(string filterName, params object[] filterParams);

        bool Update(TEntity entity);

        /// <summary>
        /// The @ prefix is needed because params is a C# keyword.
        /// </summary>
        bool Update(string setClause, string filterName, params object[] @params);

        IEnumerable<TEntity> LoadAll();

        IEnumerable<TEntity> Load(string filterName, params object[] filterParams);

        IEnumerable<TEntity> LoadAdHoc(string filterString, object[] filterParams);

        /// <summary>
        /// Takes exactly the tuple BuildFilter returns, so a built filter can be passed straight
        /// in.
        /// </summary>
        IEnumerable<TEntity> LoadAdHoc(Tuple<string, object[]> filterTuple);

        IEnumerable<TEntity> LoadAdHocByKey(string filterKey, params object[] builderParams);

        TEntity LoadByID(int id);

        /// <summary>
        /// A call with one int binds to LoadByID(int), because an exact match wins over the params
        /// form.
        /// </summary>
        TEntity LoadByID(params object[] compositeKey);

        void LoadJoinedEntities(TEntity entity);

        bool CheckIsDataStale(TEntity entity);

        void RegisterFilterBuilder(string name, Func<object[], Tuple<string, object[]>> filterBuilder);

        Tuple<string, object[]> BuildFilter(string name, params object[] builderParams);
    }
}
