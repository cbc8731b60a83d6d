/*
 * Stores a whole IDataModel under an integer EOB id through the given connection.
 */
using Rallato.Persist.Common;

namespace ERA.Interfaces
{
    public interface ISaveRawEraDao
    {
        void Save(int eobId, IDataModel rawEra, IConnection connection);
    }
}
