/*
 * Declares a lookup of a payor's participation level by payor id.
 */
using Rallato.Persist.Common;

namespace ClaimsApi.Dao_Interfaces
{
    public interface IInsPayorDao
    {
        string GetParticipationLevelByPayorId(string payorId, IConnection con);
    }
}
