/*
 * Existence check by EOB id; the id is a string here, and the connection defaults to null when
 * omitted.
 */
using Rallato.Persist.Common;

namespace ERA.Interfaces
{
    public interface IEobClaimDao
    {
        bool Exists(string eobId, IConnection connection = null);
    }
}
