/*
 * Declares an address lookup by id whose connection argument defaults to null.
 */
using Rallato.Persist.Common;

namespace ClaimsApi.Dao_Interfaces
{
    public interface IMedicalFacilityAddressDao
    {
        string Load(int id, IConnection connection = null);
    }
}
