using Rallato.Persist;
using Rallato.Persist.Common;

namespace Rallato.POAssist.Repository
{
    /// <summary>
    /// A repository whose entities are the records themselves: loads, ad hoc loads through the record's
    /// <see cref="AdHocFilterBuilderAttribute"/> methods, and saves of a record type.
    /// </summary>
    public class BasicRallatoRepository<T> : PersistentRepository<T, T>
        where T : PersistData, new()
    {
        public BasicRallatoRepository(IConnection connection)
            : base(connection, record => record)
        {
        }

        protected override T ConvertBack(T entity)
        {
            return entity;
        }
    }
}
